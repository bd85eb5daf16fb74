/*
 * Shows the pause box while enabled. Resume undoes the pause state and hides the box, and Menu
 * tears down the root object and returns to scene 0.
 */
using System;
using UnityEngine;

[Serializable]
public class pause : MonoBehaviour
{
	public Transform weapons;
	
	public Texture pauseBox;
	
	public Texture resume;
	public Texture menu;
	
	public GUISkin mySkin;
	
	void OnGUI()
	{
		GUI.skin = mySkin;
		
		GUI.Label(new Rect((375-pauseBox.width/2), (230-pauseBox.height/2), pauseBox.width, pauseBox.height), pauseBox);
		
		// The Resume button is centred 5 px right of the box centre and 20 px (200/10) above it.
		if(GUI.Button(new Rect((380-resume.width/2), (230-resume.height/2-(200/10)), resume.width, resume.height), resume))
		{
			Screen.lockCursor = true;
			transform.GetComponent<spaceship>().paused = false;
			weapons.SendMessage("Pause");
			Time.timeScale = 1;
			enabled = false;
		}
		if(GUI.Button(new Rect((380-menu.width/2), (230-menu.height/2+60), menu.width, menu.height), menu))
		{
			// Time.timeScale is global and survives scene loads, so it is reset to 1 first;
			// otherwise the menu scene would keep the paused time scale.
			Time.timeScale = 1;
			Screen.lockCursor = false;
			Destroy(transform.root.gameObject);
			
			Application.LoadLevel(0);
		}
	}
}
