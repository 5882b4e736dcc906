// Stand-in for Realistic Car Controller's RCC_Camera (no Unity here): records the car it follows and keeps behind and above it.
using UnityEngine;

public class RCC_Camera : MonoBehaviour
{
    public bool useOcclusion = true;

    [SerializeField] private float distance = 6f;
    [SerializeField] private float height = 2f;

    private Transform target;

    public void SetTarget(GameObject player)
    {
        target = player ? player.transform : null;
    }

    void LateUpdate()
    {
        if (!target)
            return;

        transform.position = target.position - target.forward * distance + Vector3.up * height;
        transform.LookAt(target);
    }
}
