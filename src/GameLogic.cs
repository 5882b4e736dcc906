using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One Update for many objects: every registered IUpdateable gets OnUpdate(Time.deltaTime) once per
/// frame. An object may register or deregister itself (or others) during the loop, and
/// deregistering twice does nothing.
/// </summary>
public class GameLogic : MonoBehaviour
{
    private List<IUpdateable> updateObjects = new List<IUpdateable>();
    private HashSet<IUpdateable> registered = new HashSet<IUpdateable>();
    private List<IUpdateable> frameObjects = new List<IUpdateable>();

    public void RegisterUpdateObject(IUpdateable obj)
    {
        if (registered.Add(obj))
        {
            updateObjects.Add(obj);
        }
    }

    public void DeRegisterUpdateObject(IUpdateable obj)
    {
        if (registered.Remove(obj))
        {
            updateObjects.Remove(obj);
        }
    }

    private void Update()
    {
        float dt = Time.deltaTime;

        // The loop runs over a copy, so changes made during it take effect at once without
        // breaking it: objects registered now start next frame, objects deregistered now are
        // skipped.
        frameObjects.Clear();
        frameObjects.AddRange(updateObjects);
        for (int i = 0; i < frameObjects.Count; i++)
        {
            if (registered.Contains(frameObjects[i]))
            {
                frameObjects[i].OnUpdate(dt);
            }
        }
    }
}
