/*
 * Moves a projectile forward every frame and, when its 1-unit forward ray hits a collider, damages
 * that collider and destroys itself. It steers toward any Enemy-tagged object whose trigger it
 * enters and removes itself after 2.5 s.
 */
using System;
using UnityEngine;

[Serializable]
public class plasmaBall : MonoBehaviour
{
	public float speed = 30f, damage = 10f;
	
	public Transform target;
	
	private Transform myTransform;
	
	void Awake () 
	{
		myTransform = transform;
		
		Destroy(gameObject, 2.5f);
	}
	
	void Update()
	{
		myTransform.Translate(0, 0, speed * Time.deltaTime);
		
		Vector3 direction = myTransform.TransformDirection (Vector3.forward);
		RaycastHit hit = new RaycastHit();
		
		if(Physics.Raycast (myTransform.position, direction, out hit, 1f))
		{
			hit.transform.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
			
			Destroy(gameObject);
			
		}
		
		// Turning happens after the move and the ray test, so the new heading takes effect from
		// the next frame.
		if(target != null)
			myTransform.LookAt(target.position);
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.transform.tag == "Enemy")
			target = other.transform;
	}
}
