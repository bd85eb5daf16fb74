/*
 * Fires a player weapon. Update counts a cooldown timer up, and once the timer passes rateOfFire
 * while Fire1 is held, Fire takes energy from the ship, plays the sound and spawns one projectile
 * at each spawn point in the set chosen by level. CoolOff, WakeUp and Sleep switch enabled, which
 * stops or resumes Update. After its wait, CoolOff also sends "Cooled" two levels up the
 * hierarchy.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class blaster : MonoBehaviour
{
	public	 	float 		powerUsage					= 1;
	public	 	float 		rateOfFire					= 0.5f;
	public		Transform		projectile					= null;
	public		int				level						= 1;
	public		Transform[]		spawnPoints0				= null;
	public		Transform[]		spawnPoints1				= null;
	public		Transform[]		spawnPoints2				= null;
	public		Transform[]		spawnPoints3				= null;
	public		Transform[]		spawnPoints4				= null;
	public		float			curTime						= 0;
	public			Transform		spaceship					= null;
	
	public virtual void Update()
	{
			// The timer stops counting just past rateOfFire, so a press after an idle pause fires
			// at once; with rateOfFire 0.5 at 60 fps, shots are about 31 frames apart.
			if(curTime <= rateOfFire)
			{
				curTime += 1 * Time.deltaTime;
			}
			else
			{
				if(Input.GetButton("Fire1"))
				{
					Fire();
				}
			}
	}
	public virtual void Fire()
	{
		// Energy is read and written by name, at run time, on the ship's "spaceship" component.
		RuntimeServices.SetProperty(spaceship.GetComponent("spaceship"), "energy", RuntimeServices.InvokeBinaryOperator("op_Subtraction", UnityRuntimeServices.GetProperty(spaceship.GetComponent("spaceship"), "energy"), powerUsage));
		curTime = 0;
		audio.Play();
		// Levels 1 to 5 pick spawnPoints0 to spawnPoints4; any other level spawns nothing, though
		// energy, timer and sound are already spent.
		if(level == 1)
		{
			foreach(Transform i in spawnPoints0)
			{
				Instantiate(projectile, i.position, i.rotation);
			}
		}
		else
		{
			if(level == 2)
			{
				foreach(Transform j in spawnPoints1)
				{
					Instantiate(projectile, j.position, j.rotation);
				}
			}
			else
			{
				if(level == 3)
				{
					foreach(Transform k in spawnPoints2)
					{
						Instantiate(projectile, k.position, k.rotation);
					}
				}
				else
				{
					if(level == 4)
					{
						foreach(Transform l in spawnPoints3)
						{
							Instantiate(projectile, l.position, l.rotation);
						}
					}
					else
					{
						if(level == 5)
						{
							foreach(Transform m in spawnPoints4)
							{
								Instantiate(projectile, m.position, m.rotation);
							}
						}
					}
				}
			}
		}
	}
	public virtual IEnumerator CoolOff(float coolOffTime)
	{
		enabled = false;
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
		enabled = false;
	}
}
