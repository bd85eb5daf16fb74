/*
 * Keeps the player's cash, upgrade levels and furthest level, runs the between-level upgrade shop,
 * and stores all of it in PlayerPrefs. Awake keeps the object alive across scene loads and
 * restores saved stats, and OnLevelWasLoaded records new progress. LevelFinnished starts a cut
 * scene and adds the level's bonus cash; CutSceneDone enables the component so OnGUI draws the
 * shop. Each purchase raises a counter here and the matching property on the ship or weapon
 * component through late-bound calls. LoadLevel and LoadNextLevel reactivate and reset the ship
 * before loading a scene.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using UnityObject = UnityEngine.Object;

[Serializable]
public class shop : MonoBehaviour
{
    /// <summary>
    /// Spendable currency: LevelFinnished and WonGame add to it, each purchase in OnGUI subtracts
    /// from it, and it is saved under "cash".
    /// </summary>
    public int cash;

    public Transform ship;

    public Transform shipMesh;

    public Transform shipWeapons;

    public int shipHealthLevel;

    /// <summary>
    /// Indexed by the current shipHealthLevel; OnGUI stops indexing at level 4, so entries 0 to 3
    /// are the ones read.
    /// </summary>
    public int[] shipHealthCosts;

    public int shipBatteryLevel;

    public int[] shipBatteryCosts;

    public Transform blaster;

    /// <summary>
    /// Starts at 1, where the other upgrade levels start at 0. LoadLevel writes blasterLevel + 1 to
    /// the blaster component, so the component's level stays one above this counter.
    /// </summary>
    public int blasterLevel = 1;

    public int[] blasterCosts;

    public Transform laser;

    public int laserLevel;

    public int[] laserCosts;

    public Transform plasmaBlaster;

    public int plasmaBlasterLevel;

    public int[] plasmaBlasterCosts;

    /// <summary>
    /// Prefab created at the player ship's position and rotation when a level ends; its child named
    /// "ship" runs the cut scene.
    /// </summary>
    public Transform cutSceneShip;

    public Texture menuTex;

    public Texture next;

    public Texture menuButton;

    public Texture upgradeTex;

    public Texture maxTex;

    public GUISkin mySkin;

    public GUIStyle customLabel;

    /// <summary>
    /// Highest scene index reached, not counting scene 21; saved, and also used by LoadLevel when
    /// it is passed 1000.
    /// </summary>
    private int curLevel;

    /// <summary>
    /// Child "ship" of the last cut-scene instance. The Next button sends it a message, so
    /// LevelFinnished must run before the shop can be used.
    /// </summary>
    private Transform curTempShip;

    /// <summary>
    /// Set by OnLevelWasLoaded for any scene except 0 and 21; until then OnGUI draws nothing.
    /// </summary>
    private bool started;

    public shop() => blasterLevel = 1;

    public virtual void OnGUI()
    {
        if (!started)
            return;
        // Each upgrade row below follows the same pattern: a cost label, then either the max badge
        // at level 4 or the upgrade button. The button call runs before the cash check, so a click
        // without enough cash does nothing.
        GUI.skin = mySkin;
        // Centres menuTex on the point (375, 230); a 400×300 texture lands at (175, 80).
        GUI.Label(new Rect(375 - (menuTex.width / 2),
                230 - (menuTex.height / 2), menuTex.width, menuTex.height),
            menuTex);
        GUI.Label(new Rect(355, 69, 160, 40), cash.ToString(), customLabel);
        if (GUI.Button(
                new Rect(445, 145, next.width, next.height),
                next
            ))
        {
            // Hands control back to the cut-scene ship. Disabling this component hides the shop
            // until CutSceneDone enables it again.
            curTempShip.SendMessage(
                "StartEndShopAni",
                SendMessageOptions.RequireReceiver
            );
            Screen.lockCursor = true;
            enabled = false;
        }

        if (GUI.Button(
                new Rect(505, 175, menuButton.width, menuButton.height),
                menuButton
            ))
        {
            // Saves before this persistent object is destroyed, so its stats survive the return to
            // scene 0.
            Save();
            Screen.lockCursor = false;
            Destroy(gameObject);
            Application.LoadLevel(0);
        }

        if (shipHealthLevel != 4)
            GUI.Label(new Rect(382, 259, 160, 40),
                shipHealthCosts[shipHealthLevel].ToString());
        if (shipHealthLevel == 4)
            GUI.Label(new Rect(438, 257, maxTex.width, maxTex.height), maxTex);
        else if (GUI.Button(
                     new Rect(438, 257, upgradeTex.width,
                         upgradeTex.height),
                     upgradeTex
                 ) && cash >= shipHealthCosts[shipHealthLevel])
        {
            cash -= shipHealthCosts[shipHealthLevel];
            shipHealthLevel = checked(shipHealthLevel + 1);
            // Raises spaceship.healthLvl by one so the ship matches the counter; for example, 1→2
            // in both. The spaceship uses healthLvl to index its healths table.
            RuntimeServices.SetProperty(ship.GetComponent("spaceship"),
                "healthLvl",
                RuntimeServices.InvokeBinaryOperator(
                    "op_Addition", 
                    UnityRuntimeServices.GetProperty(
                        ship.GetComponent("spaceship"), "healthLvl"), 
                    1
                ));
        }

        if (shipBatteryLevel != 4)
            GUI.Label(
                new Rect(381, 335, 160, 40),
                shipBatteryCosts[shipBatteryLevel].ToString()
            );
        if (shipBatteryLevel == 4)
            GUI.Label(new Rect(437, 333, maxTex.width, maxTex.height), maxTex);
        else if (GUI.Button(
                     new Rect(437, 333, upgradeTex.width,
                         upgradeTex.height),
                     upgradeTex
                 ) && cash >= shipBatteryCosts[shipBatteryLevel])
        {
            cash -= shipBatteryCosts[shipBatteryLevel];
            shipBatteryLevel = checked(shipBatteryLevel + 1);
            // Raises spaceship.energyLvl by one; the spaceship uses energyLvl to index
            // rechargeRates.
            RuntimeServices.SetProperty(ship.GetComponent("spaceship"),
                "energyLvl",
                RuntimeServices.InvokeBinaryOperator(
                    "op_Addition", 
                    UnityRuntimeServices.GetProperty(
                        ship.GetComponent("spaceship"), "energyLvl"), 
                    1
                ));
        }

        if (plasmaBlasterLevel != 4)
            GUI.Label(new Rect(116, 300, 160, 40),
                plasmaBlasterCosts[plasmaBlasterLevel].ToString());
        if (plasmaBlasterLevel == 4)
            GUI.Label(new Rect(172, 298, maxTex.width, maxTex.height), maxTex);
        else if (GUI.Button(
                     new Rect(172, 298, upgradeTex.width,
                         upgradeTex.height),
                     upgradeTex
                 ) && cash >= plasmaBlasterCosts[plasmaBlasterLevel])
        {
            cash -= plasmaBlasterCosts[plasmaBlasterLevel];
            plasmaBlasterLevel = checked(plasmaBlasterLevel + 1);
            // Raises the plasma blaster component's level by one, in step with plasmaBlasterLevel.
            RuntimeServices.SetProperty(
                plasmaBlaster.GetComponent("plasmaBlaster"),
                "level", 
                RuntimeServices.InvokeBinaryOperator(
                    "op_Addition", 
                    UnityRuntimeServices.GetProperty(
                        plasmaBlaster.GetComponent("plasmaBlaster"), 
                        "level"), 
                    1
                ));
        }

        if (laserLevel != 4)
            GUI.Label(new Rect(116, 232, 160, 40),
                laserCosts[laserLevel].ToString());
        if (laserLevel == 4)
            GUI.Label(new Rect(172, 230, maxTex.width, maxTex.height), maxTex);
        else if (GUI.Button(
                     new Rect(172, 230, upgradeTex.width,
                         upgradeTex.height),
                     upgradeTex
                 ) && cash >= laserCosts[laserLevel])
        {
            cash -= laserCosts[laserLevel];
            laserLevel = checked(laserLevel + 1);
            // Raises the laser component's level by one, in step with laserLevel.
            RuntimeServices.SetProperty(laser.GetComponent("laser"), "level", 
                RuntimeServices.InvokeBinaryOperator("op_Addition", 
                    UnityRuntimeServices.GetProperty(
                        laser.GetComponent("laser"), "level"), 
                    1
                ));
        }

        if (blasterLevel != 4)
            GUI.Label(new Rect(114, 369, 160, 40),
                blasterCosts[blasterLevel].ToString());
        if (blasterLevel == 4)
            GUI.Label(new Rect(170, 367, maxTex.width, maxTex.height), maxTex);
        else if (GUI.Button(
                     new Rect(170, 367, upgradeTex.width,
                         upgradeTex.height),
                     upgradeTex
                 ) && cash >= blasterCosts[blasterLevel])
        {
            cash -= blasterCosts[blasterLevel];
            blasterLevel = checked(blasterLevel + 1);
            // Raises the blaster component's level by one; it stays one above blasterLevel, as
            // LoadLevel sets it.
            RuntimeServices.SetProperty(blaster.GetComponent("blaster"),
                "level",
                RuntimeServices.InvokeBinaryOperator("op_Addition", 
                    UnityRuntimeServices.GetProperty(
                        blaster.GetComponent("blaster"), "level"), 
                    1
                ));
        }
    }

    /// <summary>
    /// Creates the cut-scene ship at the player ship's position and rotation, and passes this
    /// shop's transform along with StartCutScene. It then hides the player ship and its mesh,
    /// switches the weapons off, and adds the level's bonus to cash.
    /// </summary>
    public virtual void LevelFinnished(int bonusCash)
    {
        Transform cutScene = (Transform) UnityObject.Instantiate(cutSceneShip,
            ship.position, ship.rotation);
        curTempShip = cutScene.Find("ship");
        curTempShip.SendMessage("StartCutScene", transform,
            SendMessageOptions.RequireReceiver);
        ship.gameObject.active = false;
        shipMesh.gameObject.active = false;
        shipWeapons.SendMessage("TurnWayOff");
        cash += bonusCash;
    }

    public virtual void CutSceneDone()
    {
        // Enabling the component lets OnGUI draw the shop; unlocking the cursor lets the player
        // click its buttons.
        enabled = true;
        Screen.lockCursor = false;
    }

    /// <summary>
    /// Saves, reactivates the ship and its weapons, puts the ship back at the origin, turns the
    /// laser on, and refills the ship through LevelUp. It then loads the scene after the current
    /// one; from scene 4 that is scene 5.
    /// </summary>
    public virtual void LoadNextLevel()
    {
        Save();
        ship.gameObject.active = true;
        shipMesh.gameObject.active = true;
        RuntimeServices.SetProperty(shipWeapons.GetComponent("weapons"),
            "enabled", true);
        shipWeapons.SendMessage("TurnOn");
        ship.position = Vector3.zero;
        ship.rotation = Quaternion.identity;
        UnityRuntimeServices.Invoke(laser.GetComponent("laser"), "TurnOn",
            new object[] {}, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(ship.GetComponent("spaceship"),
            "LevelUp", new object[] {}, typeof(MonoBehaviour));
        Application.LoadLevel(checked(Application.loadedLevel + 1));
    }

    public virtual void Awake()
    {
        // Keeps this object, and so its stats, across every scene load.
        UnityObject.DontDestroyOnLoad(transform.gameObject);
        // Stats exist only once Save or DeleteOld has written the "curLevel" key. When a "Camera"
        // object is present, the menu scripts on it are told that a save exists and which level
        // has been reached.
        if (PlayerPrefs.HasKey("curLevel"))
        {
            LoadStats();
            if (!GameObject.Find("Camera"))
                return;
            RuntimeServices.SetProperty(
                GameObject.Find("Camera").transform.GetComponent(
                    "mainMenuGUI"), "saved", true);
            RuntimeServices.SetProperty(
                GameObject.Find("Camera").transform.GetComponent(
                    "bestiaryMenuGUI"), "level", curLevel);
            RuntimeServices.SetProperty(
                GameObject.Find("Camera").transform.GetComponent(
                    "levelSelectMenuGUI"), "level", curLevel);
        }
    }

    public virtual void OnLevelWasLoaded(int level)
    {
        // Scenes 0 and 21 neither start the shop nor count as progress. Example: with curLevel 3,
        // loading scene 4 sets curLevel to 4 and saves; replaying scene 2 leaves it at 3.
        if (level > 0 && level != 21)
            started = true;
        if (level > curLevel && level != 21)
        {
            curLevel = level;
            Save();
        }
    }

    public virtual void LoadStats()
    {
        // GetInt returns 0 for a missing key, so absent stats load as 0.
        curLevel = PlayerPrefs.GetInt("curLevel");
        cash = PlayerPrefs.GetInt("cash");
        shipHealthLevel = PlayerPrefs.GetInt("shipHealthLevel");
        shipBatteryLevel = PlayerPrefs.GetInt("shipBatteryLevel");
        blasterLevel = PlayerPrefs.GetInt("blasterLevel");
        plasmaBlasterLevel = PlayerPrefs.GetInt("plasmaBlasterLevel");
        laserLevel = PlayerPrefs.GetInt("laserLevel");
    }

    public virtual void Save()
    {
        // DeleteAll removes every PlayerPrefs key, not just the seven written back below.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("curLevel", curLevel);
        PlayerPrefs.SetInt("cash", cash);
        PlayerPrefs.SetInt("shipHealthLevel", shipHealthLevel);
        PlayerPrefs.SetInt("shipBatteryLevel", shipBatteryLevel);
        PlayerPrefs.SetInt("blasterLevel", blasterLevel);
        PlayerPrefs.SetInt("plasmaBlasterLevel", plasmaBlasterLevel);
        PlayerPrefs.SetInt("laserLevel", laserLevel);
    }

    /// <summary>
    /// Resets all seven stats to 0, including blasterLevel, and then loads them into the fields.
    /// </summary>
    public virtual void DeleteOld()
    {
        PlayerPrefs.DeleteAll();
        PlayerPrefs.SetInt("curLevel", 0);
        PlayerPrefs.SetInt("cash", 0);
        PlayerPrefs.SetInt("shipHealthLevel", 0);
        PlayerPrefs.SetInt("shipBatteryLevel", 0);
        PlayerPrefs.SetInt("blasterLevel", 0);
        PlayerPrefs.SetInt("plasmaBlasterLevel", 0);
        PlayerPrefs.SetInt("laserLevel", 0);
        LoadStats();
    }

    public virtual void LoadLevel(int whatLevel)
    {
        // Disables the shop GUI, then writes the stored levels directly onto the components,
        // instead of adding one as OnGUI does. The blaster gets its level plus one.
        enabled = false;
        RuntimeServices.SetProperty(ship.GetComponent("spaceship"),
            "healthLvl", shipHealthLevel);
        RuntimeServices.SetProperty(ship.GetComponent("spaceship"),
            "energyLvl", shipBatteryLevel);
        RuntimeServices.SetProperty(blaster.GetComponent("blaster"), "level",
            checked(blasterLevel + 1));
        RuntimeServices.SetProperty(
            plasmaBlaster.GetComponent("plasmaBlaster"), "level",
            plasmaBlasterLevel);
        RuntimeServices.SetProperty(laser.GetComponent("laser"), "level",
            laserLevel);
        ship.gameObject.active = true;
        shipMesh.gameObject.active = true;
        RuntimeServices.SetProperty(shipWeapons.GetComponent("weapons"),
            "enabled", true);
        shipWeapons.SendMessage("TurnOn");
        ship.position = Vector3.zero;
        ship.rotation = Quaternion.identity;
        UnityRuntimeServices.Invoke(laser.GetComponent("laser"), "TurnOn",
            new object[] {}, typeof(MonoBehaviour));
        UnityRuntimeServices.Invoke(ship.GetComponent("spaceship"),
            "LevelUp", new object[] {}, typeof(MonoBehaviour));
        // 1000 is a special value meaning "load the furthest level reached".
        if (whatLevel == 1000)
            Application.LoadLevel(curLevel);
        else
            Application.LoadLevel(whatLevel);
    }

    /// <summary>
    /// Restarts the current scene through LoadLevel, so the upgrades are applied again and the ship
    /// is reset.
    /// </summary>
    public virtual void ReTry() => LoadLevel(Application.loadedLevel);

    /// <summary>
    /// Sets the furthest level to 20, adds 300000 cash, and saves.
    /// </summary>
    public virtual void WonGame()
    {
        curLevel = 20;
        cash = checked(cash + 300000);
        Save();
    }
}
