/*
 * Plays the game through Play's helpers: each test opens a scene, sends text commands with Run,
 * advances the engine by waits or Engine.Step, and checks the status string Run returns, the
 * console output captured in ads, or live objects found by type. Status strings are
 * space-separated key=value pairs, so several checks keep the trailing space to match a whole
 * value. Tests built on City() start past the start overlay with enemies and medics far off, so
 * only what a test places near the player acts. Tests run one at a time on shared engine state;
 * Open resets the time scale, axes, random seed, saved prefs and the ad client.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each thing the game does, played through the example's scenes and commands.
public class GameTests : Play
{
    [Fact]
    public void MenuStartsTheAdsAndPlayOpensTheCity()
    {
        // Scene 0 is the menu; the ad calls checked below were written to the console during the
        // 0.1 second wait and caught in ads.
        Open(0);
        Run("wait 0.1");
        Assert.Contains("Appodeal: initialize INTERSTITIAL|BANNER|REWARDED_VIDEO", ads.ToString());
        Assert.Contains("Appodeal: show BANNER_BOTTOM", ads.ToString());
        // Run returns the status of its last command, which begins with the open scene, so PlayF
        // has moved to scene 1.
        Assert.StartsWith("scene=1", Run("button Menu PlayF"));
        Assert.Contains("Appodeal: show INTERSTITIAL", ads.ToString());
    }

    [Fact]
    public void StartGameResetsThePlayerAndHidesTheOverlay()
    {
        Open(1);
        Run("wait 0.1");
        Player.ReceiveDamage(100);
        // StartGame undoes the 100 damage: health is back to 500, hp=1 is reported, and GUI is the
        // only panel shown.
        string status = Run("button StartMenu StartGame");
        Assert.Equal(500, Player.Health);
        Assert.Contains("hp=1 ", status);
        Assert.Contains("panels=GUI ", status);
        Assert.False(StartMenu.Instance.GUI.activeSelf);
    }

    [Fact]
    public void RobotWalksTurnsAndJumps()
    {
        City();
        Run("axis Vertical 1");
        float z = Player.transform.position.z;
        Run("wait 1");
        // One second at full Vertical axis moves the robot about 100 units along z.
        Near(100, Player.transform.position.z - z, 0.5f);
        Run("axis Vertical 0", "axis Horizontal 1", "wait 0.5", "axis Horizontal 0");
        // Half a second of Horizontal 1 leaves the robot facing +x, forward x above 0.99; with
        // both axes at 0 the soundtrack plays and the walking sound does not.
        Assert.True(Player.transform.forward.x > 0.99f);
        AudioSource[] sources = Player.gameObject.GetComponents<AudioSource>();
        Assert.Contains(sources, s => s.clip == Player.GameSoundtrek && s.isPlaying);
        Assert.DoesNotContain(sources, s => s.clip == Player.RobotWalk && s.isPlaying);
        Run("press Space");
        // Space lifts the robot to at least 120 within a second, and once isJump clears it is back
        // at y 0.1 or lower.
        Assert.True(Until(() => Player.transform.position.y >= 120, 1));
        Assert.True(Until(() => !Player.isJump, 1));
        Assert.True(Player.transform.position.y <= 0.1f);
        Run("button Player JumpF");
        // JumpF starts the Jump animation and lifts the robot with no frame stepped.
        Assert.True(Player.GetComponent<Animation>()["Jump"].time > 0 && Player.transform.position.y > 0);
    }

    [Fact]
    public void ConvertsToACarThatDrivesAndBack()
    {
        City();
        // A second after ConvertF the status reports car mode, and each robot object is off while
        // its car counterpart is on.
        Assert.Contains("mode=car", Run("button Player ConvertF", "wait 1"));
        Assert.True(Player.CarO.activeSelf && !Player.RobotO.activeSelf && Player.CarP.activeSelf && !Player.RobotP.activeSelf);
        Run("button Player MoveF true");
        float z = Player.transform.position.z;
        Run("wait 1", "button Player MoveF false");
        // One second of MoveF drives about 600 units forward; one second of S then drives about
        // 305 back.
        Near(600, Player.transform.position.z - z, 0.5f);
        z = Player.transform.position.z;
        Run("press S", "wait 1", "release S");
        Near(-305, Player.transform.position.z - z, 0.5f);
        // Converting back swaps the objects at once, but the status shows robot mode only after a
        // further 1.1 seconds.
        Run("button Player ConvertF");
        Assert.True(Player.RobotO.activeSelf && !Player.CarO.activeSelf);
        Assert.Contains("mode=robot", Run("wait 1.1"));
    }

    [Fact]
    public void FiresEachWeapon()
    {
        City();
        Run("button Player FireF");
        // Exactly one shot with WhoS 0 follows FireF: a Fire(Clone) starting at PushO, gone 3.1
        // seconds later.
        Fire shot = Shots().Single(s => s.WhoS == 0);
        Assert.Equal("Fire(Clone)", shot.gameObject.name);
        Near(0, Vector3.Distance(shot.transform.position, Player.PushO.transform.position));
        Run("wait 3.1");
        Assert.DoesNotContain(shot, Shots());
        // Weapon 1, fired after converting, spawns a Lazer(Clone) at Push1 instead.
        Run("button Player WeaponF 1", "button Player ConvertF", "wait 1", "button Player FireF");
        shot = Shots().Single(s => s.WhoS == 0);
        Assert.Equal("Lazer(Clone)", shot.gameObject.name);
        Near(0, Vector3.Distance(shot.transform.position, Player.Push1.transform.position));
        Run("button Player WeaponF 2", "button Player FireF");
        // Weapon 2 enables the box collider on FiteC, which is still on after 0.9 seconds and off
        // by 1.1.
        var hitbox = Player.FiteC.GetComponent<BoxCollider>();
        Assert.True(hitbox.enabled);
        Run("wait 0.9");
        Assert.True(hitbox.enabled);
        Run("wait 0.2");
        Assert.False(hitbox.enabled);
    }

    [Fact]
    public void ShotsTakeTheirDamage()
    {
        City();
        HilPoint enemy = Respawn.Enemies[0];
        var damage = new List<float>();
        foreach (string weapon in new[] { "0", "1", "2" })
        {
            float before = enemy.Health;
            // Weapons 0 and 1 fire at the enemy from 150 and weapon 2 from 70; the health lost
            // must be 100, 50 and 25.
            Place(enemy, weapon == "2" ? 70 : 150);
            Run("button Player WeaponF " + weapon, "button Player FireF", "wait 0.3");
            damage.Add(before - enemy.Health);
        }
        Assert.Equal(new float[] { 100, 50, 25 }, damage);
        // The enemy then hits back: within six seconds the player falls from 500 to 485, and the
        // slider shows 485 / 500 = 0.97.
        Assert.True(Until(() => Player.Health < 500, 6));
        Assert.Equal(485, Player.Health);
        Near(0.97f, Player.HPSlider.value);
    }

    [Fact]
    public void EnemyRoamsFarAwayAndFightsNearOrAlerted()
    {
        City();
        Player.transform.position = new Vector3(0, 0, -1000);
        Enemy far = Respawn.Enemies[0].GetComponent<Enemy>(), near = Respawn.Enemies[1].GetComponent<Enemy>();
        // With AtackB false, the enemy 2000 units behind the player moves between 1 and 51 units
        // in one second and shows PickapO, not EnemyO.
        far.AtackB = near.AtackB = false;
        far.transform.position = new Vector3(0, 0, -3000);
        Vector3 start = far.transform.position;
        Run("wait 1");
        Assert.InRange(Vector3.Distance(start, far.transform.position), 1, 51);
        Assert.True(far.PickapO.activeSelf && !far.EnemyO.activeSelf);
        // An enemy 400 from the player switches to EnemyO, and so does the far one once its AtackB
        // is set, though still 2000 away.
        near.transform.position = new Vector3(0, 0, -1400);
        far.AtackB = true;
        Run("wait 0.1");
        Assert.True(near.EnemyO.activeSelf && !near.PickapO.activeSelf);
        Assert.True(far.EnemyO.activeSelf && !far.PickapO.activeSelf);
        // near is put back in case it moved; within five seconds a shot with WhoS 1 appears within
        // 80 of it.
        near.transform.position = new Vector3(0, 0, -1400);
        Assert.True(Until(() => Shots().Any(s => s.WhoS == 1 && Vector3.Distance(s.transform.position, near.transform.position) < 80), 5));
    }

    [Fact]
    public void KilledEnemyExplodesPaysAndIsReplaced()
    {
        City();
        HilPoint enemy = Respawn.Enemies[0];
        Kill(enemy);
        Assert.True(enemy.GetComponent<Animation>().isPlaying);
        Assert.NotNull(One<WFX_AutoDestructShuriken>());
        string status = Run("wait 0.01");
        // A kill pays 50 money and 50 score; the enemy leaves the list within two seconds and its
        // replacement stands on one of the first seven positions.
        Assert.Contains("money=50 score=50", status);
        Assert.True(Until(() => !Respawn.Enemies.Contains(enemy), 2));
        Assert.Equal(20, Respawn.NeedEnemy);
        Vector3 spawn = Respawn.Enemies.Last().transform.position;
        Assert.Contains(Respawn.Positions.Take(7), p => p.position == spawn);
    }

    [Fact]
    public void PopulationsAreFilled()
    {
        Open(1);
        // The city starts with 10 enemies, 3 cars and 2 medics; after one kill, with the rest
        // moved off, the enemies are refilled to 20.
        Assert.Contains("enemies=10 cars=3 medics=2", Run("wait 0.1"));
        Run("button StartMenu StartGame");
        Respawn.Enemies.Skip(1).ToList().ForEach(e => e.transform.position = new Vector3(6000, 0, 0));
        Kill(Respawn.Enemies[0]);
        Assert.True(Until(() => Respawn.Enemies.Count == 20, 2));
    }

    [Fact]
    public void TurretWakesFiresAndDies()
    {
        City();
        Turel turret = One<Turel>();
        Run("wait 1.1");
        // After 1.1 seconds the turret has woken, no shot is within 1500 of it, its gun is turned
        // 180 degrees about y, and every enemy has AtackB set.
        Assert.True(turret.AnimB);
        Assert.DoesNotContain(Shots(), s => Vector3.Distance(s.transform.position, turret.transform.position) < 1500);
        Assert.Equal(Quaternion.Euler(0, 180, 0).y, turret.TurelGUn.transform.localRotation.y, 3);
        Assert.All(Respawn.Enemies, e => Assert.True(e.GetComponent<Enemy>().AtackB));
        Player.transform.position = new Vector3(0, 0, 600);
        var seen = new HashSet<Fire>();
        var times = new List<float>();
        // 360 frames at 1/60 s are six seconds; with the player at z 600, each shot is timed once,
        // when first seen within 20 of ShootDirection: exactly two, 2.5 seconds apart.
        for (int i = 0; i < 360; i++)
        {
            Engine.Step(1 / 60f);
            foreach (Fire s in Shots().Where(s => s.WhoS == 1 && Vector3.Distance(s.transform.position, turret.ShootDirection.position) < 20 && seen.Add(s)))
                times.Add(Time.time);
        }
        Assert.Equal(2, times.Count);
        Near(2.5f, times[1] - times[0], 0.05f);
        // At 50 health one FireF from z 1500 destroys the turret within a second, paying 50 and
        // leaving an explosion.
        turret.GetComponent<HilPoint>().Health = 50;
        Player.transform.position = new Vector3(0, 0, 1500);
        Run("button Player FireF");
        Assert.True(Until(() => One<Turel>() == null, 1));
        Assert.Contains("money=50", Run("wait 0.01"));
        Assert.NotNull(One<WFX_AutoDestructShuriken>());
    }

    [Fact]
    public void CarsDriveStraightLegsBetweenWaypoints()
    {
        Open(1, 8); // a seed where a car's first leg starts on its target
        Engine.Step(1 / 60f);
        // One 1/60 s step with this seed must leave no car at a NaN position.
        Assert.DoesNotContain(Respawn.Cars, c => float.IsNaN(c.transform.position.x));
        Run("wait 0.1");
        CarMove car = Respawn.Cars[0];
        // Off the whole units, the end of some legs is rounded.
        foreach (GameObject point in car.waypoints) point.transform.position += new Vector3(0.3f, 0, 0);
        (int from, int to) = (car.oldWaypoint, car.currentWaypoint);
        int legs = 0;
        // Over 1200 frames, 20 seconds, each new leg must start at the previous target, with the
        // car within 0.01 of it and oldpoint unlike the new target.
        for (int i = 0; i < 1200; i++)
        {
            Engine.Step(1 / 60f);
            Vector3 a = car.waypoints[car.oldWaypoint].transform.position, b = car.waypoints[car.currentWaypoint].transform.position, p = car.transform.position;
            if ((from, to) != (car.oldWaypoint, car.currentWaypoint))
            {
                Assert.Equal(to, car.oldWaypoint);
                Near(0, Vector3.Distance(p, a));
                Assert.NotEqual(car.oldpoint, car.currentWaypoint);
                (from, to) = (car.oldWaypoint, car.currentWaypoint);
                legs++;
            }
            // |ap| + |pb| equals |ab| only for p on the segment, so within 0.5 the car keeps to
            // the straight line between waypoints.
            Near(Vector3.Distance(a, b), Vector3.Distance(a, p) + Vector3.Distance(p, b), 0.5f);
        }
        Assert.True(legs >= 3);
    }

    [Fact]
    public void MedicHealsAndIsReplaced()
    {
        City();
        // After 200 damage, standing on a medic restores 500 within 0.1 seconds; that medic leaves
        // medicL and the count stays at 2.
        Player.ReceiveDamage(200);
        Medic medic = Respawn.medicL[0];
        Player.transform.position = medic.transform.position;
        string status = Run("wait 0.1");
        Assert.Equal(500, Player.Health);
        Assert.Contains("hp=1 ", status);
        Assert.Contains("medics=2", status);
        Assert.DoesNotContain(medic, Respawn.medicL);
    }

    [Fact]
    public void DeathPausesAndTheVideoOrNextRevives()
    {
        Open(0);
        Run("wait 0.1", "button Menu PlayF", "button StartMenu StartGame");
        // 500 damage kills the player: only DeadGUI is shown and the time scale is 0.
        Player.ReceiveDamage(500);
        Assert.Contains("panels=DeadGUI ", Run("wait 0.1"));
        Assert.Equal(0, Time.timeScale);
        // DeadF false shows a rewarded video and revives at full health with time running; NextF
        // revives too; DeadF true opens the menu with the time scale back at 1.
        string status = Run("button Player DeadF false");
        Assert.Contains("Appodeal: show REWARDED_VIDEO", ads.ToString());
        Assert.Contains("hp=1 ", status);
        Assert.Contains("panels=GUI ", status);
        Assert.Equal(1, Time.timeScale);
        Player.ReceiveDamage(500);
        Assert.Contains("hp=1 ", Run("button Player NextF"));
        Assert.Equal(1, Time.timeScale);
        Player.ReceiveDamage(500);
        Assert.StartsWith("scene=0", Run("button Player DeadF true"));
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void DeathWithoutAVideoShowsAnInterstitialAndGoesToTheMenu()
    {
        Open(1);
        Run("button StartMenu StartGame");
        // The enemies stay where they spawned; with 10 health the test waits up to ten seconds for
        // the menu and an interstitial.
        Player.Health = 10;
        Assert.True(Until(() => Engine.scene == 0, 10));
        Assert.Contains("Appodeal: show INTERSTITIAL", ads.ToString());
    }

    [Fact]
    public void MoneyIsShownAndKeptForTheNextStart()
    {
        City();
        MoneyPanel.Instance.AddMoney(70);
        Assert.Contains("money=70 ", Run("wait 0.01"));
        // Game.Open skips Play.Open's PlayerPrefs.DeleteAll, so the saved 70 shows in the reopened
        // city.
        Game.Open(1);
        Assert.Contains("money=70 ", Run("wait 0.01"));
    }

    [Fact]
    public void ScoreOpensZonesWithOneBannerEach()
    {
        City();
        var banners = new List<string>();
        for (int i = 0; i < 4; i++)
        {
            OchivPanel.Instance.AddOchiv(50);
            // Each round reads banner from one 0.01 second wait and zonesOpen from a second.
            banners.Add(Run("wait 0.01").Split(' ').First(w => w.StartsWith("banner")) + " " + Run("wait 0.01").Split(' ').First(w => w.StartsWith("zonesOpen")));
            if (i == 0) Assert.True(OchivPanel.Instance.ZM.NewzonG.GetComponent<Animation>().isPlaying);
        }
        // At 50, 100, 150 and 200 score one more zone is open each time, and the third round keeps
        // the second's banner.
        Assert.Equal(new[] { "banner=\"Downtown\" zonesOpen=1", "banner=\"Harbor\\nChinaTown\" zonesOpen=2", "banner=\"Harbor\\nChinaTown\" zonesOpen=3", "banner=\"Village\" zonesOpen=4" }, banners);
        // With the banner text cleared, a fifth 50 leaves the banner empty.
        OchivPanel.Instance.ZM.NewzonTextG.text = "";
        OchivPanel.Instance.AddOchiv(50);
        Assert.Contains("banner=\"\"", Run("wait 0.01"));
    }

    [Fact]
    public void ShopSellsTheLaserAndTheRocket()
    {
        City();
        MoneyPanel.Instance.AddMoney(3000);
        // 3000 - 2500 = 500: the laser is bought, the money is saved to PlayerPrefs and weapon 1
        // is selected.
        Assert.Contains("money=500 ", Run("button Shop LazerF"));
        Assert.Equal(500, PlayerPrefs.GetInt("Money"));
        Assert.Equal(1, Player.Weapon);
        // With 500 the rocket is refused and the whole status is unchanged.
        Assert.Contains("money=500 score=0 banner=\"\" zonesOpen=0 mode=robot pos=(0,0,0) weapon=1", Run("button Shop racketF"));
        MoneyPanel.Instance.AddMoney(5000);
        // With 5500 the rocket costs 5000 and selects weapon 0; LazerF then selects weapon 1 with
        // money still 500.
        Assert.Contains("money=500 ", Run("button Shop racketF"));
        Assert.Equal(0, Player.Weapon);
        Assert.Contains("money=500 ", Run("button Shop LazerF"));
        Assert.Equal(1, Player.Weapon);
    }

    [Fact]
    public void HealthBarsFollowHealthWithin1500()
    {
        City();
        // No bar is drawn while the enemies are far; an enemy 200 ahead, its Enemy script off so
        // it stays, gets one bar 500 wide.
        Assert.Contains("bars=0 ", Run("wait 0.1"));
        HilPoint enemy = Place(Respawn.Enemies[0], 200);
        enemy.GetComponent<Enemy>().enabled = false;
        Run("wait 0.01");
        Near(500, GUI.drawn.Single().width);
        enemy.ReceiveDamage(100);
        Run("wait 0.01");
        // 100 damage halves the bar, 500 to 250.
        Near(250, GUI.drawn.Single().width);
    }

    [Fact]
    public void ExplosionFlickersFacesTheCameraAndGoes()
    {
        Open(2);
        Run("click 640 360");
        ParticleSystem effect = One<ParticleSystem>();
        Mesh mesh = effect.GetComponent<ParticleSystemRenderer>().mesh;
        Vector3[] original = One<WFX_Demo>().effect.GetComponent<ParticleSystemRenderer>().mesh.vertices;
        var light = effect.GetComponent<Light>();
        int flips = 0;
        // Over 30 frames, half a second, the effect's light switches 7 to 10 times.
        for (int i = 0; i < 30; i++) { bool was = light.enabled; Engine.Step(1 / 60f); flips += was != light.enabled ? 1 : 0; }
        Assert.InRange(flips, 7, 10);
        Vector3[] turned = mesh.vertices;
        // Every vertex of the spawned mesh equals the demo template's vertex turned by the inverse
        // of the effect's rotation.
        for (int i = 0; i < original.Length; i++) Assert.True(turned[i] == Quaternion.Inverse(effect.transform.rotation) * original[i]);
        // By default the effect is destroyed within three seconds while its object stays active;
        // with OnlyDeactivate set, the next is only deactivated.
        Assert.True(Until(() => One<ParticleSystem>() == null, 3));
        Assert.True(effect.gameObject.activeSelf);

        One<WFX_Demo>().effect.GetComponent<WFX_AutoDestructShuriken>().OnlyDeactivate = true;
        Run("click 640 360");
        effect = One<ParticleSystem>();
        Assert.True(Until(() => !effect.gameObject.activeSelf, 3));
    }

    [Fact]
    public void ClickOnTheWallSpawnsAnEffectThere()
    {
        Open(2);
        // A centre click puts the effect at (0,0,-5) facing -z; a click 400 pixels right lands at
        // x 318.
        Assert.Contains("effects=1 last=(0,0,-5)", Run("click 640 360"));
        Assert.True(One<ParticleSystem>().transform.forward == new Vector3(0, 0, -1));
        Assert.Contains("effects=2 last=(318,0,-5)", Run("click 1040 360"));
    }
}
