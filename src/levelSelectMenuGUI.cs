/*
 * Draws the level-select screen with immediate-mode GUI on every GUI pass: a centred backdrop, a
 * back button, a tutorial button and a three-column grid of twenty numbered level buttons. Whether
 * each numbered cell shows a working button or only a locked image depends on the public level
 * field, which this script reads but never writes. The back button hands control to the
 * mainMenuGUI component on the same object by swapping the two components' enabled flags, and each
 * level button locks the cursor and forwards its number to masterObj.
 */
using System;
using UnityEngine;

[Serializable]
public class levelSelectMenuGUI : MonoBehaviour
{    
	public GUISkin mySkin;
	
	public Texture backBox;
	public Texture tutButton;

	public Texture menuButton;
	public Texture levelButton;
	public Texture lockedImage;
	
	public Transform masterObj;
	
	/// <summary>
	/// The saved level, set by name from the shop's Awake; while it is 0 only the tutorial button
	/// is live.
	/// </summary>
	public int level;
	
	void OnGUI () 
	{ 
		GUI.skin = mySkin;
		
		// Centres the backdrop on the point (375, 230) whatever its size; for example, a 500x400
		// texture starts at (125, 30).
		GUI.Label(new Rect((375-backBox.width/2), (230-backBox.height/2), backBox.width, backBox.height), backBox);
		
		// Enabling mainMenuGUI and then disabling this component means only the main menu draws
		// from the next GUI pass on, so the two menus never overlap.
		if(GUI.Button(new Rect(525, 90, 79, 19), menuButton))
		{
		   	((Behaviour)transform.GetComponent("mainMenuGUI")).enabled = true;
			enabled = false;
		}
		
		// Unlike the numbered buttons, the tutorial does not go through masterObj: it destroys
		// masterObj's object itself and loads the scene by build index 21, so reordering the
		// build's scene list changes what this button opens.
		if(GUI.Button(new Rect(135, 115, 137, 34), levelButton))
		{
			// Destroy takes effect only at the end of the frame, so masterObj still exists for the
			// rest of this pass.
			Destroy(masterObj.gameObject);
			Screen.lockCursor = true;
			Application.LoadLevel(21);
		}
			
			// The text is drawn after the button and over the same area, offset 35 px right and 5
			// px down, so it sits on top of the button texture.
			GUI.Label(new Rect(170, 120, 137, 34), "Tutorial");
		
			// Every numbered cell follows the same rule: button n is clickable when level > n-1,
			// that is, level >= n; otherwise lockedImage fills the cell. With level = 3, buttons 1
			// to 3 work and cells 4 to 20 show the lock.
			if(level > 0)
			{
				// The tutorial takes grid index 0, so level n sits at row n / 3 and column n % 3.
				// Columns are at x = 135, 307 and 483, and rows start at y = 115 in 40 px steps;
				// for example, level 20 gives row 6, column 2, which is (483, 355).
				if(GUI.Button(new Rect(307, 115, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					// SendMessage here uses the default RequireReceiver option, so some component
					// on masterObj must have a LoadLevel method that takes the level number, or
					// Unity logs an error.
					masterObj.SendMessage("LoadLevel", 1);
				}
			
				// Single-digit labels sit 63 px in from the cell's left edge and two-digit labels
				// 56 px, which keeps the wider text roughly centred on the 137 px button.
				GUI.Label(new Rect(370, 120, 137, 34), "1");
			}

			else
				GUI.Label(new Rect(307, 115, 137, 34), lockedImage);
		
		// Each following block repeats the same pattern and changes only the threshold, the cell
		// position and the number that is sent.
		if(level > 1)
			{
				if(GUI.Button(new Rect(483, 115, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 2);
				}	

				GUI.Label(new Rect(546, 120, 137, 34), "2");
			}
		
			else
				GUI.Label(new Rect(483, 115, 137, 34), lockedImage);
		
		if(level > 2)
			{
				if(GUI.Button(new Rect(135, 155, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 3);
				}
				GUI.Label(new Rect(198, 160, 137, 34), "3");
			}
			else
				GUI.Label(new Rect(135, 155, 137, 34), lockedImage);
		
		if(level > 3)
			{
				
				if(GUI.Button(new Rect(307, 155, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 4);
				}
								GUI.Label(new Rect(370, 160, 137, 34), "4");
			}
		
			else
				GUI.Label(new Rect(307, 155, 137, 34), lockedImage);
		
		if(level > 4)
			{
				if(GUI.Button(new Rect(483, 155, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 5);
				}
								GUI.Label(new Rect(546, 160, 137, 34), "5");
			}
		
		
			else
				GUI.Label(new Rect(483, 155, 137, 34), lockedImage);
		
		if(level > 5)
			{
				if(GUI.Button(new Rect(135, 195, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 6);
				}
								GUI.Label(new Rect(198, 200, 137, 34), "6");
			}
		
			else
				GUI.Label(new Rect(135, 195, 137, 34), lockedImage);
		
		if(level > 6)
			{
				if(GUI.Button(new Rect(307, 195, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 7);
				}
				GUI.Label(new Rect(370, 200, 137, 34), "7");
			}
		
			else
				GUI.Label(new Rect(307, 195, 137, 34), lockedImage);
		
		if(level > 7)
			{
				if(GUI.Button(new Rect(483, 195, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 8);
				}
								GUI.Label(new Rect(546, 200, 137, 34), "8");
			}
		
			else
				GUI.Label(new Rect(483, 195, 137, 34), lockedImage);
		
		if(level > 8)
			{
				if(GUI.Button(new Rect(135, 235, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 9);
				}
				GUI.Label(new Rect(198, 240, 137, 34), "9");
			}
		
			else
				GUI.Label(new Rect(135, 235, 137, 34), lockedImage);
		
		if(level > 9)
			{
				if(GUI.Button(new Rect(307, 235, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 10);
				}
				// This is the first two-digit label, so it is placed at x = 307 + 56 rather than +
				// 63.
				GUI.Label(new Rect(363, 240, 137, 34), "10");
			}
		
			else
				GUI.Label(new Rect(307, 235, 137, 34), lockedImage);
		
		if(level > 10)
			{
				if(GUI.Button(new Rect(483, 235, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 11);
				}
				GUI.Label(new Rect(539, 240, 137, 34), "11");
			}
		
			else
				GUI.Label(new Rect(483, 235, 137, 34), lockedImage);
		
		if(level > 11)
			{
				if(GUI.Button(new Rect(135, 275, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 12);
				}
				GUI.Label(new Rect(191, 280, 137, 34), "12");
			}
		
			else
				GUI.Label(new Rect(135, 275, 137, 34), lockedImage);
		
		if(level > 12)
			{
				if(GUI.Button(new Rect(307, 275, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 13);
				}
				GUI.Label(new Rect(363, 280, 137, 34), "13");
			}
		
			else
				GUI.Label(new Rect(307, 275, 137, 34), lockedImage);
		
		if(level > 13)
			{
				if(GUI.Button(new Rect(483, 275, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 14);
				}
				GUI.Label(new Rect(539, 280, 137, 34), "14");
			}
		
			else
				GUI.Label(new Rect(483, 275, 137, 34), lockedImage);
		
		if(level > 14)
			{
				if(GUI.Button(new Rect(135, 315, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 15);
				}
				GUI.Label(new Rect(191, 320, 137, 34), "15");
			}
		
			else
				GUI.Label(new Rect(135, 315, 137, 34), lockedImage);
		
		if(level > 15)
			{
				if(GUI.Button(new Rect(307, 315, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 16);
				}
				GUI.Label(new Rect(363, 320, 137, 34), "16");
			}
		
			else
				GUI.Label(new Rect(307, 315, 137, 34), lockedImage);
		
		if(level > 16)
			{
				if(GUI.Button(new Rect(483, 315, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 17);
				}
				GUI.Label(new Rect(539, 320, 137, 34), "17");
			}
		
			else
				GUI.Label(new Rect(483, 315, 137, 34), lockedImage);
		
		if(level > 17)
			{
				if(GUI.Button(new Rect(135, 355, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 18);
				}
				GUI.Label(new Rect(191, 360, 137, 34), "18");
			}
		
			else
				GUI.Label(new Rect(135, 355, 137, 34), lockedImage);
		
		if(level > 18)
			{
				if(GUI.Button(new Rect(307, 355, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 19);
				}
				GUI.Label(new Rect(363, 360, 137, 34), "19");
			}
		
			else
				GUI.Label(new Rect(307, 355, 137, 34), lockedImage);
		
		if(level > 19)
			{
				if(GUI.Button(new Rect(483, 355, 137, 34), levelButton))
				{
					Screen.lockCursor = true;
					masterObj.SendMessage("LoadLevel", 20);
				}
				// Level 20 is the last cell. No block checks anything above level > 19, so a value
				// above 20 unlocks nothing more.
				GUI.Label(new Rect(539, 360, 137, 34), "20");
			}
		
			else
			GUI.Label(new Rect(483, 355, 137, 34), lockedImage);
		
    }
}
