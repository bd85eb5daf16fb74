/*
 * Draws the bestiary menu: a fixed-position list of monster buttons and the current monster's
 * picture. Each button is unlocked by level and otherwise shown as a question mark. Pressing an
 * entry tells the platform which monster to show by index and swaps the picture. The menu button
 * moves this object back to mainPoint, re-enables mainMenuGUI and turns this menu off.
 */
using System;
using UnityEngine;

[System.Serializable]
public class bestiaryMenuGUI : MonoBehaviour
{
    public GUISkin mySkin;
    public Texture backBox;
    public Texture cephButton;
    public Texture cephImage;
    public Texture cornButton;
    public Texture cornImage;
    public Texture exoButton;
    public Texture exoImage;
    public Texture iraButton;
    public Texture iraImage;
    public Texture armButton;
    public Texture armImage;
    public Texture simboButton;
    public Texture simboImage;
    public Texture questionButton;
    public Texture menuButton;
    public Transform mainPoint;
    public Transform masterObj;
    public Transform platform;
    public int level;
    /// <summary>
    /// OnGUI reads this texture's size every pass, so cornImage, set here by Start, must be
    /// assigned.
    /// </summary>
    Texture curImage;

    public virtual void OnGUI()
    {
        GUI.skin = mySkin;
        GUI.Label(new Rect((375 - (backBox.width / 2)), (230 - (backBox.height / 2)), backBox.width, backBox.height), backBox);
        GUI.Label(new Rect(300, 95, curImage.width, curImage.height), curImage);
        if ((GUI.Button(new Rect(125, 90, 79, 19), menuButton) == true))
        {
            transform.position = mainPoint.position;
            ((Behaviour)transform.GetComponent("mainMenuGUI")).enabled = true;
            // Resets the platform and picture to the first monster so the menu reopens on it.
            platform.SendMessage("ChangeMonster", 0);
            curImage = cornImage;
            this.enabled = false;
        }
        if ((GUI.Button(new Rect(125, 120, 169, 29), cornButton) == true))
        {
            platform.SendMessage("ChangeMonster", 0);
            curImage = cornImage;
        }
        // Unlock thresholds are 3, 6, 10, 16 and 20. At level 10 the first four entries are
        // buttons while the last two show the question mark.
        if ((level < 3))
        {
            GUI.Label(new Rect(125, 165, 169, 29), questionButton);
        } else
        {
            if ((GUI.Button(new Rect(125, 165, 169, 29), exoButton) == true))
            {
                // Indexes 0 to 5 sent here must match the order of the platform's monsters array.
                platform.SendMessage("ChangeMonster", 1);
                curImage = exoImage;
            }
        }
        if ((level < 6))
        {
            GUI.Label(new Rect(125, 210, 169, 29), questionButton);
        } else
        {
            if ((GUI.Button(new Rect(125, 210, 169, 29), iraButton) == true))
            {
                platform.SendMessage("ChangeMonster", 2);
                curImage = iraImage;
            }
        }
        if ((level < 10))
        {
            GUI.Label(new Rect(125, 255, 169, 29), questionButton);
        } else
        {
            if ((GUI.Button(new Rect(125, 255, 169, 29), armButton) == true))
            {
                platform.SendMessage("ChangeMonster", 3);
                curImage = armImage;
            }
        }
        if ((level < 16))
        {
            GUI.Label(new Rect(125, 300, 169, 29), questionButton);
        } else
        {
            if ((GUI.Button(new Rect(125, 300, 169, 29), cephButton) == true))
            {
                platform.SendMessage("ChangeMonster", 4);
                curImage = cephImage;
            }
        }
        // This check is written the other way round from the ones above but keeps the same rule:
        // locked below 20.
        if ((level >= 20))
        {
            if ((GUI.Button(new Rect(125, 345, 169, 29), simboButton) == true))
            {
                platform.SendMessage("ChangeMonster", 5);
                curImage = simboImage;
            }
        } else
        {
            GUI.Label(new Rect(125, 345, 169, 29), questionButton);
        }
    }

    public virtual void Start()
    {
        curImage = cornImage;
    }

    public virtual void Main()
    {
    }
}
