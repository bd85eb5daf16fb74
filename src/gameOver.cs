/*
 * Shows the game-over panel. Awake unlocks the cursor, and after delay seconds time is frozen and
 * done is set, which lets OnGUI draw the box and two buttons. Menu restores time, destroys
 * masterObj and loads scene 0. Try-again restores time, relocks the cursor and sends ReTry to
 * masterObj, which WhoIsYourDaddy must have set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using UnityScript.Lang;

[Serializable]
public class gameOver : MonoBehaviour
{
    public float delay = 1.0f;
	public 		Transform			masterObj			= null;
    public		Texture				gameOverBox			= null;
    public		Texture				tryAgain			= null;
    public		Texture				menu				= null;
    public		GUISkin				mySkin				= null;
    private		bool				done				= false;

	public virtual void OnGUI()
	{
		if(done)
		{
			GUI.skin = mySkin;
			// The box is centred on the point (375, 230) by subtracting half its width and height.
			GUI.Label(new Rect(375 - (gameOverBox.width / 2), 230 - (gameOverBox.height / 2), gameOverBox.width, gameOverBox.height), gameOverBox);
			if(GUI.Button(new Rect(455, 248, menu.width, menu.height), menu))
			{
				Time.timeScale = 1;
				Destroy(masterObj.gameObject);
				Application.LoadLevel(0);
			}
			if(GUI.Button(new Rect(190, 248, tryAgain.width, tryAgain.height), tryAgain))
			{
				Screen.lockCursor = true;
				Time.timeScale = 1;
				masterObj.SendMessage("ReTry");
			}
		}
	}
	public virtual void Awake()
	{
		StartCoroutine(this.WaitForBoom());
	}
	public virtual void WhoIsYourDaddy(Transform j)
	{
		masterObj = j;
	}
	public virtual IEnumerator WaitForBoom()
	{
		Screen.lockCursor = false;
		// Time is frozen only after this wait, because WaitForSeconds counts scaled time and would
		// never finish at timeScale 0.
		yield return new WaitForSeconds(delay);
		done = true;
		Time.timeScale = 0;
	}
}
