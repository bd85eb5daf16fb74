/*
 * Stationary enemy that registers with the level handler on Awake, spawns random prefabs at set
 * intervals, damages the player on contact, and reports its death once.
 */
using System;
using UnityEngine;
using UnityObject = UnityEngine.Object;

[Serializable]
public class spawner : MonoBehaviour
{
    public float health;

    public int bonusCash;

    public Transform spawnPoint;

    public float rateOfSpawn;

    public Transform[] spawns;

    /// <summary>
    /// Matches spawns by index: the chosen entry becomes the delay before the next spawn.
    /// </summary>
    public int[] spawnTimes;

    public float runIntoDamage;

    public Transform deathExplosion;

    private float curTime;

    private Transform levelHandler;

    private bool died;

    public spawner()
    {
        health = 50000f;
        bonusCash = 50;
        rateOfSpawn = 1f;
        runIntoDamage = 10000f;
    }

    public virtual void Awake()
    {
        levelHandler = GameObject.FindWithTag("LevelHandler").transform;
        levelHandler.SendMessage("NewEnemy", bonusCash);
    }

    public virtual void LateUpdate()
    {
        // curTime counts up in seconds; once it passes rateOfSpawn, a spawn happens and the count
        // starts over.
        if (curTime > rateOfSpawn)
        {
            Spawn();
            curTime = 0;
        }
        else
            curTime += 1 * Time.deltaTime;
    }

    public virtual void OnCollisionEnter(Collision other)
    {
        Debug.Log("hit");
        if (other.transform.CompareTag("Player"))
            other.transform.SendMessage("ApplyDamage", runIntoDamage,
                SendMessageOptions.DontRequireReceiver);
    }

    public virtual void ApplyDamage(float damage)
    {
        health -= damage;
        // The died flag makes sure EnemyDied is sent only once, even though hits keep arriving
        // during the 0.5 seconds before the object is destroyed.
        if (!(health > 0) && !died)
        {
            died = true;
            levelHandler.SendMessage("EnemyDied",
                SendMessageOptions.DontRequireReceiver);
            UnityObject.Instantiate(deathExplosion, transform.position,
                transform.rotation);
            Destroy(gameObject, 0.5f);
        }
    }

    public virtual void Spawn()
    {
        // The integer Range excludes its maximum, so every index into spawns can be chosen.
        int choice = UnityEngine.Random.Range(0, spawns.Length);
        rateOfSpawn = spawnTimes[choice];
        UnityObject.Instantiate(spawns[choice], spawnPoint.position,
            spawnPoint.rotation);
    }
}
