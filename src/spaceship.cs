/*
 * Flies the player ship and draws its HUD. Update reads the input axes, recharges energy and
 * turbo, handles the pause keys, works out the forward speed, then moves and rotates the ship.
 * OnGUI shows the energy, turbo and health bars as clipped groups. ApplyDamage replaces the ship
 * with a wreck when health runs out. LevelUp refills the ship from per-level tables indexed by
 * healthLvl and energyLvl, which the shop sets.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityObject = UnityEngine.Object;

[Serializable]
public class spaceship : MonoBehaviour
{
    public float health;

    public int healthLvl;

    /// <summary>
    /// Maximum health for each healthLvl; read by LevelUp and by the health bar.
    /// </summary>
    public float[] healths;

    public float energy;

    public int energyLvl;

    public float maxEnergy;

    public float rechargeRate;

    /// <summary>
    /// Energy recharge per second for each energyLvl; LevelUp copies the chosen entry into
    /// rechargeRate.
    /// </summary>
    public float[] rechargeRates;

    public float topSpeed;

    public float acc;

    public float curSpeed;

    public float straffSpeed;

    public float turnSpeed;

    public float turboPower;

    public float v;

    public float h;

    public float mouseX;

    public float mouseY;

    public Texture HUD;

    public Texture healthTex;

    public Texture energyTex;

    public GUISkin mySkin;

    public GUIStyle customLabel;

    public Transform weapons;

    public Transform deadShip;

    public Transform master;

    public Transform mesh;

    public Transform ani;

    private Transform myTransform;

    /// <summary>
    /// While true, Update returns straight away.
    /// </summary>
    public bool paused;

    public spaceship()
    {
        health = 100f;
        energy = 100f;
        maxEnergy = 100f;
        rechargeRate = 1f;
        topSpeed = 30f;
        acc = 1f;
        straffSpeed = 1f;
        turnSpeed = 1f;
        turboPower = 100f;
    }

    public virtual void OnGUI()
    {
        GUI.skin = mySkin;
        GUI.Label(new Rect(0, 0, Screen.width, Screen.height), HUD);
        GUI.Label(new Rect(105, 380, 60, 60),
            Mathf.Round(curSpeed * 10).ToString(), customLabel);
        // The group clips energyTex to a height of 134 × the spent fraction of energy. At 25 of
        // 100 energy, 134 × 0.75 = 100.5 pixels are shown.
        GUI.BeginGroup(new Rect(645, 290, energyTex.width,
            134 * ((maxEnergy - energy) / maxEnergy)));
        GUI.Box(new Rect(0, 0, energyTex.width, energyTex.height), energyTex);
        GUI.EndGroup();
        // The same clipping for turbo, with a fixed maximum of 100.
        GUI.BeginGroup(new Rect(77, 291, energyTex.width,
            134 * ((100 - turboPower) / 100)));
        GUI.Box(new Rect(0, 0, energyTex.width, energyTex.height), energyTex);
        GUI.EndGroup();
        // The health bar clips by width, using healths[healthLvl] as the maximum health.
        GUI.BeginGroup(new Rect(546, 35,
            healthTex.width * ((healths[healthLvl] - health) /
                               healths[healthLvl]),
            healthTex.height));
        GUI.Box(new Rect(0, 0, healthTex.width, healthTex.height), healthTex);
        GUI.EndGroup();
    }

    public virtual void Update()
    {
        if (paused == true)
            return;
        v = Input.GetAxis("Vertical");
        h = Input.GetAxis("Horizontal");
        mouseX = Input.GetAxis("Mouse X");
        mouseY = Input.GetAxis("Mouse Y");
        // While energy is below 0.01, the weapons receive CoolOff every frame.
        if (!(energy >= 0.01f))
            weapons.SendMessage("CoolOff");
        energy += rechargeRate * Time.deltaTime;
        energy = Mathf.Clamp(energy, 0, maxEnergy);
        // Turbo refills at 1.5 per second up to 100; boosting drains it at 9 per second.
        turboPower += 1.5f * Time.deltaTime;
        turboPower = Mathf.Clamp(turboPower, 0, 100f);
        // Escape and P both pause: the weapons are paused, the pause component is enabled, and
        // timeScale 0 stops every deltaTime-based change.
        if (Input.GetKeyDown("escape"))
        {
            Screen.lockCursor = false;
            weapons.SendMessage("Pause");
            RuntimeServices.SetProperty(myTransform.GetComponent("pause"),
                "enabled", true);
            paused = true;
            Time.timeScale = 0;
        }

        if (Input.GetKeyDown("p"))
        {
            Screen.lockCursor = false;
            weapons.SendMessage("Pause");
            RuntimeServices.SetProperty(myTransform.GetComponent("pause"),
                "enabled", true);
            paused = true;
            Time.timeScale = 0;
        }

        // Negative input slows the ship twice as fast as positive input speeds it up. With acc 1
        // and v −1, speed drops by 2 per second.
        if (!(v >= 0))
            curSpeed += v * acc * 2 * Time.deltaTime;
        else if (v != 0)
            curSpeed += v * acc * Time.deltaTime;
        // Turbo needs more than 1 power, adds 2·acc per second, and is capped at 30. After turbo,
        // any speed above topSpeed + 0.2 falls by 3·acc per second; otherwise speed is clamped
        // between 0 and topSpeed.
        if (Input.GetButton("Turbo") && !(turboPower <= 1f))
        {
            curSpeed += 2 * acc * Time.deltaTime;
            curSpeed = Mathf.Clamp(curSpeed, 0, 30f);
            turboPower -= 9 * Time.deltaTime;
            turboPower = Mathf.Clamp(turboPower, 0, 100f);
        }
        else if (!(curSpeed <= (topSpeed + 0.2f)))
            curSpeed -= 3 * acc * Time.deltaTime;
        else
            curSpeed = Mathf.Clamp(curSpeed, 0, topSpeed);
        if (curSpeed != 0 || h != 0)
            myTransform.Translate(h * straffSpeed * Time.deltaTime, 0,
                curSpeed * Time.deltaTime);
        // Moves the "speed" clip to a time proportional to speed; curSpeed 4 gives time 20.
        ani.animation["speed"].time = Mathf.Round(curSpeed * 5);
        ani.animation.Play("speed");
        if (mouseX != 0)
            myTransform.Rotate(0, mouseX * turnSpeed * Time.deltaTime, 0);
        if (mouseY != 0)
            myTransform.Rotate(mouseY * turnSpeed * Time.deltaTime, 0, 0);
    }

    public virtual void ApplyDamage(float damage)
    {
        health -= damage;
        // At zero health or below, a wreck is created at the ship's pose and told who its master
        // is. TurnWayOff goes to this object and its children, then the mesh and the ship are
        // deactivated.
        if (!(health > 0))
        {
            Transform wreck = (Transform) UnityObject.Instantiate(deadShip,
                transform.position, transform.rotation);
            wreck.SendMessage("WhoIsYourDaddy", master);
            transform.BroadcastMessage("TurnWayOff");
            mesh.gameObject.active = false;
            gameObject.active = false;
        }
    }

    public virtual void LevelUp()
    {
        // Refills health, energy and turbo from the current upgrade levels and stops the ship.
        health = healths[healthLvl];
        energy = maxEnergy;
        rechargeRate = rechargeRates[energyLvl];
        curSpeed = 0;
        turboPower = 100f;
    }

    /// <summary>
    /// Stores the transform once for use in Update.
    /// </summary>
    public virtual void Awake() => myTransform = transform;
}
