/*
 * When spawned, waits timeOut seconds, then sends 10000 damage to the Player-tagged object if it
 * is within blastRange. The shockwave then removes itself 3 s later.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class shockwave : MonoBehaviour 
{
    public float blastRange = 300f;
    public float timeOut = 0.26f;
    private Transform player;
    
    void Awake()
    {
		// FindWithTag returns null when no object has the tag, so a Player-tagged object must
		// exist when this spawns.
		GameObject go = GameObject.FindWithTag("Player");
		player = go.transform;
     
        StartCoroutine(Blast());
    }
    
    IEnumerator Blast()
    {
        yield return new WaitForSeconds(timeOut);
        
        
        float dist = Vector3.Distance (player.position, transform.position);
        
        if(dist < blastRange)
            player.SendMessage("ApplyDamage", 10000, SendMessageOptions.DontRequireReceiver);
		
		Destroy(gameObject, 3);
    }
}
