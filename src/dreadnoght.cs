/*
 * Drives an enemy ship. Awake registers it with the LevelHandler-tagged object and needs both that
 * object and a Player-tagged object to exist. LateUpdate turns the ship toward the player, moves
 * it forward and starts a staggered volley each time curTime passes rateOfFire. ApplyDamage
 * reports the death only once.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class dreadnoght : MonoBehaviour
{
	public 		Transform	player					= null;
	public 		float 		health					= 100;
	public		int			bonusCash				= 50;
	public		float		turnDamping				= 6;
	public		float		speed					= 5;
	public		Transform[]	guns					= null;
	public		float		rateOfFire				= 5;
	public		Transform	projectile				= null;
	public		float		runIntoDamage			= 100;
	public		Transform	deathExplosion			= null;
	private 	Transform	levelHandler			= null;
	private		float		curTime					= 0;
	private		bool		died					= false;
    private		Transform	myTrans					= null;

	public virtual void Awake()
	{
		GameObject pl = GameObject.FindWithTag("Player");
		GameObject lh = GameObject.FindWithTag("LevelHandler");
		levelHandler = lh.transform;
		levelHandler.SendMessage("NewEnemy", bonusCash);
		player = pl.transform;
		myTrans = transform;
	}
	public virtual void LateUpdate()
	{
        var rotation = Quaternion.LookRotation(player.position - myTrans.position);
        // Slerp with t = deltaTime * turnDamping closes a fraction of the remaining angle each
        // frame: about 0.1 at 60 fps with damping 6.
        myTrans.rotation = Quaternion.Slerp(myTrans.rotation, rotation, Time.deltaTime * turnDamping);
		myTrans.Translate(0, 0, speed * Time.deltaTime);
		
			if(curTime <= rateOfFire)
			{
				curTime += 1 * Time.deltaTime;
			}
			else
			{
				StartCoroutine(this.Fire());
				curTime = 0;
			}
	}
	public virtual void OnCollisionEnter(Collision other)
	{
		Debug.Log("hit");
		if(other.transform.CompareTag("Player"))
		{
			other.transform.SendMessage("ApplyDamage", runIntoDamage, SendMessageOptions.DontRequireReceiver);
		}
	}
	public virtual void ApplyDamage(float damage)
	{
		health -= damage;
		// died stops hits that land during the half-second destroy delay from sending EnemyDied
		// again.
		if(health <= 0 && !died)
		{
			died = true;
			levelHandler.SendMessage("EnemyDied", SendMessageOptions.DontRequireReceiver);
			Instantiate(deathExplosion, myTrans.position, myTrans.rotation);
			Destroy(gameObject, 0.5f);
		}
	}
	public virtual IEnumerator Fire()
	{
		foreach(Transform gun in guns)
		{
			Instantiate(projectile, gun.position, gun.rotation);
			// Spacing shots by rateOfFire / guns.Length spreads a volley over the firing interval;
			// 5 seconds and 4 guns gives 1.25 seconds per gun. An empty guns array skips the loop,
			// so no division runs.
			yield return new WaitForSeconds(rateOfFire / guns.Length);
		}
	}
}
