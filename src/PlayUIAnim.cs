using UnityEngine;

public class PlayUIAnim : MonoBehaviour
{

	public float delay;
	public bool isPlayOnStart;

	// Start is called before the first frame update
	private void Start()
	{
		if (isPlayOnStart)
		{
			// Invoke finds the method by name, so renaming PlayAnim stops it silently. The delay
			// runs on scaled time.
			Invoke("PlayAnim", delay);
		}
	}
	public void PlayAnim()
	{
		gameObject.GetComponent<EasyTween>().OpenCloseObjectAnimation();
	}
}
