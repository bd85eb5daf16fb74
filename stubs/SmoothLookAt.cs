// Stand-in for SmoothLookAt of Unity's Standard Assets: while enabled, turns its object smoothly
// toward a target each LateUpdate.
using UnityEngine;

public class SmoothLookAt : MonoBehaviour
{
    public Transform target;
    public float damping = 6;

    void LateUpdate()
    {
        if (target)
            transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), Time.deltaTime * damping);
    }
}
