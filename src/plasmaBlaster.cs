/*
 * While Fire1 is held, fires one projectile per spawn point and takes energy from the spaceship
 * for each shot. Sleep, WakeUp and the timed CoolOff switch firing off and on through the enabled
 * flag.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class plasmaBlaster : MonoBehaviour
{    
    public Transform spaceship;
    public float powerUsage = 1f, rateOfFire = 0.6f;
    public Transform[] projectiles;
    public int level = 0;
    public Transform[] spawnPoints;

    public float curTime;
    
    void Update () 
	{
        // curTime climbs until it passes rateOfFire and Fire resets it to 0, so shots come at
        // least about 0.6 s apart by default. While the component is disabled, Update does not run
        // and the timer stays frozen.
        if (curTime <= rateOfFire)
            curTime += 1 * Time.deltaTime;
        
        else if (Input.GetButton ("Fire1")) Fire ();
    }
    
    void Fire () 
	{
        spaceship.GetComponent<spaceship>().energy -= powerUsage;
        
        curTime = 0;
        audio.Play ();

        // level indexes projectiles directly, so it must stay below projectiles.Length.
        Transform projectile = projectiles[level];
        for (int i = 0; i < spawnPoints.Length; i++) 
            Instantiate (projectile, spawnPoints[i].position, spawnPoints[i].rotation);
    }
	
	IEnumerator CoolOff (float coolOffTime)
	{
		enabled = false;
		yield return new WaitForSeconds(coolOffTime);
		enabled = true;
		transform.parent.parent.SendMessage("Cooled");
	}
	
	void WakeUp()
	{
		enabled = true;
	}
	
	void Sleep()
	{
		enabled = false;
	}
}
