/*
 * Draws the title menu as a small state machine. A pending new-game confirmation takes priority,
 * then a pending tutorial prompt, and otherwise the plain menu in one of two layouts chosen by
 * saved. Buttons either set the popup flags, pass control to another menu component on the same
 * object, or lock the cursor and ask masterObj to load a level.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class mainMenuGUI : MonoBehaviour
{    
	public GUISkin mySkin;
    
	public Texture menuBox;
	
	public Texture continueButton;
	public Texture newButton;
	public Texture levelSelectButton;
	public Texture beastiaryButton;
	
	public Texture newPopUp;
	public Texture tutPopUp;
	public Texture redYes;
	public Texture redNo;
	public Texture blueYes;
	public Texture blueNo;
	
	public Transform beastiaryPoint;
	
	
	public bool saved;
	
	public Transform masterObj;
	
	public bool inNewPopUp;
	public bool inTutPopUp;
	
	public Transform api;
	
	void OnGUI () 
	{ 
		GUI.skin = mySkin;
		
		if(inNewPopUp == true)
		{
			GUI.Label(new Rect((375-newPopUp.width/2), (230-newPopUp.height/2), newPopUp.width, newPopUp.height), newPopUp);
			
			if(GUI.Button(new Rect(225, 300, 102, 46), redYes))
			{
				Screen.lockCursor = true;
				// All PlayerPrefs are wiped before the load, so the new game starts without saved
				// progress. DeleteOld also goes to masterObj, a step the tutorial prompt's No
				// button does not take.
				PlayerPrefs.DeleteAll();
				masterObj.SendMessage("DeleteOld");
				masterObj.SendMessage("LoadLevel", 1);
			}
			
			if(GUI.Button(new Rect(425, 300, 98, 46), redNo))
				inNewPopUp = false;
		}
		
		else if(inTutPopUp == true)
		{
			GUI.Label(new Rect((375-tutPopUp.width/2), (230-tutPopUp.height/2), tutPopUp.width, tutPopUp.height), tutPopUp);
			
			if(GUI.Button(new Rect(225, 300, 102, 46), blueYes))
			{
				Destroy(masterObj.gameObject);
				Screen.lockCursor = true;
				// This is the same exit as the level-select tutorial button: masterObj is
				// destroyed and scene 21 is loaded by index.
				Application.LoadLevel(21);
			}
			
			if(GUI.Button(new Rect(425, 300, 98, 46), blueNo))
			{
				Screen.lockCursor = true;
				PlayerPrefs.DeleteAll();
				masterObj.SendMessage("LoadLevel", 1);
			}
		}
		else if(!saved)
		{   
			// Without a save there is no Continue button, so the three buttons start at y = 175,
			// 60 px apart. The saved layout below starts at y = 145 to fit four buttons.
			GUI.Label(new Rect((375-menuBox.width/2), (230-menuBox.height/2), menuBox.width, menuBox.height), menuBox);
			
			if(GUI.Button(new Rect(261, 175, 240, 29), newButton))
				inTutPopUp = true;
			
			if(GUI.Button(new Rect(261, 235, 240, 29), levelSelectButton))
			{
				((Behaviour)transform.GetComponent("levelSelectMenuGUI")).enabled = true;
				enabled = false;
			}
			
			if(GUI.Button(new Rect(261, 295, 240, 29), beastiaryButton))
			{
				// The bestiary view is reached by moving this object to beastiaryPoint's position
				// before the bestiary menu component is enabled.
				transform.position = beastiaryPoint.position;
				((Behaviour)transform.GetComponent("bestiaryMenuGUI")).enabled = true;
				enabled = false;
			}
		}
		
		else
		{
			GUI.Label(new Rect((375-menuBox.width/2), (230-menuBox.height/2), menuBox.width, menuBox.height), menuBox);
			
			if(GUI.Button(new Rect(261, 145, 240, 29), continueButton))
			{
				Screen.lockCursor = true;
				// Continue sends the fixed value 1000 to LoadLevel, not one of the level numbers 1
				// to 20 used elsewhere.
				masterObj.SendMessage("LoadLevel", 1000);
			}
			
			if(GUI.Button(new Rect(261, 205, 240, 29), newButton))
				inNewPopUp = true;
			
			if(GUI.Button(new Rect(261, 265, 240, 29), levelSelectButton))
			{
				((Behaviour)transform.GetComponent("levelSelectMenuGUI")).enabled = true;
				enabled = false;
			}
			
			if(GUI.Button(new Rect(261, 325, 240, 29), beastiaryButton))
			{
				transform.position = beastiaryPoint.position;
				((Behaviour)transform.GetComponent("bestiaryMenuGUI")).enabled = true;
				enabled = false;
			}
		}
    }
	
	void Update()
	{
		// GetKeyDown fires once per press, so each backquote press flips debugmode once. The
		// object is found by name twice, once to read the flag and once to write it.
		if(Input.GetKeyDown("`"))
			GameObject.Find("KongregateAPI").GetComponent<KongregateAPI>().debugmode = !GameObject.Find("KongregateAPI").GetComponent<KongregateAPI>().debugmode;
	}
}
