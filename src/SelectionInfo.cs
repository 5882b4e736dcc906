using UnityEngine;


public class SelectionInfo : MonoBehaviour
{
    private dfControl thisControl;
    public dfTweenFloat fadeIn;
    public dfTweenFloat fadeOut;

    private void Start()
    {
        thisControl = GetComponent<dfControl>();

        // Starts fully transparent, so nothing shows until a selection fades it in.
        thisControl.Opacity = 0;
    }

    public void OnControlSelected(dfControl container, dfControl child)
    {
        // Show the control if it is hidden
        fadeIn.Play();
        // Customize the icon display to show the currently selected icon
        var selectedIcon = child.GetComponent<dfSprite>();

        // Expects children named Icon and Description; the selected child must carry dfSprite and
        // WheelIcon components.
        var iconDisplay = transform.Find("Icon").GetComponent<dfSprite>();

        iconDisplay.Atlas = selectedIcon.Atlas;
        iconDisplay.SpriteName = selectedIcon.SpriteName;

        var info = child.GetComponent<WheelIcon>();

        var resultText = transform.Find("Description").GetComponent<dfLabel>();

        resultText.Text = info.Description;
    }

    public void OnControlDeselected(dfControl container, dfControl child)
    {
        // Hide the control if it is visible
        fadeOut.Play();

    }
}
