/*
 * Steers a NavMesh pedestrian between pedestrian nodes. On each node trigger it picks a random
 * connected node, avoiding the one it came from, and makes it the AICharacterControl target. Start
 * copies speed to the agent and keeps the agent's original stopping distance before tightening it
 * to 0.2.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

public class PedestrianBehaviour : MonoBehaviour
{
    
    public GameObject ParentNode;
    public SkinnedMeshRenderer characterMesh;  
    public GameObject currentTargetNode;
    public GameObject PreviousNode;
    public float speed;
    public UnityEngine.AI.NavMeshAgent nma;
    public AICharacterControl aicc;
    [HideInInspector] public float nmaStoppingDistance;

    void Start()
    {
        nma.speed = speed;
        nmaStoppingDistance = nma.stoppingDistance;
        nma.stoppingDistance = 0.2f;
    }
    public void Select_Target_Node()
    {
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.GetComponent<Nodes>())
        {
            if (col.GetComponent<Nodes>().nodeType == Nodes.NodeType.Pedestrian)
            {
              

                if (enabled == true)
                {
                    // Same wrap-around pick as OptimizedPedestrians, but static-spawn nodes are
                    // not skipped here. Example: 2 neighbours, pick 1 is previous, so 2 % 2 gives
                    // 0.
                    int n = Random.Range(0, col.gameObject.GetComponent<Nodes>().connect_Nodes.Count);
                    if (col.gameObject.GetComponent<Nodes>().connect_Nodes[n] == PreviousNode)
                    {
                        n = n + 1;
                        n = n % col.gameObject.GetComponent<Nodes>().connect_Nodes.Count;
                    }
                    if (!currentTargetNode) { PreviousNode = ParentNode; } else { PreviousNode = currentTargetNode; }

                    currentTargetNode = col.gameObject.GetComponent<Nodes>().connect_Nodes[n];


                    aicc.target = currentTargetNode.transform;
                }
            }
        }
    }
}
