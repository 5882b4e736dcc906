using UnityEngine;



/*
 * A sample component to show how to add other information to a wheel icon
 * that can be displayed in a user interface such as a dfPanel when an item
 * is selected.
 */
public class WheelIcon : MonoBehaviour
{
    /// <summary>
    /// SelectionInfo shows this text when this icon's control is selected.
    /// </summary>
    public string Description;
}
