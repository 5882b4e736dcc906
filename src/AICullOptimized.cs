/*
 * Visibility callbacks from Unity, fired when a renderer on this object enters or leaves the view
 * of any camera, drive behaviour picked by objectType. Pedestrians and AI cars get their disable
 * countdown armed when unseen and called off when seen again. Nodes spawn on sight and reset
 * spawnDone when unseen under Vision generation. Consumables switch a TweenRotation on or off.
 */
using UnityEngine;

public class AICullOptimized : MonoBehaviour
{
    public enum ObjectType
    {
        NPC, Node, Car, Consumeable
    }
    public ObjectType objectType;

    /*if NPC*/
    public OptimizedPedestrians op;

    /*if car*/
    public bool isCar;
    public CarScript cs;

    /*if node*/
    public bool isNode;
    public Nodes node;

    /*if consumeable*/
    public bool isConsumeable;

    private void OnBecameVisible()
    {
        if (objectType == ObjectType.NPC)
        {
            // Pedestrians with playerDetected set are left alone in both callbacks.
            if (!op.eai.playerDetected)
            {
                op.enabled = true;
                // Undoes the countdown armed in OnBecameInvisible: clears activateTimer and
                // restores disableTimer to 2.
                op.activateTimer = false;
                op.disableTimer = 2f;
            }
        } 
        else if (objectType == ObjectType.Node)
        {
            node.Spawn();
        }else if (objectType == ObjectType.Consumeable)
        {
            // Prefers a TweenRotation on the parent; otherwise this object must carry one, or
            // GetComponent returns null and the call throws.
            if (transform.parent && transform.parent.GetComponent<TweenRotation>())
            {
                transform.parent.GetComponent<TweenRotation>().enabled = true;
            }
            else
            {
                GetComponent<TweenRotation>().enabled = true;
            }
        }
        else if (objectType == ObjectType.Car)
        {
            if (cs.isAI)
            {
                cs.activateTimer = false;
                cs.disableTimer = 5f;
            }
        }
    }

    private void OnBecameInvisible()
    {
        if (objectType == ObjectType.NPC)
        {
            if (!op.eai.playerDetected)
            {
                // The countdown is armed only while the pedestrian's object is active in the
                // hierarchy.
                if (op.gameObject.activeInHierarchy)
                {
                    op.disableTimer = 2f;
                    op.activateTimer = true;
                }
            }
        }
        else if (objectType == ObjectType.Node)
        {
            // Only Vision generation resets spawnDone when the node is unseen.
            if (node.wm.GenerateMethod == WorldManager.GenerationMethod.Vision)
            {
                node.spawnDone = false;
            }
        }else if (objectType == ObjectType.Consumeable)
        {
            if (transform.parent && transform.parent.GetComponent<TweenRotation>())
            {
                transform.parent.GetComponent<TweenRotation>().enabled = false;
            }
            else
            {
                GetComponent<TweenRotation>().enabled = false;
            }
        }
        else if (objectType == ObjectType.Car)
        {
            // cs is null-checked here but not in OnBecameVisible.
            if (cs)
            {
                if (cs.isAI)
                {
                    if (cs.gameObject.activeInHierarchy)
                    {
                        cs.disableTimer = 5f;
                        cs.activateTimer = true;
                    }
                }
            }
        }
    }
}
