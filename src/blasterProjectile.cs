/*
 * Moves a projectile forward each frame. On a raycast hit within one unit ahead, it sends
 * ApplyDamage to the hit object and destroys itself; otherwise it is removed 2.5 seconds after
 * Awake.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class blasterProjectile : MonoBehaviour
{
	public 		float 		speed		     			= 10;
	public 		float 		damage					= 10;
	private 	Transform	myTransform					= null;
	
	public virtual void Awake()
	{
		myTransform = transform;
		UnityEngine.Object.Destroy(gameObject, 2.5f);
	}
	public virtual void Update()
	{
		// Translate without a space argument moves along local z, the same axis the ray below
		// follows.
		myTransform.Translate(0, 0, speed * Time.deltaTime);
		var direction = myTransform.TransformDirection(Vector3.forward);
		var hit = new RaycastHit();
		if(Physics.Raycast(myTransform.position, direction, out hit, 1))
		{
			hit.transform.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
