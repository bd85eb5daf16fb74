/*
 * A boss enemy whose LateUpdate counts a clock every frame. After 30 seconds on the ground it
 * starts ConvertFlight, which steers and moves it toward the player for 11.7 seconds and then
 * resets the clock. Meanwhile its head tracks the player while the player is farther than 100
 * units, and a raycast hit from the head starts FireLaser. The guns fire on a rateOfFire timer.
 * ApplyDamage lowers health, starts up to three shockwaves as health falls past quarter marks of
 * 50000, and on death notifies the player, destroys it and loads another level.
 */
using System;
using UnityEngine;

[Serializable]
public class symbiostella : MonoBehaviour
{
	public symbiostella ()
	{
		this.health = 100f;
		this.bonusCash = 50;
		this.turnDamping = 6f;
		this.speed = 5f;
		this.rateOfFire = 5f;
		this.inIdel = true;
		this.offSet = 30f;
	}
	public virtual void Awake ()
	{
		this.player = GameObject.FindWithTag("Player").transform;
		this.myTrans = this.transform;
		this.animation["new_idle"].wrapMode = WrapMode.Loop;
		this.animation["new_flying"].wrapMode = WrapMode.Loop;
		this.animation["mouth"].layer = 1;
	}
	public virtual void OnGUI ()
	{
		GUI.skin = this.mySkin;
		// The group is clipped to bar.width times health over 50000, so at health 25000 only the
		// left half of the full-size box shows.
		GUI.BeginGroup(new Rect(275, 31, this.bar.width * (this.health / 50000), this.bar.height));
		GUI.Box(new Rect(0, 0, this.bar.width, this.bar.height), this.bar);
		GUI.EndGroup();
		GUI.Label(new Rect(268, 15, 215, 50), this.front);
	}
	public virtual void LateUpdate ()
	{
		this.clock += (1 * Time.deltaTime);
		// Checking inFlight keeps a second ConvertFlight from starting while the clock stays above
		// 30 during the flight.
		if (this.clock > 30 && !this.inFlight)
		{
			this.inFlight = true;
			StartCoroutine_Auto(this.ConvertFlight());
		}
		if (this.inFlight)
		{
			// Translate moves along local forward, so the body closes on the player as its
			// rotation eases toward it by deltaTime times turnDamping each frame.
			Quaternion to = Quaternion.LookRotation(this.player.position - this.myTrans.position);
			this.myTrans.rotation = Quaternion.Slerp(this.myTrans.rotation, to, Time.deltaTime * this.turnDamping);
			this.myTrans.Translate(0, 0, this.speed * Time.deltaTime);
		}
		// playerClose is only updated further down, so this check uses the distance from the
		// previous frame.
		if (this.playerClose == false)
		{
			Quaternion headTo = Quaternion.LookRotation(this.player.position - this.head.position);
			this.head.rotation = Quaternion.Slerp(this.head.rotation, headTo, Time.deltaTime * this.turnDamping);
			Vector3 direction = this.head.TransformDirection(Vector3.forward);
			// Any collider within 1500 units along the head's forward counts as a hit; bigLaser
			// stays true until FireLaser ends, so only one laser runs at a time.
			if (Physics.Raycast(this.head.position, direction, 1500))
			{
				if (this.bigLaser == false)
				{
					StartCoroutine_Auto(this.FireLaser());
				}
				this.bigLaser = true;
			}
		}
		float distance = Vector3.Distance(this.player.position, this.myTrans.position);
		if (!(distance <= 100))
		{
			this.playerClose = false;
		}
		if (distance <= 100)
		{
			this.playerClose = true;
		}
		// Fire spreads one volley over rateOfFire seconds, so with the default 5 and four guns a
		// shot leaves every 1.25 seconds and each volley ends about when the next begins.
		if (this.curTime > this.rateOfFire)
		{
			StartCoroutine_Auto(this.Fire());
			this.curTime = 0;
		}
		else
		{
			this.curTime += (1 * Time.deltaTime);
		}
	}
	public virtual System.Collections.IEnumerator ApplyDamage ( float damage  )
	{
		this.health -= damage;
		// Only one shockwave starts per call, and Shockwave raises shockwavesUsed before its first
		// yield. A single hit from 40000 to 10000 with none used therefore starts one, and each
		// later hit starts another until three have run.
		if (this.health < 12500 && this.shockwavesUsed < 3)
		{
			StartCoroutine_Auto(this.Shockwave());
		}
		else
		{
			if (this.health < 25000 && this.shockwavesUsed < 2)
			{
				StartCoroutine_Auto(this.Shockwave());
			}
			else
			{
				if (this.health < 37500 && this.shockwavesUsed < 1)
				{
					StartCoroutine_Auto(this.Shockwave());
				}
			}
		}
		// died stops repeated death handling when hits keep arriving during the 0.1 second wait
		// before the player is destroyed.
		if (this.health <= 0 && this.died == false)
		{
			this.died = true;
			this.player.root.SendMessage("WonGame");
			yield return new WaitForSeconds(0.1f);
			UnityEngine.Object.Destroy(this.player.root.gameObject);
			Application.LoadLevel(22);
		}
		yield break;
	}
	public virtual System.Collections.IEnumerator Fire ()
	{
		foreach (Transform gun in this.guns)
		{
			UnityEngine.Object.Instantiate(this.projectile, gun.position, gun.rotation);
			yield return new WaitForSeconds(this.rateOfFire / this.guns.Length);
		}
		yield break;
	}
	public virtual System.Collections.IEnumerator Shockwave ()
	{
		bool used = false;
		// Disabling the component halts LateUpdate and OnGUI, but this coroutine keeps running.
		// Resetting the clock means the next flight waits a fresh 30 seconds.
		this.enabled = false;
		this.shockwavesUsed += 1;
		this.clock = 0;
		this.inFlight = false;
		this.animation["new_shockwave"].speed = 1;
		this.animation.CrossFade("new_shockwave", 0.2f);
		// The animation plays for 3.75 seconds and is frozen for 3 more before the shockwave
		// object is spawned.
		yield return new WaitForSeconds(3.75f);
		this.animation["new_shockwave"].speed = 0;
		yield return new WaitForSeconds(3);
		this.animation["new_shockwave"].speed = 1;
		if (used == false)
		{
			Debug.Log ("shockwave");
			used = true;
			Instantiate(this.shockwave, this.transform.position, this.transform.rotation);
		}
		// The boss is active again here, while the remaining animation plays for 2 seconds before
		// the crossfade back to idle.
		this.enabled = true;
		yield return new WaitForSeconds(2);
		this.animation.CrossFade("new_idle", 0.2f);
		yield break;
	}
	public virtual System.Collections.IEnumerator FireLaser ()
	{
		// The ball charges for 5 seconds, then the beam joins for 3 seconds. Clearing bigLaser at
		// the end lets the next raycast hit start a new laser.
		this.animation.Play("mouth");
		this.ball.particleEmitter.emit = true;
		yield return new WaitForSeconds(5);
		this.beam.particleEmitter.emit = true;
		yield return new WaitForSeconds(3);
		this.ball.particleEmitter.emit = false;
		this.beam.particleEmitter.emit = false;
		this.bigLaser = false;
		yield break;
	}
	public virtual System.Collections.IEnumerator ConvertFlight ()
	{
		this.animation.CrossFade("new_flying", 0.2f);
		// After 11.7 seconds of flight, clearing the clock and inFlight returns the boss to the
		// ground cycle.
		yield return new WaitForSeconds(11.7f);
		this.clock = 0;
		this.inFlight = false;
		this.animation.CrossFade("new_idle", 0.2f);
		yield break;
	}
	public virtual void Main ()
	{
	}
	
	public Transform player;
	public float health;
	public int bonusCash;
	public float turnDamping;
	public float speed;
	public Transform[] guns;
	public float rateOfFire;
	public Transform projectile;
	public Transform shockwave;
	public bool inIdel;
	public bool inFlight;
	public Transform head;
	public Transform ball;
	public Transform beam;
	public Texture bar;
	public Texture front;
	public GUISkin mySkin;
	private int shockwavesUsed;
	private float curTime;
	private float clock;
	private Transform levelHandler;
	private bool died;
	private Transform myTrans;
	private bool playerClose;
	private bool bigLaser;
	public float offSet;
}
