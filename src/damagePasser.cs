/*
 * Relays hits on this object to healthObj as ApplyDamage messages. Direct damage passes through
 * unchanged, particle hits send 10000, and collisions send 100 after the other body is sent
 * StingMe and HitRock.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class damagePasser : MonoBehaviour
{
	public 		Transform	healthObj		     		= null;
	private 	Transform	myTransform					= null;
	
	public virtual void Awake()
	{
		myTransform = transform;
	}
	public virtual void Update()
	{
		// Setting localPosition every frame holds this object at its parent's origin, whatever
		// physics does to it.
		myTransform.localPosition = Vector3.zero;
	}
	public virtual void ApplyDamage(float damage)
	{
		healthObj.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
	}
	public virtual void OnParticleCollision()
	{
		healthObj.SendMessage("ApplyDamage", 10000.0f, SendMessageOptions.DontRequireReceiver);
	}
	public virtual void OnCollisionEnter(Collision other)
	{
		other.transform.SendMessage("StingMe", SendMessageOptions.DontRequireReceiver);
		other.transform.SendMessage("HitRock", transform, SendMessageOptions.DontRequireReceiver);
		healthObj.SendMessage("ApplyDamage", 100.0f, SendMessageOptions.DontRequireReceiver);
	}
}
