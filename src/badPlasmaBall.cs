/*
 * A homing projectile that heads for the Player-tagged object, hurts it on contact and destroys
 * itself on any hit or after ten seconds.
 */
using System;
using UnityEngine;

[System.Serializable]
public class badPlasmaBall : MonoBehaviour
{
    public float speed = 30;
    public float turnDamping = 0.4f;
    public float damage = 10;
    public Transform target;
    Transform myTransform;

    public virtual void Awake()
    {
        var player = GameObject.FindWithTag("Player");
        target = player.transform;
        myTransform = transform;
        Destroy(gameObject, 10);
    }

    public virtual void Update()
    {
        if ((target == null))
        {
            return;
        }
        myTransform.Translate(0, 0, (speed * Time.deltaTime));
        // forward is taken before the turn below, so this frame's ray follows the direction just
        // travelled.
        var forward = myTransform.TransformDirection(Vector3.forward);
        RaycastHit hit = new RaycastHit();
        var targetRotation = Quaternion.LookRotation((target.position - myTransform.position));
        // At 60 frames per second with turnDamping 0.4, each frame turns about 0.7 percent of the
        // remaining angle toward the target.
        myTransform.rotation = Quaternion.Slerp(myTransform.rotation, targetRotation, (Time.deltaTime * turnDamping));
        if (Physics.Raycast(myTransform.position, forward, out hit, 2))
        {
            if ((hit.transform.tag == "Player"))
            {
                hit.transform.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
            }
            Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
