// The game's scenes, built in code in their plainest form (the Unity scene files are not part of
// the scripts): object names, tags and indices are the ones the scripts look up. Every texture is
// a blank placeholder named after the field it fills; prefabs are objects kept out of the scenes.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene builders: each makes its objects with Make and Add. Engine.Load holds Wake back while a
/// builder runs, so every field set here is in place before the scene's behaviours get Awake.
/// </summary>
static class Scenes
{
    /// <summary>
    /// Index 0 is the menu, 1 to 19 are the levels, 20 is the boss, 21 the tutorial and 22 the
    /// ending.
    /// </summary>
    public static Dictionary<int, Action> All()
    {
        var all = new Dictionary<int, Action> { [0] = Menu, [20] = Boss, [21] = Tutorial, [22] = Ending };
        for (var i = 1; i < 20; i++)
        {
            // A copy per pass is needed because the lambdas would otherwise share the one loop
            // variable and all build level 20.
            var n = i;
            all[n] = () => Level(n);
        }
        return all;
    }

    /// <summary>
    /// A null tag becomes "Untagged". Position and rotation are set local to parent, which is world
    /// space when parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null, bool active = true)
    {
        var g = new GameObject(name) { tag = tag ?? "Untagged", active = active };
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        g.transform.localRotation = Quaternion.identity;
        return g;
    }

    /// <summary>
    /// Sets the world rotation to yaw degrees about the y axis. With 180, an enemy placed at
    /// positive z faces back toward negative z.
    /// </summary>
    static GameObject Facing(GameObject g, float yaw)
    {
        g.transform.rotation = Quaternion.Euler(0, yaw, 0);
        return g;
    }

    /// <summary>Adds the component with placeholders in its texture, skin and style fields.</summary>
    static T Add<T>(GameObject g) where T : Component
    {
        var c = g.AddComponent<T>();
        // Only public fields of exactly these four types are filled. A Texture array gets three
        // blanks named after the field plus 0 to 2, and every other field keeps its default for
        // the caller to set.
        foreach (var f in typeof(T).GetFields())
        {
            if (f.FieldType == typeof(Texture))
                f.SetValue(c, Blank(f.Name));
            else if (f.FieldType == typeof(Texture[]))
                f.SetValue(c, Enumerable.Range(0, 3).Select(i => Blank(f.Name + i)).ToArray());
            else if (f.FieldType == typeof(GUISkin))
                f.SetValue(c, new GUISkin { name = "skin" });
            else if (f.FieldType == typeof(GUIStyle))
                f.SetValue(c, new GUIStyle());
        }
        return c;
    }

    static Texture Blank(string name)
    {
        // The first matching arm wins, so exact names are tested before the suffix and prefix
        // arms. "crosshairs1" gets 32 by 32 by its prefix, a name ending in Image gets 200 by 200,
        // and any unlisted name gets 100 by 30.
        var (w, h) = name switch
        {
            "menuBox" or "backBox" or "newPopUp" or "tutPopUp" or "pauseBox" or "gameOverBox" or "menuTex" => (400, 300),
            "HUD" => (750, 460),
            "healthTex" => (150, 20),
            "energyTex" => (25, 134),
            "radarBG" => (110, 70),
            "blip" or "blipChasing" => (4, 4),
            "bar" => (200, 20),
            "front" => (215, 50),
            _ when name.EndsWith("Image") => (200, 200),
            _ when name.StartsWith("crosshairs") => (32, 32),
            _ => (100, 30),
        };
        return new Texture(name, w, h);
    }

    static AnimationClip Clip(Animation a, string name, float length, params (float time, string function)[] events)
    {
        // Animation.Advance sends each event by name through SendMessage when the clip's time
        // passes it. The clip is returned so callers can set its wrap mode or make it the default
        // clip.
        var clip = new AnimationClip { length = length };
        foreach (var e in events)
            clip.AddEvent(new AnimationEvent { time = e.time, functionName = e.function });
        a.AddClip(clip, name);
        return clip;
    }

    /// <summary>
    /// Makes count points named spawnPoint, 0.8 apart along x and centred on parent: 3 points sit
    /// at x -0.8, 0 and 0.8, and 2 points at -0.4 and 0.4.
    /// </summary>
    static Transform[] Points(Transform parent, int count, float z) =>
        Enumerable.Range(0, count).Select(i => Make("spawnPoint", parent, (i - (count - 1) / 2f) * 0.8f, 0, z).transform).ToArray();

    static void Menu()
    {
        // One camera carries all three menu GUIs, and only the main one starts enabled.
        var cam = Make("Camera");
        var main = Add<mainMenuGUI>(cam);
        var select = Add<levelSelectMenuGUI>(cam);
        var bestiary = Add<bestiaryMenuGUI>(cam);
        select.enabled = bestiary.enabled = false;
        // The bestiary platform stands at z 200 with the monster objects as children; only the
        // first, "corn", starts active.
        var platform = Make("beastiaryPlatform", null, 0, 0, 200);
        Add<beastiaryPlatform>(platform).monsters = new[] { "corn", "exo", "ira", "arm", "ceph", "simbo" }
            .Select((n, i) => Make(n, platform.transform, active: i == 0)).ToArray();
        var api = Make("KongregateAPI");
        Add<KongregateAPI>(api);
        // All three menus share one master object, built with its ship inactive.
        main.masterObj = select.masterObj = bestiary.masterObj = Master(false).transform;
        main.api = api.transform;
        main.beastiaryPoint = Make("beastiaryPoint", null, 0, 0, 190).transform;
        bestiary.mainPoint = Make("mainPoint").transform;
        bestiary.platform = platform.transform;
    }

    /// <summary>The master object with the shop, the player's ship and its weapons.</summary>
    static shop Master(bool tutorial)
    {
        var master = Make("masterGameObject", tag: "MasterObj");
        var s = Add<shop>(master);
        // Both fields hold the same array instance, so changing an entry through one changes the
        // other.
        s.shipHealthCosts = s.shipBatteryCosts = new[] { 100, 200, 400, 800 };
        s.blasterCosts = new[] { 100, 150, 300, 600 };
        s.laserCosts = new[] { 200, 400, 800, 1600 };
        s.plasmaBlasterCosts = new[] { 300, 600, 1200, 2400 };
        // The ship sits under "arca" under the master and is active only in the tutorial. Wake
        // skips inactive objects, so in other scenes the ship's behaviours get no Awake at load.
        var ship = Make("spaceship", Make("arca", master.transform).transform, tag: "Player", active: tutorial);
        var craft = Add<spaceship>(ship);
        craft.healths = new[] { 100f, 150, 200, 300, 400 };
        craft.rechargeRates = new[] { 2f, 3, 4, 6, 8 };
        craft.master = master.transform;
        craft.deadShip = Prefab<gameOver>("deadShip");
        // The pause behaviour lives on the ship itself and starts disabled.
        var pauseBox = Add<pause>(ship);
        pauseBox.enabled = false;
        Add<Radar>(ship).centerObject = ship.transform;
        var mesh = Make("mesh", ship.transform, active: tutorial);
        Add<Renderer>(mesh);
        var model = Make("model", mesh.transform);
        Add<shipAnimater>(model);
        var moves = Add<Animation>(model);
        // The flips end with a FlipOver event at 0.5 s, their last instant. Advance sends events
        // before it stops a finished state, so the event still fires.
        Clip(moves, "speed", 200);
        Clip(moves, "flip", 0.5f, (0.5f, "FlipOver"));
        Clip(moves, "counterFlip", 0.5f, (0.5f, "FlipOver"));
        // The ship's only sphere, a solid one of radius 1.5, sits on this child, which is also
        // tagged Player and points back to the ship through healthObj.
        var passer = Make("damagePasser", ship.transform, tag: "Player");
        Add<damagePasser>(passer).healthObj = ship.transform;
        Add<SphereCollider>(passer).radius = 1.5f;
        var shipCam = Make("shipCam", ship.transform, 0, 3, -10);
        Add<Camera>(shipCam);
        var armory = Make("weapons", ship.transform);
        var w = Add<weapons>(armory);
        // The weapons run and count as in the tutorial only there; elsewhere they start disabled
        // and paused.
        w.enabled = w.inTut = tutorial;
        w.paused = !tutorial;
        w.aimPoint = Make("aimPoint", ship.transform, 0, 0, 60).transform;
        w.mainCam = shipCam.transform;
        var guns = Make("guns", armory.transform).transform;
        // The blaster carries five spawn point sets, holding one to five points at z 2.
        var b = Add<blaster>(Make("blaster", guns));
        b.projectile = Prefab<blasterProjectile>("blasterProjectile");
        b.projectile.GetComponent<blasterProjectile>().speed = 40;
        (b.spawnPoints0, b.spawnPoints1, b.spawnPoints2, b.spawnPoints3, b.spawnPoints4) =
            (Points(b.transform, 1, 2), Points(b.transform, 2, 2), Points(b.transform, 3, 2), Points(b.transform, 4, 2), Points(b.transform, 5, 2));
        var l = Add<laser>(Make("laser", guns));
        l.powerUsage = 30;
        l.levelDamages = new[] { 150f, 300, 600, 1200, 10000 };
        l.sizeLevels = new[] { 0.2f, 0.3f, 0.4f, 0.5f, 0.6f };
        l.laserPoint1 = Make("laserPoint1", l.transform, -1, 0, 2).transform;
        l.laserPoint2 = Make("laserPoint2", l.transform, 1, 0, 2).transform;
        // These emitters get no WorldParticleCollider, so Collide sends no particle hits from
        // them.
        Add<ParticleEmitter>(l.laserPoint1.gameObject);
        Add<ParticleEmitter>(l.laserPoint2.gameObject);
        var p = Add<plasmaBlaster>(Make("plasmaBlaster", guns));
        p.powerUsage = 2;
        p.spawnPoints = Points(p.transform, 2, 2);
        // Five plasma ball prefabs with damage 20, 40, 60, 80 and 100, each with a trigger sphere
        // of radius 5.
        p.projectiles = Enumerable.Range(1, 5).Select(i =>
        {
            var ball = Make("plasmaBall");
            Add<plasmaBall>(ball).damage = 20 * i;
            var seeker = Add<SphereCollider>(ball);
            (seeker.radius, seeker.isTrigger) = (5, true);
            return Engine.Prefab(ball).transform;
        }).ToArray();
        // Only the blaster starts enabled.
        l.enabled = p.enabled = false;
        foreach (var weapon in new Component[] { b, l, p })
        {
            Add<AudioSource>(weapon.gameObject);
            // Set by reflection because the three weapon types differ. A type without a public
            // field named spaceship would make GetField return null and this line throw.
            weapon.GetType().GetField("spaceship").SetValue(weapon, ship.transform);
        }
        // Weapon order here is blaster, laser, plasma blaster.
        w.ci = new[] { b.gameObject, l.gameObject, p.gameObject };
        (s.ship, s.shipMesh, s.shipWeapons, s.blaster, s.laser, s.plasmaBlaster) =
            (ship.transform, mesh.transform, armory.transform, b.transform, l.transform, p.transform);
        (craft.weapons, craft.mesh, craft.ani, pauseBox.weapons) = (armory.transform, mesh.transform, model.transform, armory.transform);
        // A new cutscene ship prefab is built on every Master call.
        s.cutSceneShip = CutSceneShip();
        return s;
    }

    static Transform CutSceneShip()
    {
        var root = Make("cutSceneShip");
        var ship = Make("ship", root.transform);
        var handler = Add<aniHandler>(ship);
        // The warp effects and hyper thruster start inactive.
        handler.warpEffects = Make("warpEffects", ship.transform, active: false).transform;
        handler.hyperThruster = Make("hyperThruster", ship.transform, active: false).transform;
        var cam = Make("cutCam", root.transform, 0, 5, -20);
        Add<Camera>(cam);
        var look = Add<SmoothLookAt>(cam);
        (look.enabled, look.target, handler.cam) = (false, ship.transform, cam.transform);
        var a = Add<Animation>(ship);
        // intro is the default clip and starts on the first Advance. It sends StartHyperThruster
        // at 1 s and EndOfStartScene at its end, 3 s.
        a.clip = Clip(a, "intro", 3, (1, "StartHyperThruster"), (3, "EndOfStartScene"));
        // shop loops every 4 s, and endShop sends EndEndShopAni at its end, 2 s.
        Clip(a, "shop", 4).wrapMode = WrapMode.Loop;
        Clip(a, "endShop", 2, (2, "EndEndShopAni"));
        return Engine.Prefab(root).transform;
    }

    /// <summary>
    /// Builds a one-component object and keeps it out of the scene as a prefab.
    /// </summary>
    static Transform Prefab<T>(string name) where T : Component
    {
        var g = Make(name);
        Add<T>(g);
        return Engine.Prefab(g).transform;
    }

    static GameObject Enemy(string name, float x, float z, float radius)
    {
        // Enemies are tagged Enemy, face yaw 180 and get a solid sphere of the given radius.
        var g = Facing(Make(name, null, x, 0, z, "Enemy"), 180);
        Add<SphereCollider>(g).radius = radius;
        return g;
    }

    static basicEnemy Basic(float x, float z, bool shoots, Transform shot, Transform boom, string name = "basicEnemy")
    {
        // Basic enemies have radius 2 and two guns, one unit to each side and 2.5 ahead.
        var e = Add<basicEnemy>(Enemy(name, x, z, 2));
        (e.shoots, e.rateOfFire, e.projectile, e.deathExplosion) = (shoots, 2, shot, boom);
        e.gun1 = Make("gun1", e.transform, -1, 0, 2.5f).transform;
        e.gun2 = Make("gun2", e.transform, 1, 0, 2.5f).transform;
        return e;
    }

    static void Dreadnoght(float x, float z, Transform shot, Transform boom)
    {
        var d = Add<dreadnoght>(Enemy("dreadnoght", x, z, 4));
        (d.health, d.speed, d.projectile, d.deathExplosion) = (300, 3, shot, boom);
        // Four guns across the front, at local z 5.
        d.guns = Points(d.transform, 4, 5);
        Add<EnemyAI>(d.gameObject);
        // The spike has a solid sphere of radius 1 and a trigger of radius 2.5. It shares the
        // dreadnoght's root, so Collide never pairs it with the body.
        var spike = Make("spike", d.transform, 0, 0, 4);
        Add<deathOnImpact>(spike);
        Add<SphereCollider>(spike).radius = 1;
        var trigger = Add<SphereCollider>(spike);
        (trigger.radius, trigger.isTrigger) = (2.5f, true);
    }

    /// <summary>Levels 1 to 19: enemies ahead of the ship, more kinds as the levels go on.</summary>
    static void Level(int n)
    {
        Add<level>(Make("LevelHandler", tag: "LevelHandler"));
        // One shot prefab and one explosion prefab, shared by every enemy of the level.
        var shot = Prefab<badPlasmaBall>("badPlasmaBall");
        var boom = Prefab<ParticleEmitter>("explosion");
        // Level 1 has only these two: one at z 40 that does not shoot and one at z 70 that does.
        // Each later block adds to all higher levels, so level 12 has the asteroid, one
        // dreadnoght, the irachanius and the nest, but not the second dreadnoght.
        Basic(0, 40, false, shot, boom);
        Basic(0, 70, true, shot, boom);
        if (n >= 2)
        {
            var rock = Make("asteroid", null, 25, 0, 60);
            Add<SphereCollider>(rock).radius = 3;
            Add<asteroid>(rock);
        }
        if (n >= 3)
            Dreadnoght(0, 100, shot, boom);
        if (n >= 6)
        {
            // The irachanius is a non-shooting basic enemy at x -20 with an attack clip on a child
            // and a sting behaviour.
            var stinger = Basic(-20, 90, false, shot, boom, "irachanius").gameObject;
            Add<AudioSource>(stinger);
            var animator = Make("animator", stinger.transform);
            Clip(Add<Animation>(animator), "irachaniusAttack", 1);
            Add<sting>(stinger).animator = animator.transform;
        }
        if (n >= 10)
        {
            var nest = Add<spawner>(Enemy("nest", 0, 200, 5));
            // This basic enemy becomes the nest's only spawn prefab, so it never stands in the
            // scene itself.
            var spawn = Basic(0, 0, true, shot, boom).gameObject;
            (nest.health, nest.spawns, nest.spawnTimes, nest.deathExplosion) = (3000, new[] { Engine.Prefab(spawn).transform }, new[] { 6 }, boom);
            nest.spawnPoint = Make("spawnPoint", nest.transform, 0, 0, 7).transform;
        }
        if (n >= 16)
            Dreadnoght(30, 150, shot, boom);
    }

    static void Boss()
    {
        // The boss has a sphere of radius 10 at z 90.
        var g = Enemy("symbiostella", 0, 90, 10);
        var a = Add<Animation>(g);
        // Three 2 s clips, plus a 9 s shockwave clip.
        foreach (var name in new[] { "new_idle", "new_flying", "mouth" })
            Clip(a, name, 2);
        Clip(a, "new_shockwave", 9);
        var boss = Add<symbiostella>(g);
        (boss.health, boss.projectile) = (50000, Prefab<badPlasmaBall>("badPlasmaBall"));
        boss.shockwave = Prefab<shockwave>("shockwave");
        boss.guns = new[] { Make("gun", g.transform, -6, 0, 12).transform, Make("gun", g.transform, 6, 0, 12).transform };
        boss.head = Make("head", g.transform, 0, 4, 8).transform;
        // The head is pitched -45 degrees about x, and the ball and beam points sit 2 ahead of it.
        boss.head.localRotation = Quaternion.Euler(-45, 0, 0);
        boss.ball = Make("ball", boss.head, 0, 0, 2).transform;
        boss.beam = Make("beam", boss.head, 0, 0, 2).transform;
        Add<ParticleEmitter>(boss.ball.gameObject);
        Add<ParticleEmitter>(boss.beam.gameObject);
        // While the beam emits, Collide casts a ray up to 1500 along its forward and sends
        // OnParticleCollision to the first solid sphere hit.
        Add<WorldParticleCollider>(boss.beam.gameObject).range = 1500;
    }

    static void Tutorial()
    {
        // The tutorial master has its ship, mesh and weapons active.
        var s = Master(true);
        var g = Make("tutor");
        var t = Add<tutor>(g);
        (t.masterObj, t.weapons, t.mesh) = (s.transform, s.shipWeapons, s.shipMesh);
        // Nine steps at z 1 under the tutor, each with a text child; only step0 and text0 start
        // active.
        t.steps = Enumerable.Range(0, 9).Select(i =>
        {
            var step = Make("step" + i, g.transform, 0, 0, 1, active: i == 0);
            Make("text" + i, step.transform, active: i == 0);
            return step.transform;
        }).ToArray();
    }

    static void Ending()
    {
        var c = Add<symbioDeathCutscene>(Make("symbioDeathCutscene"));
        c.symbio = Make("symbiostellaModel", null, 0, 0, 60).transform;
        c.boom = Make("boom", null, 0, 0, 60).transform;
        Add<ParticleEmitter>(c.boom.gameObject);
        c.cam = Make("sceneCam", null, 0, 5, -20).transform;
        Add<Camera>(c.cam.gameObject);
        c.lookPoint = Make("lookPoint", null, 0, 0, 20).transform;
        // The credits and their three children, at y -2, -4 and -6, all start inactive.
        c.credits = Make("credits", null, 0, 0, 40, active: false).transform;
        for (var i = 1; i <= 3; i++)
            Make("credit" + i, c.credits, 0, -2 * i, 0, active: false);
        // The endShip prefab is a ship with a looping 4 s shop clip and a camera beside it.
        var root = Make("endShip");
        Clip(Add<Animation>(Make("ship", root.transform)), "shop", 4).wrapMode = WrapMode.Loop;
        Add<Camera>(Make("endCam", root.transform, 0, 5, -20));
        c.cutSceneShip = Engine.Prefab(root).transform;
    }
}
