/*
 * Loads a scene when clicked, using LevelName if set and otherwise the selected control's name.
 */
using UnityEngine;


public class LoadLevelButton : MonoBehaviour
{
	public string LevelName;
	public dfControl SelectedControl;

	private void OnClick()
	{
		if (!string.IsNullOrEmpty(this.LevelName))
		{
			Application.LoadLevel(this.LevelName);
		}
		else if (this.SelectedControl != null)
		{
			Application.LoadLevel(this.SelectedControl.name);
		}
	}

}
