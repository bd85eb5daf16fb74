/*
 * Keeps three weapon objects in ci with one active at a time. The scroll wheel or WeaponChange
 * cycles curWeapon forward (0, 1, 2, 0) or backward, sending Sleep to the old weapon and WakeUp to
 * the new one and swapping the HUD icon and crosshair. CoolOff sets overHeated and passes
 * coolOffTime to the active weapon, which blocks switching until Cooled is called. While paused,
 * switching stops and the crosshair is hidden; TurnWayOff also disables the component.
 */
using System;
using UnityEngine;

[Serializable]
public class weapons : MonoBehaviour
{
	public weapons ()
	{
		this.coolOffTime = 3f;
		this.paused = true;
	}
	
	public virtual void OnGUI ()
	{
		GUI.Label(new Rect(585, 350, this.curTex.width, this.curTex.height), this.curTex);
		if (this.overHeated)
		{
			GUI.Label(new Rect(645, 287, 25, 140), this.overheatImage);
		}
		if ((this.paused == false) && (this.inTut == false))
		{
			// Screen y counts up from the bottom, while GUI y counts down from the top.
			// Subtracting from 460 flips it, so a point at screen y 100 is drawn at 360.
			Vector3 aimTarget = this.mainCam.camera.WorldToScreenPoint(this.aimPoint.position);
			aimTarget.y = 460 - aimTarget.y;
			GUI.Label(new Rect(aimTarget.x - this.curCrosshair.width / 2, aimTarget.y - this.curCrosshair.height / 2, this.curCrosshair.width, this.curCrosshair.height), this.curCrosshair);
		}
	}
	
	public virtual void Update ()
	{
		if (this.paused)
		{
			return;
		}
		float swap = Input.GetAxis("WeaponChange");
		float scroll = Input.GetAxis("Mouse ScrollWheel");
		if (this.overHeated)
		{
			return;
		}
		// The button only counts on the frame it goes down, so holding WeaponChange switches once
		// while the scroll wheel switches on every nonzero frame.
		if (scroll == 0 && !Input.GetButtonDown("WeaponChange"))
		{
			return;
		}
		// Backward cycle: 0 goes to 2, 1 to 0 and 2 to 1. Any other curWeapon value is left
		// unchanged.
		if (swap < 0 || scroll < 0)
		{
			this.ci[this.curWeapon].SendMessage("Sleep");
			if (this.curWeapon == 0)
			{
				this.curWeapon = 2;
			}
			else if (this.curWeapon == 1)
			{
				this.curWeapon = 0;
			}
			else if (this.curWeapon == 2)
			{
				this.curWeapon = 1;
			}
			this.ci[this.curWeapon].SendMessage("WakeUp");
			this.curTex = this.weaponImages[this.curWeapon];
			this.curCrosshair = this.crosshairs[this.curWeapon];
		}
		else if (swap > 0 || scroll > 0)
		{
			this.ci[this.curWeapon].SendMessage("Sleep");
			if (this.curWeapon == 0)
			{
				this.curWeapon = 1;
			}
			else if (this.curWeapon == 1)
			{
				this.curWeapon = 2;
			}
			else if (this.curWeapon == 2)
			{
				this.curWeapon = 0;
			}
			this.ci[this.curWeapon].SendMessage("WakeUp");
			this.curTex = this.weaponImages[this.curWeapon];
			this.curCrosshair = this.crosshairs[this.curWeapon];
		}
	}
	
	public virtual void CoolOff ()
	{
		this.overHeated = true;
		// The active weapon receives coolOffTime as its message argument.
		this.ci[this.curWeapon].SendMessage("CoolOff", this.coolOffTime);
	}
	
	public virtual void Cooled ()
	{
		this.overHeated = false;
	}
	
	public virtual void TurnOn ()
	{
		this.ci[this.curWeapon].SendMessage("WakeUp");
		this.paused = false;
	}
	
	public virtual void TurnOff ()
	{
		this.ci[this.curWeapon].SendMessage("Sleep");
		this.paused = true;
	}
	
	public virtual void TurnWayOff ()
	{
		this.ci[this.curWeapon].SendMessage("Sleep");
		this.enabled = false;
	}
	
	public virtual void Pause ()
	{
		if (this.paused)
		{
			TurnOn();
		}
		else
		{
			TurnOff();
		}
	}
	
	public virtual void Awake ()
	{
		// weaponImages and crosshairs must have an entry at curWeapon before the first OnGUI draws
		// them.
		this.curTex = this.weaponImages[this.curWeapon];
		this.curCrosshair = this.crosshairs[this.curWeapon];
	}
	
	public virtual void Main ()
	{
	}
	
	public int curWeapon;
	public GameObject[] ci;
	public float coolOffTime;
	public Texture[] weaponImages;
	public Texture[] crosshairs;
	public Texture overheatImage;
	public Transform aimPoint;
	public Transform mainCam;
	public bool paused;
	public bool inTut;
	private Texture curTex;
	private Texture curCrosshair;
	private bool overHeated;
}

[Serializable]
public enum radarLocationValues
{
	topLeft = 0,
	topCenter = 1,
	topRight = 2,
	middleLeft = 3,
	middleCenter = 4,
	middleRight = 5,
	bottomLeft = 6,
	bottomCenter = 7,
	bottomRight = 8,
	custom = 9,
}
