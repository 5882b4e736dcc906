/*
 * Parameterless UnityEvent subclass that Unity can serialize as a field.
 */
using UnityEngine;
using UnityEngine.Events;
/// <summary>
/// Unity serializes custom classes only when they carry this attribute.
/// </summary>
[System.Serializable]
public class CustomEvent : UnityEvent
{
}
