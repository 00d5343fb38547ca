// Stand-in for Unity's NavMeshAgent (UnityEngine.AI). There is no navmesh: every frame the agent
// moves its transform straight toward its destination at its speed, until Stop.
namespace UnityEngine.AI
{
    public class NavMeshAgent : MonoBehaviour
    {
        public float speed = 3.5f;
        Vector3? destination;
        bool stopped;

        public void SetDestination(Vector3 target)
        {
            destination = target;
        }

        public void Stop()
        {
            stopped = true;
        }

        void Update()
        {
            if (stopped || destination == null)
            {
                return;
            }
            Vector3 way = destination.Value - transform.position;
            float step = speed * Time.deltaTime;
            transform.position = way.magnitude <= step ? destination.Value : transform.position + way * (step / way.magnitude);
        }
    }
}
