/*
 * Forwards damage to the root of its hierarchy and deals runIntoDamage to any Player-tagged
 * collider inside its trigger.
 */
using System;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class deathOnImpact : MonoBehaviour
{
	public 		float 		runIntoDamage				= 10000.0f;
	public 		Transform	healthObj				= null;

	public virtual void Awake()
	{
		// This overwrites any value set in the inspector, so healthObj is always the root.
		healthObj = this.transform.root;
	}
	public virtual void ApplyDamage(float damage)
	{
		healthObj.SendMessage("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
	}
	public virtual void OnTriggerStay(Collider other)
	{
		// OnTriggerStay repeats every physics step during overlap, so this damage is dealt again
		// on each step.
		if(other.transform.CompareTag("Player"))
		{
			other.transform.SendMessage("ApplyDamage", runIntoDamage, SendMessageOptions.DontRequireReceiver);
		}
	}
}
