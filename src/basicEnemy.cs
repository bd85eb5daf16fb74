/*
 * An enemy that steers toward the Player-tagged object each LateUpdate and may fire two
 * projectiles on a timer. When its health runs out it reports to the LevelHandler-tagged object,
 * spawns an explosion and removes itself. Awake sends NewEnemy with bonusCash so the level handler
 * learns of it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class basicEnemy : MonoBehaviour
{
    public Transform player;
    public float health = 100;
    public int bonusCash = 50;
    public float turnDamping = 6;
    public float speed = 5;
    public bool shoots;
    public Transform gun1;
    public Transform gun2;
    public float rateOfFire = 1;
    public Transform projectile;
    public bool tackles;
    public float runIntoDamage = 100;
    public Transform deathExplosion;
    float curTime;
    Transform levelHandler;
    bool died;
    Transform myTrans;

    public virtual void Awake()
    {
        var playerObj = GameObject.FindWithTag("Player");
        var levelHandlerObj = GameObject.FindWithTag("LevelHandler");
        levelHandler = levelHandlerObj.transform;
        // Both tags must exist when the enemy spawns, or Awake throws.
        levelHandler.SendMessage("NewEnemy", bonusCash);
        player = playerObj.transform;
        myTrans = transform;
        // A random start between 0 and rateOfFire staggers the first volley, so enemies spawned
        // together do not fire in step.
        curTime = UnityEngine.Random.Range(0, rateOfFire);
    }

    public virtual void LateUpdate()
    {
        var targetRotation = Quaternion.LookRotation((player.position - myTrans.position));
        myTrans.rotation = Quaternion.Slerp(myTrans.rotation, targetRotation, (Time.deltaTime * turnDamping));
        myTrans.Translate(0, 0, (speed * Time.deltaTime));
        if (shoots)
        {
            // The test is strictly greater. With rateOfFire 1 and a start of 0.4, the first volley
            // comes after just over 0.6 seconds, then about every second.
            if ((curTime > rateOfFire))
            {
                Instantiate(projectile, gun1.position, gun1.rotation);
                Instantiate(projectile, gun2.position, gun2.rotation);
                curTime = 0;
            } else
            {
                curTime = (curTime + (Time.deltaTime * 1));
            }
        }
    }

    public virtual void ApplyDamage(float damage)
    {
        health = (health - damage);
        // Because Destroy is deferred to the end of the frame, the died flag keeps EnemyDied from
        // being reported twice.
        if (((health <= 0) && (died == false)))
        {
            died = true;
            levelHandler.SendMessage("EnemyDied", SendMessageOptions.DontRequireReceiver);
            Instantiate(deathExplosion, myTrans.position, myTrans.rotation);
            Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
