// Stand-in for the asset store's waypoint mover (SWS): moves its object along its waypoints.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints;
        public float speed = 5f;
        int next = -1;

        public void StartMove()
        {
            next = 0;
        }

        void Update()
        {
            if (next < 0 || next >= waypoints.Length)
            {
                return;
            }
            var to = waypoints[next].position - transform.position;
            var step = speed * Time.deltaTime;
            if (to.magnitude <= step)
            {
                transform.position = waypoints[next].position;
                next++;
            }
            else
            {
                transform.position = transform.position + to.normalized * step;
            }
        }
    }
}
