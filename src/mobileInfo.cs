/*
 * Fills on-screen Text labels with device details from SystemInfo, each as the property name, a
 * colon and its value, whenever the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class mobileInfo : MonoBehaviour
{
    void OnEnable()
    {
        // This runs on every enable, so the labels show values read at the moment the object is
        // shown again.
        DebugStats();
    }

    void DebugStats()
    {
        _operatingSystem.text = "operatingSystem : " + SystemInfo.operatingSystem;
        _deviceModel.text = "deviceModel : " + SystemInfo.deviceModel;
        _deviceType.text = "deviceType : " + SystemInfo.deviceType;
        _deviceUniqueIdentifier.text = "deviceUniqueIdentifier : " + SystemInfo.deviceUniqueIdentifier;
        _graphicsDeviceID.text = "graphicsDeviceID : " + SystemInfo.graphicsDeviceID;
        _graphicsDeviceVersion.text = "graphicsDeviceVersion : " + SystemInfo.graphicsDeviceVersion;
        _graphicsMemorySize.text = "graphicsMemorySize : " + SystemInfo.graphicsMemorySize;
        _operatingSystemFamily.text = "operatingSystemFamily : " + SystemInfo.operatingSystemFamily;
        _processorCount.text = "processorCount : " + SystemInfo.processorCount;
        _processorFrequency.text = "processorFrequency : " + SystemInfo.processorFrequency;
    }

    /// <summary>
    /// These are ten labels assigned in the Inspector, one for each SystemInfo property that
    /// DebugStats writes.
    /// </summary>
    public Text _operatingSystem;
    public Text _deviceModel;
    public Text _deviceType;
    public Text _deviceUniqueIdentifier;
    public Text _graphicsDeviceID;
    public Text _graphicsDeviceVersion;
    public Text _graphicsMemorySize;
    public Text _operatingSystemFamily;
    public Text _processorCount;
    public Text _processorFrequency;

}
