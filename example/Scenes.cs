/*
 * Registers the builders of scene 0 (a menu object with MEnu), scene 1 (the city) and scene 2 (the
 * effects demo) with Engine, which runs one when its scene loads. Small helpers create named,
 * tagged, placed objects and give them standing boxes, animation clips, health, shots and
 * explosions. The city builds the shot and explosion prefabs first and hands the same ones to the
 * player, the enemy and the turret.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Builds the game's three scenes in code, as Unity's scene files would hold them. Art is a blank
// placeholder: empty textures, clips with only a name and a length.
public static class Scenes
{
    public static void Register()
    {
        Engine.Register(0, () => Make("Menu").AddComponent<MEnu>());
        Engine.Register(1, City);
        Engine.Register(2, Effects);
    }

    /// <summary>
    /// With parent null the object is a root; x, y and z become its local position.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static GameObject Hidden(GameObject go) { go.SetActive(false); return go; }
    static GameObject Prefab(GameObject go) { go.KeepAsPrefab(); return go; }

    // A box standing on its object's position.
    static void Box(GameObject go, float width, float height, float depth, bool trigger = false)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(width, height, depth);
        // Raising the centre by half the height puts the bottom face on the position: height 100
        // gives center y 50 and, through Collider's Min and Max, a box from y 0 to 100.
        box.center = new Vector3(0, height / 2, 0);
        box.isTrigger = trigger;
    }

    static AnimationClip Clip(Animation animation, string name)
    {
        var clip = new AnimationClip { name = name };
        // The clip's name is also its state name, so Animation[name] and Play(name) find it.
        animation.AddClip(clip, name);
        // The first clip added becomes the default that Animation.Play() plays, which is Move for
        // both the player and the enemy.
        animation.clip ??= clip;
        return clip;
    }

    // The health of an enemy or a turret, with its bar and the explosion it leaves.
    static HilPoint Target(GameObject go, float health, float barY, GameObject explosion)
    {
        var target = go.AddComponent<HilPoint>();
        (target.Health, target.HPTextY, target.Exsploise) = (health, barY, explosion);
        return target;
    }

    static GameObject Shot(string name)
    {
        // Each shot is a prefab with a body, a 10-unit trigger cube, a Fire component and a
        // delete-after-delay component set to 3.
        var shot = Prefab(Make(name));
        shot.AddComponent<Rigidbody>();
        Box(shot, 10, 10, 10, true);
        shot.AddComponent<Fire>();
        shot.AddComponent<WFX_Demo_DeleteAfterDelay>().delay = 3;
        return shot;
    }

    static GameObject Explosion()
    {
        var explosion = Prefab(Make("Explosion"));
        explosion.AddComponent<ParticleSystem>().duration = 2;
        explosion.AddComponent<WFX_AutoDestructShuriken>();
        explosion.AddComponent<Light>();
        explosion.AddComponent<WFX_LightFlicker>();
        explosion.AddComponent<ParticleSystemRenderer>().mesh = new Mesh { name = "Quad", vertices = new[] { new Vector3(-1, -1, 0), new Vector3(1, -1, 0), new Vector3(0, 1, 0) } };
        explosion.AddComponent<WFX_ParticleMeshBillboard>();
        return explosion;
    }

    static void City()
    {
        // The player, the enemy and the turret share these three prefabs.
        GameObject fire = Shot("Fire"), lazer = Shot("Lazer"), explosion = Explosion();

        var player = Make("Player", tag: "Player");
        var control = player.AddComponent<Control>();
        var animation = player.AddComponent<Animation>();
        control.Move = Clip(animation, "Move");
        control.Jump = Clip(animation, "Jump");
        control.Stance = Clip(animation, "Stance");
        control.Shooting = Clip(animation, "Shooting");
        control.Fyite = Clip(animation, "Fyite");
        control.Converting = Clip(animation, "Converting");
        player.AddComponent<AudioSource>();
        (control.GameSoundtrek, control.RobotWalk) = (new AudioClip { name = "Soundtrack" }, new AudioClip { name = "Walk" });
        // The player's box is not a trigger, so it raises trigger events only against trigger
        // boxes such as shots and medics.
        Box(player, 40, 100, 40);
        control.RobotO = Make("Robot", player);
        control.CarO = Hidden(Make("Car", player));
        control.PushO = Make("PushO", player, 0, 30, 40);
        control.Push1 = Make("Push1", player, 0, 20, 40);
        control.FiteC = Make("Fite", player, 0, 30, 40);
        Box(control.FiteC, 40, 60, 40, true);
        // The Fite trigger starts disabled, so Physics leaves it out for as long as it stays
        // disabled.
        control.FiteC.GetComponent<BoxCollider>().enabled = false;
        control.FiteC.AddComponent<Fire>();
        // The camera rides 150 above and 400 behind the player, and its MainCamera tag makes it
        // Camera.main, the camera that clicks are cast from.
        Make("Main Camera", player, 0, 150, -400, "MainCamera").AddComponent<Camera>();
        control.RobotP = Make("RobotP");
        control.CarP = Make("CarP");
        control.FireBAll = fire;
        control.Lazer = lazer;
        control.GUI = Make("GUI");
        control.HPSlider = Make("HPSlider", control.GUI).AddComponent<Slider>();
        // DeadGUI and NextGUI start hidden, so the status panel list leaves them out until they
        // are shown.
        control.DeadGUI = Hidden(Make("DeadGUI"));
        control.NextGUI = Hidden(Make("NextGUI"));

        var enemy = Prefab(Make("Enemy", tag: "Enemy"));
        var ai = enemy.AddComponent<Enemy>();
        var health = Target(enemy, 200, 100, explosion);
        var enemyAnimation = enemy.AddComponent<Animation>();
        ai.Move = Clip(enemyAnimation, "Move");
        health.Dead = Clip(enemyAnimation, "Dead");
        Box(enemy, 60, 80, 60);
        ai.PickapO = Make("Pickup", enemy);
        ai.EnemyO = Hidden(Make("Robot", enemy));
        ai.ShootDirection = Make("ShootDirection", enemy, 0, 40, 50).transform;
        ai.FireBall = fire;
        ai.TimeToShoot = 4;

        var medic = Prefab(Make("Medic"));
        medic.AddComponent<Medic>();
        Box(medic, 40, 40, 40, true);

        var respawn = Make("EnemyManager").AddComponent<EnemyRespawn>();
        respawn.EnemyPrefab = enemy;
        respawn.MedicPrefab = medic;
        // Three car prefabs, Car0 to Car2, each moving at speed 300 with a 40 by 40 by 80 box.
        respawn.CarPrefab = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            respawn.CarPrefab[i] = Prefab(Make("Car" + i));
            respawn.CarPrefab[i].AddComponent<CarMove>().speed = 300;
            Box(respawn.CarPrefab[i], 40, 40, 80);
        }
        respawn.Enemies = new List<HilPoint>();
        respawn.Cars = new List<CarMove>();
        respawn.medicL = new List<Medic>();
        (respawn.NeedEnemy, respawn.NeedCar, respawn.NeedMedic) = (10, 3, 2);
        // The first 7 spawn points ring the player's start at 450 units, the rest lie further out.
        respawn.Positions = Enumerable.Range(0, 30).Select(Spawn).ToList();

        // The waypoints: a 7 by 3 grid of streets beyond the turret.
        for (int i = 0; i < 21; i++) Make("point (" + (i + 1) + ")", null, -1800 + 600 * (i % 7), 0, 2500 + 600 * (i / 7));

        // The turret stands at 1800 along z, between the origin and the first waypoint row at
        // 2500, and is tagged Turel.
        var turret = Make("Turret", null, 0, 0, 1800, "Turel");
        var gun = turret.AddComponent<Turel>();
        Target(turret, 300, 150, explosion);
        gun.UP = Clip(turret.AddComponent<Animation>(), "UP");
        Box(turret, 80, 120, 80);
        gun.TurelGUn = Make("Gun", turret, 0, 100, 0);
        gun.ShootDirection = Make("ShootDirection", turret, 0, 60, 60).transform;
        gun.FireBall = fire;
        gun.TimeToShoot = 3;

        var zones = Make("ZoneManager").AddComponent<ZoneMeneger>();
        zones.gameObject.AddComponent<AudioSource>();
        // All four zones start active, and Status counts the inactive ones as open.
        zones.Zone = Enumerable.Range(1, 4).Select(i => Make("Zone" + i)).ToArray();
        zones.ZoneOchiv = new[] { 49, 99, 149, 199 };
        zones.Zoneb = new bool[4];
        zones.NewzonG = Make("NewZone");
        Clip(zones.NewzonG.AddComponent<Animation>(), "Show");
        zones.NewzonTextG = zones.NewzonG.AddComponent<Text>();

        var money = Make("MoneyPanel");
        var moneyText = money.AddComponent<Text>();
        money.AddComponent<MoneyPanel>().MoneyText = moneyText;
        var score = Make("OchivPanel");
        var scoreText = score.AddComponent<Text>();
        var scorePanel = score.AddComponent<OchivPanel>();
        (scorePanel.OchivText, scorePanel.ZM) = (scoreText, zones);
        Make("Shop").AddComponent<Shop>();
        // The start menu gets its own StartGUI panel and the player's Control.
        var start = Make("StartMenu").AddComponent<StartMenu>();
        (start.GUI, start.Player) = (Make("StartGUI"), control);
    }

    /// <summary>
    /// Points 0 to 6 lie 450 from the origin and later ones at 900 + 20i (1040 for 7, 1480 for 29),
    /// at an angle of 0.9i radians; point 1 is at about (352.5, 0, 279.7).
    /// </summary>
    static Transform Spawn(int i)
    {
        float distance = i < 7 ? 450 : 900 + 20 * i;
        return Make("Spawn" + i, null, distance * System.MathF.Sin(i * 0.9f), 0, distance * System.MathF.Cos(i * 0.9f)).transform;
    }

    static void Effects()
    {
        // Tagged MainCamera, so clicks in this scene are cast from it.
        Make("Main Camera", null, 0, 0, -500, "MainCamera").AddComponent<Camera>();
        var demo = Make("Demo").AddComponent<WFX_Demo>();
        demo.effect = Explosion();
        var wall = Make("Wall", null, 0, -500, 0);
        // The wall's standing box spans x from -500 to 500, y from -500 to 500 and z from -5 to 5.
        Box(wall, 1000, 1000, 10);
        wall.AddComponent<WFX_Demo_Wall>().demo = demo;
    }
}
