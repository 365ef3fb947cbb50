// The scenes of Galaxie as the host builds them in place of Unity's scene files (not Unity's code):
// just the objects, components and public values that the scripts look up or use, blank named sprites
// for the art, and each public handler wired to a Button or Toggle as the scene would.
using System;
using Tiled2Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// The order bronze, silver, gold, master is the medal index used by the Play and Victory
    /// arrays below.
    /// </summary>
    static readonly string[] medalNames = { "bronze", "silver", "gold", "master" };

    // The scenes in the build's order, and the prefabs that Resources.Load asks for
    public static void Register()
    {
        // The index of a scene is its place in this list. Saves is 0, Defeat is 9, and Level0 to
        // Level20 take 10 to 30.
        Engine.AddScene("Saves", Saves);
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Options", Options);
        Engine.AddScene("Play", Play);
        // Practice and Info build nothing, so loading them only clears the previous scene's roots.
        Engine.AddScene("Practice", () => { });
        Engine.AddScene("Info", () => { });
        Engine.AddScene("Statistics", Statistics);
        Engine.AddScene("Credits", Credits);
        Engine.AddScene("Victory", Victory);
        Engine.AddScene("Defeat", Defeat);
        for (int n = 0; n <= 20; n++)
        {
            // A copy is needed because the for variable is shared by every iteration. Without it,
            // each builder would see n after the loop ends, which is 21.
            int level = n;
            Engine.AddScene("Level" + n, () => Level(level));
        }
        // Objects made inside Prefabs stay out of the scene and are never woken.
        Engine.Prefabs(Prefabs);
    }

    static void Saves()
    {
        Saves saves = Script<Saves>("Saves");
        saves.levelButtons = new Button[3];
        saves.levels = new Text[3];
        saves.medals = new Text[3];
        saves.medalsImages = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            // The slots are numbered 1 to 3 for chooseSave, while the arrays below are indexed 0
            // to 2.
            int slot = i + 1;
            saves.levelButtons[i] = Press("Slot" + slot, () => saves.chooseSave(slot));
            GameObject button = saves.levelButtons[i].gameObject;
            Label("Text", button);
            saves.levels[i] = Label("Level", button);
            saves.medals[i] = Label("Medals", button);
            saves.medalsImages[i] = Picture("Medal", "medal", button);
        }
        // The panel's buttons are built as its children. Deactivating it afterwards hides them
        // from Find and from waking until the panel is shown again.
        saves.quit = Ui("Quit");
        Press("KeepPlaying", saves.keepPlaying, saves.quit);
        Press("Exit", saves.exit, saves.quit);
        saves.quit.SetActive(false);
    }

    static void Menu()
    {
        Menu menu = Script<Menu>("Menu");
        Press("Play", menu.Play);
        Press("Practice", menu.Practice);
        Press("Options", menu.Options);
        Press("Saves", menu.saves);
        Press("Info", menu.Info);
        Press("Statistics", menu.Statistics);
        Press("Credits", menu.Credits);
    }

    static void Options()
    {
        Options options = Script<Options>("Options");
        options.toggleMusic = Ui("Music").AddComponent<Toggle>();
        options.toggleMusic.onValueChanged.AddListener(options.Music);
        options.toggleShootingUI = Ui("ShootingUI").AddComponent<Toggle>();
        options.toggleShootingUI.onValueChanged.AddListener(options.ShootingUI);
        Press("Menu", options.menu);
        Press("OpenConfirm", options.openConfirm);
        options.confirm = Ui("Confirm");
        // Reset and CloseConfirm sit inside the confirm panel, so they can only be clicked after
        // OpenConfirm shows it.
        Press("Reset", options.Reset, options.confirm);
        Press("CloseConfirm", options.closeConfirm, options.confirm);
        options.confirm.SetActive(false);
    }

    static void Play()
    {
        Play play = Script<Play>("Play");
        play.money = Label("Money");
        // Items as the character's stats: what each costs, raises, reaches and unlocks
        string[] items = { "Lives", "FireRate", "Damage", "Range", "MiniShield", "Multishot", "Lifesteal", "ShotSpeed" };
        // The arrays are index-aligned with items. For example, Lives (index 0) costs 10, then 5
        // more per purchase, and rises by 1 up to 10.
        play.initialCosts = new float[] { 10, 15, 15, 10, 50, 60, 30, 20 };
        play.costsRaise = new float[] { 5, 10, 10, 5, 0, 40, 20, 10 };
        play.effects = new float[] { 1, 0.5f, 0.5f, 0.5f, 1, 1, 5, 1 };
        play.maxEffect = new float[] { 10, 5, 5, 6, 1, 3, 25, 10 };
        // The two arrays mirror each other. unlocks[1] = 5 pairs with unlockedBy[5] = 1, linking
        // FireRate to Multishot, and effectUnlock[1] = 2 sits beside that pair.
        play.unlocks = new[] { 4, 5, 6, 7, 0, 0, 0, 0 };
        play.unlockedBy = new[] { 0, 0, 0, 0, 0, 1, 2, 3 };
        play.effectUnlock = new float[] { 5, 2, 2, 3, 0, 0, 0, 0 };
        // The four sprites are the states a Buy button's Image can take, in the order normal,
        // locked, maxed and no money.
        play.buttonsSprites = new[] { Art("normal"), Art("locked"), Art("maxed"), Art("no money") };
        play.panels = new[] { Ui("Levels"), Ui("Shop") };
        play.itemsProgress = new Slider[items.Length];
        play.costsText = new Text[items.Length];
        play.buttons = new Button[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            int item = i;
            GameObject slot = Ui(items[i], play.panels[1]);
            play.itemsProgress[i] = Ui("Progress", slot).AddComponent<Slider>();
            // The slider's maximum is the item's maxEffect, so show prints Lives as, for example,
            // "0/10".
            play.itemsProgress[i].maxValue = play.maxEffect[i];
            play.costsText[i] = Label("Cost", slot);
            play.buttons[i] = Press("Buy", () => play.Buy(item), slot);
            play.buttons[i].gameObject.AddComponent<Image>();
        }
        // Levels 0 to 10 in the first phase, 11 to 20 in the second
        play.phases = new[] { Ui("Phase1", play.panels[0]), Ui("Phase2", play.panels[0]) };
        play.levels = new Button[21];
        play.highscores = new Text[21];
        play.medals = new Image[21];
        play.medalsSprites = Array.ConvertAll(medalNames, Art);
        for (int n = 0; n < 21; n++)
        {
            int level = n;
            // n / 11 places levels 0 to 10 under Phase1 and 11 to 20 under Phase2; for example, 10
            // / 11 = 0 and 11 / 11 = 1.
            play.levels[n] = Press("Level" + n, () => play.PlayLevel(level), play.phases[n / 11]);
            // Only Level0 starts playable here; any later unlocking is left to the Play script.
            play.levels[n].interactable = n == 0;
            play.highscores[n] = Label("Highscore", play.levels[n].gameObject);
            play.medals[n] = Ui("Medal", play.levels[n].gameObject).AddComponent<Image>();
        }
        // toPhase takes 1 or 2, while the phases array behind it is indexed 0 and 1.
        Press("ToPhase1", () => play.toPhase(1), play.panels[0]);
        play.toPhase2 = Press("ToPhase2", () => play.toPhase(2), play.panels[0]);
        play.toPhase2.interactable = false;
        Press("ToLevels", () => play.toPanel(0));
        Press("ToShop", () => play.toPanel(1));
        Press("Menu", play.menu);
        Press("Continue", play.Continue);
        // The scene therefore opens on the Levels panel showing Phase1.
        play.phases[1].SetActive(false);
        play.panels[1].SetActive(false);
    }

    static void Statistics()
    {
        Statistics statistics = Script<Statistics>("Statistics");
        string[] names = { "Victories", "EnemiesDefeated", "Time", "DamageDealt", "DamageTaken", "Defeats", "ShotsFired", "PickUps", "Distance" };
        // The labels keep the order of names, so stats[2] is the Time label.
        statistics.stats = Array.ConvertAll(names, name => Label(name));
        Press("Menu", statistics.menu);
    }

    static void Credits()
    {
        Credits credits = Script<Credits>("Credits");
        // The credits text starts 300 units below its parent's origin and scrolls at a speed of 2.
        credits.text = Label("Text", null, "Galaxie, a 2D space shooter").gameObject;
        credits.text.transform.localPosition = new Vector3(0, -300, 0);
        credits.scrollSpeed = 2;
        Press("Menu", credits.menu);
    }

    static void Victory()
    {
        Victory victory = Script<Victory>("Victory");
        victory.timer = Label("Timer");
        victory.level = Label("Level");
        victory.money = Label("Money");
        victory.newHighscore = Label("NewHighscore");
        victory.difference = Label("Difference");
        victory.nextMedal = Label("NextMedal");
        // The medals held before (0-3) and the ones won now (4-7)
        victory.medals = new Image[8];
        for (int i = 0; i < 8; i++)
            victory.medals[i] = Picture("Medal" + i, (i < 4 ? "" : "new ") + medalNames[i % 4], null, false);
        victory.nextMedals = new Image[4];
        for (int i = 0; i < 4; i++)
            victory.nextMedals[i] = Picture("NextMedalImage" + i, medalNames[i], null, false);
        victory.weapons = new[] { Art("weapon1"), Art("weapon2") };
        victory.weaponUnlockedPanel = Ui("WeaponUnlockedPanel");
        victory.weaponImage = Ui("Weapon", victory.weaponUnlockedPanel).AddComponent<Image>();
        Press("Close", victory.disableWeaponUnlockedPanel, victory.weaponUnlockedPanel);
        // The Close button lives inside this panel, so Find cannot reach it until the panel is
        // activated.
        victory.weaponUnlockedPanel.SetActive(false);
        Press("Menu", victory.menu);
        Press("Replay", victory.Replay);
        victory.nextLevelButton = Press("NextLevel", victory.NextLevel);
    }

    static void Defeat()
    {
        Defeat defeat = Script<Defeat>("Defeat");
        Press("Menu", defeat.menu);
        Press("Replay", defeat.Replay);
    }

    static void Level(int level)
    {
        // The canvas children are not kept in variables. They can be reached by paths such as
        // "LevelCanvas/Timer".
        GameObject canvas = Ui("LevelCanvas");
        Label("Timer", canvas);
        Label("Ready", canvas);
        Ui("Menu", canvas).AddComponent<Button>();
        Ui("Restart", canvas).AddComponent<Button>();
        Picture("Pointer", "pointer", canvas);
        Picture("Base", "base", canvas);
        Ui("HealthBar", canvas).AddComponent<Slider>();
        foreach (string state in new[] { "Shield", "Damage", "Speed", "Freeze", "Confuse" })
            Picture(state + "Effect", state.ToLower(), canvas, false);

        // The Manager is tagged "Manager" and holds the level number. Its Awake runs only after
        // the whole level is built.
        new GameObject("Manager") { tag = "Manager" }.AddComponent<Level>().level = level;

        // The name "Character" is the one that Program's hit command looks up, and the tag is
        // Player.
        GameObject player = new GameObject("Character") { tag = "Player" };
        Character character = player.AddComponent<Character>();
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<SpriteRenderer>();
        player.AddComponent<Collider2D>();
        character.control = 10;
        character.maxSpeed = 3;
        character.collisionDamage = 1;
        character.continuousCollisionDamage = 1;
        // Each set has 12 blank sprites, named from "weapon1 0" to "weapon1 11".
        character.noWeaponSprites = Sprites("no weapon");
        character.weapon1Sprites = Sprites("weapon1");
        character.weapon2Sprites = Sprites("weapon2");
        player.transform.position = new Vector3(1, -1, 0);

        new GameObject("Camera").AddComponent<MainCamera>();

        // A map of 40 x 20 tiles of 64 pixels, exported at 0.01: cells of 0.64
        TiledMap map = new GameObject("Map").AddComponent<TiledMap>();
        // The map spans 40 × 64 × 0.01 = 25.6 units wide and 20 × 0.64 = 12.8 units high.
        map.TilesWide = 40;
        map.TilesHigh = 20;
        map.TileWidth = 64;
        map.TileHeight = 64;
        map.ExportScale = 0.01f;
        Script<Background>("Background").transform.parent = map.transform;

        // The End sits at (20, -5) with a Collider2D, so "hit End" can report the character
        // reaching it.
        GameObject end = new GameObject("End", typeof(Collider2D));
        end.AddComponent<End>();
        end.transform.position = new Vector3(20, -5, 0);
    }

    static void Prefabs()
    {
        // Made in prefab mode, the effect is never in the scene. It is only referenced as the
        // shot's deathEffect.
        GameObject effect = new GameObject("ShotEffect", typeof(ParticleSystem), typeof(Particles));
        GameObject shot = new GameObject("CharacterShot", typeof(Collider2D)) { tag = "PlayerShot" };
        shot.AddComponent<CharacterShot>().deathEffect = effect.transform;
        // CharacterWeapon0's damage multiplier 10000 is the game's mark for no weapon
        float[][] multipliers = { new float[] { 10000, 1, 1 }, new float[] { 1, 1, 1 }, new float[] { 2, 1, 1.5f } };
        // Three weapon prefabs are built, CharacterWeapon0 to CharacterWeapon2, each with its own
        // multiplier row.
        for (int i = 0; i < multipliers.Length; i++)
        {
            CharacterWeapon weapon = Script<CharacterWeapon>("CharacterWeapon" + i);
            weapon.amplitude = 15;
            weapon.multipliers = multipliers[i];
            weapon.shot = shot;
            // GunSpot is a child 0.3 units above the weapon. It is also built in prefab mode, like
            // its parent.
            GameObject gunSpot = new GameObject("GunSpot");
            gunSpot.transform.parent = weapon.transform;
            gunSpot.transform.localPosition = new Vector3(0, 0.3f, 0);
            // Each weapon is registered under its object's name, such as "CharacterWeapon1".
            Engine.AddResource(weapon.name, weapon.gameObject);
        }
        GameObject miniShield = new GameObject("MiniShield", typeof(Collider2D)) { tag = "MiniShield" };
        miniShield.AddComponent<MiniShield>();
        Engine.AddResource("MiniShield", miniShield);
    }

    static T Script<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    static GameObject Ui(string name, GameObject parent = null)
    {
        // Every UI object gets a RectTransform in place of a plain Transform.
        GameObject ui = new GameObject(name, typeof(RectTransform));
        if (parent != null)
            ui.transform.parent = parent.transform;
        return ui;
    }

    static Text Label(string name, GameObject parent = null, string text = "")
    {
        Text label = Ui(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Press(string name, UnityAction onClick, GameObject parent = null)
    {
        Button button = Ui(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static Image Picture(string name, string sprite, GameObject parent = null, bool enabled = true)
    {
        Image picture = Ui(name, parent).AddComponent<Image>();
        picture.sprite = Art(sprite);
        picture.enabled = enabled;
        return picture;
    }

    /// <summary>
    /// A sprite carries only a name, which is what show prints for an Image.
    /// </summary>
    static Sprite Art(string name) => new Sprite { name = name };

    static Sprite[] Sprites(string name)
    {
        Sprite[] sprites = new Sprite[12];
        for (int i = 0; i < sprites.Length; i++)
            sprites[i] = Art(name + " " + i);
        return sprites;
    }
}
