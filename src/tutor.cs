/*
 * Runs a tutorial where onStep picks which input Update waits for. NextStep activates
 * steps[onStep] with its children, slides it in through MoveNextStep, detaches the previous card
 * and destroys it after 3 seconds, and then advances onStep. Because onStep starts at 1, steps[0]
 * is the first card and steps[8] is the last one shown. Steps 7, 9 and 10 advance on curTime
 * rather than input. Step 10 clears the weapons' inTut flag, calls LoadLevel(1) on the shop
 * component and destroys the tutor.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class tutor : MonoBehaviour
{
	public tutor ()
	{
		this.onStep = 1;
		this.textSpeed = 1f;
	}
	
	public virtual void Update ()
	{
		this.curTime += (1 * Time.deltaTime);
		float horizontal = Input.GetAxis("Horizontal");
		bool alterTime = false;
		// The white assignments overwrite the cyan ones, so the material is white at the end of
		// every frame.
		this.mesh.renderer.material.color = Color.cyan;
		this.mesh.renderer.material.SetColor("_SpecColor", Color.cyan);
		this.mesh.renderer.material.color = Color.white;
		this.mesh.renderer.material.SetColor("_SpecColor", Color.white);
		// Double-tap detection: a slow Horizontal press resets curTime, and a second press less
		// than 0.17 seconds later sets alterTime.
		if (this.onStep == 4 || this.onStep == 5)
		{
			if (Input.GetButtonDown("Horizontal"))
			{
				if (this.curTime < 0.17f)
				{
					alterTime = true;
				}
				else
				{
					this.curTime = 0;
				}
			}
		}
		switch (this.onStep)
		{
		case 1:
			if (Input.GetAxis("Vertical") != 0)
			{
				this.NextStep();
			}
			break;
		case 2:
			if (Input.GetAxis("Mouse Y") != 0 || Input.GetAxis("Mouse X") != 0) 
			{
				this.NextStep();
			}
			break;
		case 3:
			if (Input.GetKeyDown("a") || Input.GetKeyDown("d"))
			{
				this.NextStep();
			}
			break;
		case 4:
			if (alterTime)
			{
				this.NextStep();
				alterTime = false;
			}
			break;
		case 5:
			if (Input.GetButtonDown("Turbo"))
			{
				this.NextStep();
			}
			break;
		case 6:
			if (Input.GetButtonDown("Fire1"))
			{
				// curTime is cleared here so that step 7 waits a full 12 seconds from this press.
				this.curTime = 0;
				this.NextStep();
			}
			break;
		case 7:
			if (this.curTime > 12)
			{
				this.NextStep();
			}
			break;
		case 8:
			if (Input.GetAxis("Mouse ScrollWheel") != 0 || Input.GetAxis("WeaponChange") != 0)
			{
				this.NextStep();
				this.curTime = 0;
			}
			break;
		case 9:
			if (this.curTime > 6)
			{
				this.curTime = 0;
				// Step 9 removes the last card without showing a new one and advances onStep
				// directly.
				this.steps[8].parent = null;
				UnityEngine.Object.Destroy(this.steps[8].gameObject, 3);
				this.onStep += 1;
			}
			break;
		case 10:
			if (this.curTime > 3)
			{
				// The property and method are reached by name on components looked up by name.
				RuntimeServices.SetProperty(this.weapons.GetComponent("weapons"), "inTut", false);
				UnityRuntimeServices.Invoke(this.masterObj.GetComponent("shop"), "LoadLevel", new object[] {1}, typeof(MonoBehaviour));
				UnityEngine.Object.Destroy(this.gameObject);
			}
			break;
		}
	}
	
	public virtual void NextStep ()
	{
		this.steps[this.onStep].gameObject.active = true;
		foreach (Transform kid in this.steps[this.onStep])
		{
			kid.gameObject.active = true;
		}
		StartCoroutine_Auto(this.MoveNextStep(this.steps[this.onStep]));
		this.steps[this.onStep - 1].parent = null;
		UnityEngine.Object.Destroy(this.steps[this.onStep - 1].gameObject, 3);
		this.onStep += 1;
	}
	
	public virtual System.Collections.IEnumerator MoveNextStep ( Transform i  )
	{
		bool counter = true;
		// The card moves along its local negative z at textSpeed units per second until its local
		// z drops below 0.1. For example, from z 2 at speed 1 this takes about 1.9 seconds. The
		// loop ends early if the card is destroyed.
		while (counter)
		{
			if (i == null)
			{
				counter = false;
			}
			else
			{
				i.Translate(0, 0, -(this.textSpeed * Time.deltaTime));
				if (i.localPosition.z < 0.1f)
				{
					counter = false;
				}
				yield return null;
			}
		}
	}
	
	public virtual void Main ()
	{
	}
	
	public int onStep;
	public Transform[] steps;
	public float textSpeed;
	public Transform weapons;
	public Transform mesh;
	public Transform masterObj;
	private float curTime;
}
