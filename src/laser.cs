/*
 * Runs a continuous two-beam weapon. TurnOn sets both emitters' particle size and the damage from
 * arrays indexed by level; it has to run before firing, since damage starts at 0. While Fire1 is
 * held, Update drains ship energy and casts a 100-unit ray forward from each beam point. Each ray
 * that hits sends damage scaled by frame time to what it hit. Pressing and releasing the button
 * start and stop the sound and emission. CoolOff and Sleep stop these effects and disable the
 * component; CoolOff re-enables it after the wait and sends "Cooled" to the grandparent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class laser : MonoBehaviour
{
	public 		Transform			spaceship					= null;
	public	 	float 				powerUsage					= 1;
	public		float[]				levelDamages				= null;
	public		Transform			laserPoint1					= null;
	public		Transform			laserPoint2					= null;
	public		int					level						= 0;
	public		float[]				sizeLevels					= null;
	public		float				damage						= 0;
	private 	Transform			myTransform					= null;
	
	public virtual void Awake()
	{
		myTransform = transform;
	}
	/// <summary>
	/// level must be a valid index into both sizeLevels and levelDamages.
	/// </summary>
	public virtual void TurnOn()
	{
		((ParticleEmitter)laserPoint1.GetComponent(typeof(ParticleEmitter))).minSize = sizeLevels[level];
		((ParticleEmitter)laserPoint1.GetComponent(typeof(ParticleEmitter))).maxSize = sizeLevels[level];
		((ParticleEmitter)laserPoint2.GetComponent(typeof(ParticleEmitter))).minSize = sizeLevels[level];
		((ParticleEmitter)laserPoint2.GetComponent(typeof(ParticleEmitter))).maxSize = sizeLevels[level];
		damage = levelDamages[level];
	}
	public virtual void Update()
	{
		if(Input.GetButtonDown("Fire1"))
		{
			// GetButtonDown and GetButtonUp are true only on the frame of the change, so emission
			// toggles once per press.
			audio.Play();
			((ParticleEmitter)laserPoint1.GetComponent(typeof(ParticleEmitter))).emit = true;
			((ParticleEmitter)laserPoint2.GetComponent(typeof(ParticleEmitter))).emit = true;
		}
		else
		{
			if(Input.GetButtonUp("Fire1"))
			{
				audio.Stop();
				((ParticleEmitter)laserPoint1.GetComponent(typeof(ParticleEmitter))).emit = false;
				((ParticleEmitter)laserPoint2.GetComponent(typeof(ParticleEmitter))).emit = false;
			}
		}
		if(Input.GetButton("Fire1"))
		{
			// Multiplying by deltaTime makes powerUsage a cost per second; energy is read and
			// written by name on the "spaceship" component.
			RuntimeServices.SetProperty(spaceship.GetComponent("spaceship"), "energy", RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(spaceship.GetComponent("spaceship"), "energy"), powerUsage * Time.deltaTime));
			var direction = myTransform.TransformDirection(Vector3.forward);
			var hit = new RaycastHit();
			var hit2 = new RaycastHit();
			if(Physics.Raycast(laserPoint1.position, direction, out hit, 100))
			{
				// Damage is per second: with damage 20 and 0.02 s frames, each ray deals 0.4, and
				// a target in both beams takes both amounts.
				hit.transform.SendMessage("ApplyDamage", damage * Time.deltaTime, SendMessageOptions.DontRequireReceiver);
			}
			if(Physics.Raycast(laserPoint2.position, direction, out hit2, 100))
			{
				hit2.transform.SendMessage("ApplyDamage", damage * Time.deltaTime, SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	public virtual IEnumerator CoolOff(float coolOffTime)
	{
		// Coroutines keep running on a disabled component, so the wait still finishes while Update
		// is off.
		enabled = false;
		audio.Stop();
		((ParticleEmitter)laserPoint1.GetComponent(typeof(ParticleEmitter))).emit = false;
		((ParticleEmitter)laserPoint2.GetComponent(typeof(ParticleEmitter))).emit = false;
		yield return new WaitForSeconds(coolOffTime);
		enabled = true;
		transform.parent.parent.SendMessage("Cooled");
	}
	public virtual void WakeUp()
	{
		enabled = true;
	}
	public virtual void Sleep()
	{
		audio.Stop();
		((ParticleEmitter)laserPoint1.GetComponent(typeof(ParticleEmitter))).emit = false;
		((ParticleEmitter)laserPoint2.GetComponent(typeof(ParticleEmitter))).emit = false;
		enabled = false;
	}
}
