// Stand-in for Unity Standard Assets' AICharacterControl (no Unity here): sends the NavMeshAgent to the target's position every frame while a target is set.
using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class AICharacterControl : MonoBehaviour
    {
        public Transform target;
        public ThirdPersonCharacter character;

        private NavMeshAgent agent;

        void Start()
        {
            agent = GetComponentInChildren<NavMeshAgent>();
            if (!character)
                character = GetComponent<ThirdPersonCharacter>();
        }

        void Update()
        {
            if (!agent)
                agent = GetComponentInChildren<NavMeshAgent>();

            if (target != null && agent && agent.enabled)
                agent.SetDestination(target.position);
        }

        public void SetTarget(Transform target)
        {
            this.target = target;
        }
    }
}
