/*
 * Drives the game through the host's text commands and checks the results one level at a time.
 * Each case opens a level with Play, then uses Engine.Build to add its own objects to that level.
 * It steps the frames with "frames N" and sets input with hold, release, touch, hit and click. It
 * then asserts on the health slider, object counts, positions, sprite names and the saved
 * statistics. Shots and effects are made inside Engine.Prefabs, so they stay out of the scene and
 * reach it only as copies made by Instantiate.
 */
using System.Linq;
using Tiled2Unity;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A level loaded through the host, with the game's objects placed as a level scene holds them
public class LevelTests : Game
{
    // Slot 1 is loaded before each test sets what it needs
    public LevelTests() => Open("Menu");

    /// <summary>
    /// Reads the value of the level canvas health bar, so a bar at 3 that takes 2 damage reads 1.
    /// </summary>
    static float Health => Find<Slider>("LevelCanvas/HealthBar").value;

    // The weapon's next shot, fired with the Up key
    static GameObject Fire()
    {
        // Up is held for exactly one frame, then released, so the frames that follow do not run
        // with the key still down.
        Run("hold UpArrow", "frames 1", "release UpArrow");
        // Engine.Objects keeps creation order, so this is the newest CharacterShot, or null when
        // none exists. A null or destroyed result is false under Object's bool conversion.
        return Engine.Objects.LastOrDefault(g => g.name == "CharacterShot");
    }

    /// <summary>
    /// The enemy shot is a prefab: EnemyWeapon.launch copies it with Instantiate.
    /// </summary>
    static DamageShot ShotPrefab()
    {
        // Assigned inside the lambda because the prefab exists only once Engine.Prefabs has run
        // it.
        DamageShot shot = null;
        Transform effect = Effect();
        // Objects built in Engine.Prefabs are never woken. The effect is outside the shot's own
        // hierarchy, so CopyFields leaves every copy's deathEffect pointing at this same prefab
        // effect.
        Engine.Prefabs(() => (shot = new GameObject("EnemyShot", typeof(Collider2D)) { tag = "EnemyShot" }.AddComponent<DamageShot>()).deathEffect = effect);
        return shot;
    }

    /// <summary>
    /// Makes two doors of one colour for a caller that is already inside Engine.Build.
    /// </summary>
    static Door[] Doors(int color)
    {
        Door[] doors = new Door[2];
        for (int i = 0; i < 2; i++)
        {
            // The doors sit at x 5, one at y 0 and one at y 1, each with the collider and renderer
            // a door uses.
            doors[i] = Place("Door" + i, "Door", 5, i, typeof(Collider2D), typeof(SpriteRenderer)).AddComponent<Door>();
            doors[i].color = color;
            // Index 0 is the closed sprite and index 1 the open one; the cases check the sprite's
            // name.
            doors[i].sprites = new[] { new Sprite { name = "closed" }, new Sprite { name = "open" } };
        }
        return doors;
    }

    [Fact]
    public void CharacterMovesAimsAndFiresAtItsRateWhileTheCameraFollows()
    {
        control.raiseLevel(6);
        Character character = Play(6);
        // Right after the countdown, the timer reads 00:00 and then two digits.
        Assert.Matches(@"^00:00\.\d\d$", Text("LevelCanvas/Timer"));
        // D, LeftArrow and UpArrow are held together for 60 frames.
        Run("hold D", "hold LeftArrow", "hold UpArrow", "frames 60", "release D", "release LeftArrow", "release UpArrow");
        Assert.True(character.transform.position.x > 3);
        // Speed is expected between 2.9 and 3 + 0.3 × 30 × Time.deltaTime.
        Assert.InRange(character.GetComponent<Rigidbody2D>().velocity.magnitude, 2.9f, 3 + 0.3f * 30 * Time.deltaTime);
        // The camera's x must equal the character's x exactly.
        Assert.Equal(character.transform.position.x, Find<Transform>("Camera").position.x);
        Transform weapon = character.transform.GetChild(0);
        // With LeftArrow and UpArrow held, the weapon child ends at 216 degrees, to one decimal.
        Assert.Equal(216, weapon.eulerAngles.z, 1);
        Assert.Equal("weapon1 7", character.GetComponent<SpriteRenderer>().sprite.name);
        // The level canvas Menu button loads the Play scene and leaves statistics member 6 at 2.
        Run("click LevelCanvas/Menu", "frames 1");
        Assert.Equal("Play", Application.loadedLevelName);
        Assert.Equal(2, control.getStatisticsMember(6));
    }

    [Fact]
    public void WeaponFiresByMultishotAndNoneWithoutAWeapon()
    {
        Play(1);
        // Level 1 gives no weapon, so firing leaves no CharacterShot.
        Assert.False(Fire());
        control.raiseLevel(6);
        // Member 5 raised to 2 before the level loads.
        control.raiseCharacterStatsMember(5, 2);
        Play(6);
        Fire();
        // Collected in creation order.
        float[] angles = Engine.Objects.Where(g => g.name == "CharacterShot").Select(g => g.transform.eulerAngles.z).ToArray();
        // One press must then give three shots at 0, 15 and 345 degrees.
        Assert.Equal(new float[] { 0, 15, 345 }, angles);
    }

    [Fact]
    public void TouchTurnsTheWeaponAndTheShootingUIPointer()
    {
        control.raiseLevel(6);
        Transform weapon = Play(6).transform.GetChild(0);
        // One frame of touch at screen point (500, 240) turns the weapon to 270 degrees and fires
        // a single shot.
        Run("touch 500 240", "frames 1", "untouch");
        Assert.Equal(270, weapon.eulerAngles.z, 1);
        Assert.Equal(1, Count("CharacterShot"));
        control.setShootingUI(true);
        Play(6);
        // With the shooting UI on, a touch at (692, 171) points the canvas Pointer at 0 degrees
        // and shows it.
        Run("touch 692 171", "frames 1");
        Assert.Equal(0, Find<Transform>("LevelCanvas/Pointer").eulerAngles.z, 1);
        Assert.True(Find<Image>("LevelCanvas/Pointer").enabled);
    }

    [Fact]
    public void DamageHealAndShieldMoveTheHealthBarAndTheMiniShieldTurns()
    {
        // Raised before Play so the level starts with it.
        control.raiseCharacterStatsMember(4, 1);
        Character character = Play(1);
        // Health goes from 3 to 1.
        character.takeDamage(2);
        Assert.Equal(1, Health);
        // Build wakes all three power-ups only after all of them exist; their Starts run in the
        // next frame.
        Engine.Build(() =>
        {
            Place("Heal", "PowerUp", 2, -1, typeof(Collider2D)).AddComponent<Heal>().heal = 0.5f;
            Place("Big", "PowerUp", 3, -1, typeof(Collider2D)).AddComponent<Heal>().heal = 1;
            PowerUp shield = Place("Shield", "PowerUp", 4, -1, typeof(Collider2D)).AddComponent<PowerUp>();
            shield.duration = 1;
        });
        // The 0.5 heal takes health from 1 to 2.5.
        Run("hit Heal", "frames 1");
        Assert.Equal(2.5f, Health);
        // The heal of 1 stops at 3, and the shield shows the canvas ShieldEffect.
        Run("hit Big", "hit Shield", "frames 1");
        Assert.Equal(3, Health);
        Assert.True(Find<Image>("LevelCanvas/ShieldEffect").enabled);
        // While shielded, 2 damage leaves health at 3.
        character.takeDamage(2);
        Assert.Equal(3, Health);
        // After 50 frames the shield is gone, so 1 damage takes health to 2.
        Run("frames 50");
        Assert.False(Find<Image>("LevelCanvas/ShieldEffect").enabled);
        character.takeDamage(1);
        Assert.Equal(2, Health);
        Transform miniShield = Find<Transform>("MiniShield");
        Assert.Equal(character.transform, miniShield.parent);
        // Step adds deltaTime to Time.time after Update. The last Update therefore saw one
        // deltaTime less, and the MiniShield's angle is that time × 150, mod 360.
        Assert.Equal((Time.time - Time.deltaTime) * 150 % 360, miniShield.eulerAngles.z, 1);
    }

    [Fact]
    public void PowerUpStatesAreUndoneWhenTheyRunOut()
    {
        control.raiseLevel(16);
        Character character = Play(16);
        // State 1 for 1 second doubles the shot's stat 0 from 2 to 4.
        character.setState(1, 1);
        Assert.Equal(4, Fire().GetComponent<CharacterShot>().getStats(0));
        Assert.Equal(1, control.getCharacterStats(2));
        // State 2 raises maxSpeed from 3 to 6; both states have run out 50 frames later.
        character.setState(2, 1);
        Assert.Equal(6, character.maxSpeed);
        Run("frames 50");
        Assert.Equal(2, Fire().GetComponent<CharacterShot>().getStats(0));
        Assert.Equal(3, character.maxSpeed);
        character.setState(3, 1);
        // States 3 and 4 together: 10 frames with D held leave x unchanged and show FreezeEffect.
        character.setState(4, 2);
        float x = character.transform.position.x;
        Run("hold D", "frames 10");
        Assert.Equal(x, character.transform.position.x);
        Assert.True(Find<Image>("LevelCanvas/FreezeEffect").enabled);
        // While D stays held, the x velocity is expected negative after 45 more frames and
        // positive after 100 more.
        Run("frames 45");
        Assert.True(character.GetComponent<Rigidbody2D>().velocity.x < 0);
        Run("frames 100");
        Assert.True(character.GetComponent<Rigidbody2D>().velocity.x > 0);
        // After 40 frames holding I, ConfuseEffect is hidden.
        Run("release D", "hold I", "frames 40");
        Assert.False(Find<Image>("LevelCanvas/ConfuseEffect").enabled);
        // takeDamage(5) leaves health at 3.
        character.takeDamage(5);
        Assert.Equal(3, Health);
        float velocity = character.GetComponent<Rigidbody2D>().velocity.x;
        // With state 2, one frame of D must add 0.3 × 120 × Time.deltaTime to the x velocity, to
        // three decimals.
        character.setState(2, 1);
        Run("hold D", "frames 1");
        Assert.Equal(velocity + 0.3f * 120 * Time.deltaTime, character.GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void EnemyHitByAShotStealsLifeForTheCharacterAndDiesWithItsEffect()
    {
        control.raiseLevel(6);
        // Member 6 raised to 50 before the level loads.
        control.raiseCharacterStatsMember(6, 50);
        Character character = Play(6);
        // Health goes from 3 to 1.
        character.takeDamage(2);
        Transform effect = Effect();
        Enemy enemy = null;
        // The enemy holds the prefab effect as its deathEffect.
        Engine.Build(() => (enemy = Place("Enemy", "Enemy", 3, -1, typeof(Collider2D)).AddComponent<Enemy>()).deathEffect = effect);
        // Set after Build's Awakes but before the Starts, which run on the next frame.
        enemy.maxHealth = 2;
        // One frame runs the Starts before any shot reaches the enemy.
        Run("frames 1");
        // Health rises from 1 to 1.5 and the enemy drops from 2 to 1.
        enemy.SendMessage("OnTriggerEnter2D", Fire().GetComponent<Collider2D>());
        Assert.Equal(1.5f, Health);
        Assert.Equal(1, enemy.getCurrentHealth());
        Run("frames 50");
        // A second shot, then contact with the enemy, must destroy it. A destroyed Object converts
        // to false.
        enemy.SendMessage("OnTriggerEnter2D", Fire().GetComponent<Collider2D>());
        Run("hit Enemy", "frames 1");
        Assert.False(enemy);
        // Exactly one copy of the effect exists, and it is gone 60 frames later.
        Assert.Equal(1, Count("Effect"));
        Run("frames 60");
        Assert.Equal(0, Count("Effect"));
        // After Restart, statistics member 1 reads 1 and member 3 reads 3.
        Run("click LevelCanvas/Restart", "frames 1");
        Assert.Equal(1, control.getStatisticsMember(1));
        Assert.Equal(3, control.getStatisticsMember(3));
    }

    [Fact]
    public void EnemyWeaponsFireDamageShotsAtTheirRateAndCShootOnlyInAction5()
    {
        Character character = Play(1);
        DamageShot shot = ShotPrefab();
        Engine.Build(() =>
        {
            GameObject enemy = Place("Shooter", "Enemy", 5, -1);
            // Read in EnemyWeapon's order: fire rate 2, damage 1, range 4, shot speed 2. launch
            // would then give each shot a life of 4 / 2 = 2 seconds.
            enemy.AddComponent<A_Shoot>().weaponStats = new float[] { 2, 1, 4, 2 };
            GameObject gun = Place("Gun", "Untagged", 5, -1);
            // The parent setter keeps the world position, so the gun stays at (5, -1).
            gun.transform.parent = enemy.transform;
            // Set after parenting, so the gun points at 180 degrees under an unrotated parent.
            gun.transform.rotation = Quaternion.Euler(0, 0, 180);
            gun.AddComponent<EnemyWeapon>().shot = shot;
        });
        Run("frames 60");
        // 60 frames yield two shots.
        Assert.Equal(2, Count("EnemyShot"));
        GameObject first = Engine.Objects.First(g => g.name == "EnemyShot");
        // The expected x is 5 − 2 × 1.2 + 0.52 × 2 = 3.64, checked to one decimal.
        Assert.Equal(5 - 2 * 1.2f + 0.52f * 2, first.transform.position.x, 1);
        // One enemy shot takes health from 3 to 2.
        Run("hit EnemyShot", "frames 1");
        Assert.Equal(2, Health);
        Run("frames 50");
        Assert.Equal(3, Count("EnemyShot"));

        // Loading again destroys every root object that was not kept, including the shooter and
        // its shots.
        Play(1);
        Engine.Build(() =>
        {
            GameObject enemy = Place("Cycler", "Enemy", 5, 5);
            ComportmentControl comportment = enemy.AddComponent<ComportmentControl>();
            // The cycler spends 1 second on action 0, then 1 second on action 5.
            comportment.actions = new[] { 0, 5 };
            comportment.actionsTime = new[] { 1f, 1f };
            enemy.AddComponent<C_Shoot>().weaponStats = new float[] { 2.5f, 1, 4, 2 };
            GameObject gun = Place("Gun", "Untagged", 5, 5);
            gun.transform.parent = enemy.transform;
            gun.AddComponent<EnemyWeapon>().shot = shot;
        });
        Run("frames 45");
        // None fired in the first 45 frames, then two within the next 100.
        Assert.Equal(0, Count("EnemyShot"));
        Run("frames 100");
        Assert.Equal(2, Count("EnemyShot"));
    }

    [Fact]
    public void ComportmentsTranslateTeleportAndFollowInTurn()
    {
        Play(1);
        Sprite[] sprites = { new Sprite { name = "top" }, new Sprite { name = "right" }, new Sprite { name = "bottom" }, new Sprite { name = "left" } };
        C_Translate walker = null;
        C_Teleport ghost = null;
        A_FollowPlayer follower = null;
        Engine.Build(() =>
        {
            GameObject enemy = Place("Walker", "Enemy", 5, 5, typeof(SpriteRenderer));
            ComportmentControl comportment = enemy.AddComponent<ComportmentControl>();
            // The walker has actions 1 and 2, each 0.5 seconds long.
            comportment.actions = new[] { 1, 2 };
            comportment.actionsTime = new[] { 0.5f, 0.5f };
            walker = enemy.AddComponent<C_Translate>();
            walker.movementSpeed = 1;
            // Ordered top, right, bottom, left; the walker is expected to show "right".
            walker.directionalSprites = sprites;

            GameObject phantom = Place("Ghost", "Enemy", 0, 0, typeof(SpriteRenderer), typeof(Collider2D), typeof(ComportmentControl));
            // The ghost runs actions 6, 8 and 7, each 0.2 seconds long.
            phantom.GetComponent<ComportmentControl>().actions = new[] { 6, 8, 7 };
            phantom.GetComponent<ComportmentControl>().actionsTime = new[] { 0.2f, 0.2f, 0.2f };
            foreach (string child in new[] { "Point0", "Point1", "Body" })
                Place(child, "Untagged", child == "Point1" ? 4 : 2, 0, typeof(SpriteRenderer)).transform.parent = phantom.transform;
            ghost = phantom.AddComponent<C_Teleport>();

            follower = Place("Follower", "Enemy", 1, 3).AddComponent<A_FollowPlayer>();
            follower.movementSpeed = 1;
        });
        Run("frames 6");
        // After 6 frames the ghost's collider and every child renderer are off, and the follower
        // faces 180 degrees.
        Assert.False(ghost.GetComponent<Collider2D>().enabled);
        Assert.All(ghost.GetComponentsInChildren<SpriteRenderer>(), r => Assert.False(r.enabled));
        Assert.Equal(180, follower.transform.eulerAngles.z, 1);
        Run("frames 20");
        // Twenty frames later the ghost is visible again at Point0, (2, 0), and the follower is
        // below y 2.6.
        Near(2, 0, ghost.transform.position);
        Assert.True(ghost.GetComponent<Collider2D>().enabled);
        Assert.True(follower.transform.position.y < 2.6f);
        Run("frames 14");
        // The walker is at y 5.5 with x past 5.1, showing the "right" sprite.
        Assert.Equal(5.5f, walker.transform.position.y, 1);
        Assert.True(walker.transform.position.x > 5.1f);
        Assert.Equal("right", walker.GetComponent<SpriteRenderer>().sprite.name);
        Run("frames 11");
        // Eleven frames later the ghost is at Point1, (4, 0).
        Near(4, 0, ghost.transform.position);
    }

    [Fact]
    public void BossPhasesFollowItsHealthAndItsDeathOpensTheDoor()
    {
        control.raiseLevel(6);
        Play(10);
        DamageShot shot = ShotPrefab();
        Transform effect = Effect();
        Boss boss = null;
        Door door = null;
        Engine.Build(() =>
        {
            Slider bar = Place("BossHealthBar", "Untagged", 0, 0).AddComponent<Slider>();
            // Placed under LevelCanvas so the path LevelCanvas/BossHealthBar finds it.
            bar.transform.parent = GameObject.Find("LevelCanvas").transform;
            door = Doors(3)[0];
            GameObject enemy = Place("Boss", "Enemy", 8, -1, typeof(SpriteRenderer), typeof(Collider2D));
            ComportmentControl comportment = enemy.AddComponent<ComportmentControl>();
            comportment.actions = new[] { 0 };
            comportment.actionsTime = new[] { 1f };
            enemy.AddComponent<C_Translate>();
            // Following starts disabled; a later phase is expected to turn it on.
            enemy.AddComponent<A_FollowPlayer>().enabled = false;
            enemy.AddComponent<A_Shoot>().weaponStats = new float[] { 1, 1, 4, 2 };
            enemy.AddComponent<P_Boss1>();
            boss = enemy.AddComponent<Boss>();
            boss.maxHealth = 8;
            boss.deathEffect = effect;
            boss.door = door;
            boss.fill = Place("Fill", "Untagged", 0, 0).AddComponent<Image>();
            Place("Gun", "Untagged", 8, -1).AddComponent<EnemyWeapon>().shot = shot;
            // Found by name in the same build, then parented so the weapon moves with the boss.
            GameObject.Find("Gun").transform.parent = enemy.transform;
        });
        Run("frames 1");
        // One shot and three contacts take the bar from 8 to 4. That doubles A_Shoot's fire rate
        // from 1 to 2 while following stays off.
        boss.SendMessage("OnTriggerEnter2D", Fire().GetComponent<Collider2D>());
        Run("hit Boss", "hit Boss", "hit Boss");
        Assert.Equal(4, Find<Slider>("LevelCanvas/BossHealthBar").value);
        Assert.Equal(2, boss.GetComponent<A_Shoot>().weaponStats[0]);
        Assert.False(boss.GetComponent<A_FollowPlayer>().enabled);
        // Two more hits stop the comportment cycle and enable following.
        Run("hit Boss", "hit Boss");
        Assert.False(boss.GetComponent<ComportmentControl>().enabled);
        Assert.True(boss.GetComponent<A_FollowPlayer>().enabled);
        // Three more hits kill the boss, open the colour-3 door, disable its collider and remove
        // the bar.
        Run("hit Boss", "hit Boss", "hit Boss", "frames 1");
        Assert.False(boss);
        Assert.True(door.opened);
        Assert.False(door.GetComponent<Collider2D>().enabled);
        Assert.Null(GameObject.Find("LevelCanvas/BossHealthBar"));
    }

    [Fact]
    public void SecondBossCallsGhostsThenMinesWithLongerFasterShots()
    {
        Play(20);
        DamageShot shot = ShotPrefab();
        Transform ghost = Effect();
        Boss boss = null;
        Engine.Build(() =>
        {
            Place("BossHealthBar", "Untagged", 0, 0, typeof(Slider)).transform.parent = GameObject.Find("LevelCanvas").transform;
            GameObject enemy = Place("Boss", "Enemy", 8, -1);
            enemy.AddComponent<A_Shoot>().weaponStats = new float[] { 1, 1, 4, 2 };
            P_Boss2 phases = enemy.AddComponent<P_Boss2>();
            boss = enemy.AddComponent<Boss>();
            boss.maxHealth = 4;
            boss.fill = enemy.AddComponent<Image>();
            FreeSpawner spawner = Place("Spawner", "Untagged", 9, 9).AddComponent<FreeSpawner>();
            spawner.whatToSpawn = ghost;
            // Inactive objects are skipped by Engine.Wake and never count as live, so the spawner
            // does nothing until a phase turns it on.
            spawner.gameObject.SetActive(false);
            ShootingHazard mines = Place("Mines", "Hazard", 9, 1).AddComponent<ShootingHazard>();
            mines.fireRate = 1;
            mines.shot = ghost;
            mines.gunSpot = mines.transform;
            mines.gameObject.SetActive(false);
            phases.spawners = new[] { spawner };
            phases.hazards = new[] { mines };
            Place("Gun", "Untagged", 8, -1).AddComponent<EnemyWeapon>().shot = shot;
            GameObject.Find("Gun").transform.parent = enemy.transform;
        });
        Run("frames 1");
        // 2 damage of 4 activates the spawner but not the mines. The weapon stats become 2.8, 1,
        // 7.5 and 3.5.
        boss.takeDamage(2);
        Assert.True(GameObject.Find("Spawner").activeSelf);
        Assert.Null(GameObject.Find("Mines"));
        Assert.Equal(new[] { 2.8f, 1, 7.5f, 3.5f }, boss.GetComponent<A_Shoot>().weaponStats);
        // One more damage brings the mines in.
        boss.takeDamage(1);
        Assert.NotNull(GameObject.Find("Mines"));
        Run("frames 60");
        Assert.True(Count("Effect") > 0);
        // launch sets time = range / speed, so 8 / 3.5 ≈ 2.286 means range 8 and speed 3.5.
        Assert.Equal(8 / 3.5f, Engine.Objects.Last(g => g.name == "EnemyShot").GetComponent<DamageShot>().time, 3);
    }

    [Fact]
    public void LeversAndSwitchesWorkTheDoorsOfTheirColour()
    {
        Play(1);
        Door[] doors = null;
        Lever lever = null;
        Engine.Build(() =>
        {
            doors = Doors(1);
            // A door of colour 2 must stay closed.
            Place("OtherDoor", "Door", 9, 9, typeof(Collider2D), typeof(SpriteRenderer)).AddComponent<Door>().color = 2;
            (lever = Place("Lever", "Lever", 3, -1, typeof(Collider2D)).AddComponent<Lever>()).leverColor = 1;
            Switch button = Place("Switch", "Switch", 4, -1, typeof(Collider2D), typeof(SpriteRenderer)).AddComponent<Switch>();
            button.switchColor = 1;
            button.cooldown = 0.5f;
            button.sprites = new[] { new Sprite { name = "up" }, new Sprite { name = "down" } };
        });
        // Two lever hits in one frame still leave both doors open and the lever flipped to x scale
        // -1.
        Run("frames 1", "hit Lever", "hit Lever");
        Assert.All(doors, d => Assert.True(d.opened));
        Assert.Equal("open", doors[0].GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(-1, lever.transform.localScale.x);
        Assert.False(Find<Door>("OtherDoor").opened);
        // After 26 frames, one more hit closes them.
        Run("frames 26", "hit Lever");
        Assert.All(doors, d => Assert.False(d.opened));
        // Two switch presses 20 frames apart leave the doors open with the "down" sprite. Six
        // frames later they close and the sprite shows "up".
        Run("hit Switch", "frames 20", "hit Switch", "frames 20");
        Assert.All(doors, d => Assert.True(d.opened));
        Assert.Equal("down", Find<SpriteRenderer>("Switch").sprite.name);
        Run("frames 6");
        Assert.All(doors, d => Assert.False(d.opened));
        Assert.Equal("up", Find<SpriteRenderer>("Switch").sprite.name);
    }

    [Fact]
    public void PortalsCarryOnceUntilLeftAndNotShots()
    {
        control.raiseLevel(6);
        Character character = Play(6);
        Portal a = null, b = null;
        Engine.Build(() =>
        {
            a = Place("PortalA", "Portal", 2, -1, typeof(Collider2D)).AddComponent<Portal>();
            b = Place("PortalB", "Portal", 9, -4, typeof(Collider2D)).AddComponent<Portal>();
            // Each portal names the other as its brother.
            a.brother = b.gameObject;
            b.brother = a.gameObject;
        });
        GameObject shot = Fire();
        Vector3 shotAt = shot.transform.position;
        // A shot entering PortalA must not be moved.
        a.SendMessage("OnTriggerEnter2D", shot.GetComponent<Collider2D>());
        Assert.Equal(shotAt, shot.transform.position);
        // The first entry carries the character to PortalB at (9, -4), and entering PortalB at
        // once does nothing.
        Run("hit PortalA");
        Near(9, -4, character.transform.position);
        Run("hit PortalB");
        Near(9, -4, character.transform.position);
        // Only after leaving PortalB does a new entry return it to (2, -1).
        b.SendMessage("OnTriggerExit2D", character.GetComponent<Collider2D>());
        Run("hit PortalB");
        Near(2, -1, character.transform.position);
    }

    [Fact]
    public void SpikesHazardsAndShootingHazardsHurtTheCharacter()
    {
        Character character = Play(1);
        DamageShot shot = ShotPrefab();
        Spikes spikes = null;
        Engine.Build(() =>
        {
            spikes = Place("Spikes", "Spikes", 1, -1, typeof(SpriteRenderer)).AddComponent<Spikes>();
            // The spikes stay on for 0.6 seconds and off for 0.2 seconds.
            spikes.timeOn = 0.6f;
            spikes.timeOff = 0.2f;
            spikes.continuousCollisionDamage = 5;
            spikes.spikes = new[] { new Sprite { name = "down" }, new Sprite { name = "up" } };
            Hazard mine = Place("Mine", "Hazard", 3, -1, typeof(Collider2D)).AddComponent<Hazard>();
            mine.collisionDamage = 1;
            mine.continuousCollisionDamage = 10;
            ShootingHazard turret = Place("Turret", "Hazard", 1, 3).AddComponent<ShootingHazard>();
            turret.fireRate = 1;
            turret.shot = shot.transform;
            turret.gunSpot = turret.transform;
        });
        Run("frames 1");
        // After one frame the spikes placed at (1, -1) sit at (0.96, -1.12).
        Near(0.96f, -1.12f, spikes.transform.position);
        Assert.Equal("down", spikes.GetComponent<SpriteRenderer>().sprite.name);
        // While "down", contact leaves health at 3.
        spikes.SendMessage("OnTriggerStay2D", character.GetComponent<Collider2D>());
        Assert.Equal(3, Health);
        // Once "up", contact takes 0.1, leaving 2.9; 35 frames later another contact takes
        // nothing.
        Run("frames 15");
        Assert.Equal("up", spikes.GetComponent<SpriteRenderer>().sprite.name);
        spikes.SendMessage("OnTriggerStay2D", character.GetComponent<Collider2D>());
        Assert.Equal(2.9f, Health, 3);
        Run("frames 35");
        spikes.SendMessage("OnTriggerStay2D", character.GetComponent<Collider2D>());
        Assert.Equal(2.9f, Health, 3);
        // The turret turns to 270 degrees and has fired one shot.
        Assert.Equal(270, Find<Transform>("Turret").eulerAngles.z, 1);
        Assert.Equal(1, Count("EnemyShot"));
        // The mine's contact takes 1, giving 1.9; one stay takes 0.2 more, giving 1.7.
        Run("hit Mine");
        Assert.Equal(1.9f, Health, 3);
        character.SendMessage("OnCollisionStay2D", new Collision2D(GameObject.Find("Mine")));
        Assert.Equal(1.7f, Health, 3);
    }

    [Fact]
    public void SpawnersSpawnUntilTheirLimitAndReceiversTakeEnemiesAway()
    {
        Play(1);
        Transform ghost = null;
        // A bare Enemy-tagged prefab, so spawned copies can be counted by name.
        Engine.Prefabs(() => ghost = new GameObject("Ghost", typeof(Collider2D)) { tag = "Enemy" }.transform);
        GuidedSpawner guided = null;
        Engine.Build(() =>
        {
            FreeSpawner free = Place("Free", "Untagged", 5, 5).AddComponent<FreeSpawner>();
            free.whatToSpawn = ghost;
            free.cooldown = 0.2f;
            free.maxSpawns = 2;
            // A disabled Behaviour never counts as live, so no frame runs it; no Ghost appears in
            // the first 60 frames.
            free.enabled = false;
            // Touching the activator enables the free spawner and removes the activator.
            Place("Activator", "Untagged", 3, -1, typeof(Collider2D)).AddComponent<SpawnerActivator>().spawners = new[] { free };
            guided = Place("Guided", "Untagged", 8, 8).AddComponent<GuidedSpawner>();
            guided.whatToSpawn = ghost;
            guided.spawnRate = 0.5f;
            guided.maxSpawns = 1;
            Place("Receiver", "Untagged", 8, 0, typeof(Collider2D)).AddComponent<Receiver>().spawner = guided;
        });
        Run("frames 60");
        Assert.Equal(0, Count("Ghost"));
        // In 60 frames the free spawner makes exactly its limit of 2 at y 5.
        Run("hit Activator", "frames 60");
        Assert.Null(GameObject.Find("Activator"));
        Assert.Equal(2, Engine.Objects.Count(g => g.name == "Ghost" && g.transform.position.y == 5));
        // After 145 frames only one guided ghost exists, and the receiver takes it out of play by
        // deactivating it.
        Run("frames 145");
        GameObject[] guidedGhosts = Engine.Objects.Where(g => g.name == "Ghost" && g.transform.position.y == 8).ToArray();
        Assert.Single(guidedGhosts);
        GameObject.Find("Receiver").SendMessage("OnCollisionEnter2D", new Collision2D(guidedGhosts[0]));
        Assert.False(guidedGhosts[0].activeSelf);
    }

    [Fact]
    public void MapCentresAdjustedObjectsAndTheBackgroundMovesAgainstTheCharacter()
    {
        Character character = Play(1);
        Engine.Build(() =>
        {
            // Parented under Map, the rock at (1, -1) is expected at (0.96, -0.96) after a frame.
            Place("Rock", "Obstacle", 1, -1).AddComponent<Adjust>();
            GameObject.Find("Rock").transform.parent = GameObject.Find("Map").transform;
        });
        Run("frames 1");
        Near(0.96f, -0.96f, Find<Transform>("Rock").position);
        Transform background = Find<Transform>("Map/Background");
        // The background's scale is 9.6 by 6.4, and its start position is (12.8, -6.4).
        Near(9.6f, 6.4f, background.localScale);
        Vector2 start = character.transform.position;
        Near(12.8f, -6.4f, background.position);
        Run("hold D", "frames 30");
        float moved = character.transform.position.x - start.x;
        // After 30 frames of D, the background's x is 12.8 − 0.3 × the distance the character
        // moved.
        Assert.Equal(12.8f - 0.3f * moved, background.position.x, 3);
    }

    [Fact]
    public void EndWinsKeepingTheTimeAndNoHealthOrElectricityLoses()
    {
        Character character = Play(2);
        // Reaching End after 25 frames loads Victory, with a time of about 0.6 saved as statistics
        // member 2.
        Run("frames 25", "hit End", "frames 1");
        Assert.Equal("Victory", Application.loadedLevelName);
        Assert.Equal(0.6f, control.getTime(), 1);
        Assert.Equal(control.getTime(), control.getStatisticsMember(2));
        // Losing all 3 health loads Defeat.
        Play(2).takeDamage(3);
        Run("frames 1");
        Assert.Equal("Defeat", Application.loadedLevelName);
        Play(2);
        Engine.Build(() => Place("Wire", "Electricity", 2, -1, typeof(Collider2D)));
        // Touching Electricity also loads Defeat, leaving statistics members 5 and 4 at 2 and 3.
        Run("hit Wire", "frames 2");
        Assert.Equal("Defeat", Application.loadedLevelName);
        Assert.Equal(2, control.getStatisticsMember(5));
        Assert.Equal(3, control.getStatisticsMember(4));
        Play(2).takeDamage(1);
        // With M held at End, member 4 becomes 4.
        Run("hold M", "hit End", "frames 1", "release M");
        Assert.Equal(4, control.getStatisticsMember(4));
        Play(2);
        // Holding M for one frame reaches Victory.
        Run("hold M", "frames 1");
        Assert.Equal("Victory", Application.loadedLevelName);
    }
}
