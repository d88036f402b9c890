// The host's part: builds each scene of the game in code from the project's own components, with
// the values their inspectors would hold. Art is a blank placeholder: a Sprite with a name.
using System.Collections.Generic;
using System.Reflection;
using Tiled2Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Register is the only public entry: it names the layers and gives Host one builder per scene
/// name. Each builder then fills the scene being loaded, using the small helpers below.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Layer indices, set on objects directly and, for Obstacles, turned into the enemies' mask in
    /// Enemy.
    /// </summary>
    const int Obstacles = 8, PlayerMeleeAtk = 9;
    /// <summary>
    /// Shared prefab references, written by EnemyPrefabs and copied into each enemy by Enemy. A
    /// builder must call EnemyPrefabs before its first Enemy or Bomb call, as Village and Dungeon
    /// do.
    /// </summary>
    static GameObject hpBar, damageText, hitEffect, deathEffect;

    public static void Register()
    {
        Host.layerNames[0] = "Default";
        Host.layerNames[Obstacles] = "Obstacles";
        Host.layerNames[PlayerMeleeAtk] = "Player Melee Atk";
        Host.AddScene("MainMenu", MainMenuScene);
        Host.AddScene("Village", Village);
        Host.AddScene("Dungeon", Dungeon);
        // Both end scenes share Title and differ only in the text they show.
        Host.AddScene("GameOver", () => Title("Game Over"));
        Host.AddScene("Victory", () => Title("Victory!"));
    }

    static void MainMenuScene()
    {
        Make("Main Camera", 0, 0).AddComponent<Camera>().tag = "MainCamera";
        GameObject audio = Make("AudioManager", 0, 0);
        AudioSound sound = audio.AddComponent<AudioSound>();
        sound.sfxSource = audio.AddComponent<AudioSource>();
        sound.bgmSource = audio.AddComponent<AudioSource>();
        // Reflection fills every public AudioClip field with a clip named after the field, so
        // menuBGM gets a clip called "menuBGM" and ChangeBGM finds a clip for each scene. The
        // AudioSource fields fail the type check and are left as set above.
        foreach (FieldInfo field in typeof(AudioSound).GetFields())
        {
            if (field.FieldType == typeof(AudioClip))
            {
                field.SetValue(sound, new AudioClip { name = field.Name });
            }
        }
        audio.AddComponent<AudioManager>();

        GameObject menu = Make("Menu", 0, 0);
        menu.AddComponent<Canvas>();
        MainMenu main = menu.AddComponent<MainMenu>();
        Label("Title", "Top-down RPG", menu.transform, 0, 200);
        // The buttons call MainMenu's methods directly. Each slider is wired to a volume method
        // and also stored in a MainMenu field, because MainMenu reads those fields when it starts.
        ButtonObject("NewGame", "New Game", menu.transform, 0, 60, main.NewGame);
        ButtonObject("Continue", "Continue", menu.transform, 0, 0, main.Continue);
        main.musicSlider = SliderObject("Music", menu.transform, -60, main.MusicVolume);
        main.sfxSlider = SliderObject("Sfx", menu.transform, -120, main.SfxVolume);
    }

    static void Village()
    {
        // A player carried over from an earlier scene is reused rather than rebuilt. Dungeon never
        // builds one, so it depends on the player made here.
        if (GameObject.FindGameObjectWithTag("Player") == null)
        {
            Player(0, 0);
        }
        // The camera bounds run from (-20, -12) to (20, 12), just inside the village walls at x =
        // ±21 and y = ±13.
        CameraWithLocks(-20, -12, 20, 12);
        EnemyPrefabs();
        VillagerObject("Farmer", 0, -3, 2, "Lovely weather for apples.");
        VillagerObject("Elder", 1, 3, 2, "Thank you again, hero.");

        GameObject journal = Make("Journal", 0, 3);
        journal.tag = "Journal";
        Box(journal, 0.8f, 0.8f);
        Art(journal, "Journal");
        journal.AddComponent<Animator>();

        GameObject tree = Make("AppleTree", -8, 2);
        Box(tree, 1.5f, 1.5f);
        Art(tree, "AppleTree");
        AppleTreeBehaviour apples = tree.AddComponent<AppleTreeBehaviour>();
        apples.apple = ItemPrefab("Apple");
        apples.rustleEffect = EffectPrefab("Rustle");
        apples.dropTime = 2f;
        apples.offSetX = 0.5f;

        // Slime attack: the hit box child is a disabled trigger, so its 10 damage lands only while
        // it is enabled. The Attack clip replaces any earlier "Attack" entry and fires EniAttack
        // at 0.1 s of its 0.5 s.
        EnemyBehaviour slime = Enemy<EnemyBehaviour>(Make("Slime", 10, -4), 20f);
        slime.speed = 1.5f;
        slime.attackDist = 1.2f;
        slime.itemDrop = ItemPrefab("Potion");
        GameObject hitBox = Make("SlimeHitBox", 0, 0, slime.transform);
        Box(hitBox, 1f, 1f, true, false);
        hitBox.AddComponent<EniDamageController>().attackDamage = 10f;
        slime.eniAttack = hitBox;
        slime.GetComponent<Animator>().clips["Attack"] = Clip("Attack", 0.5f, "EniAttack", 0.1f);

        TeleportTile("ToDungeon", 0, -8, "Dungeon");
        VillageMap();
    }

    static void Dungeon()
    {
        CameraWithLocks(-15, -10, 15, 20);
        EnemyPrefabs();
        TeleportTile("ToVillage", 0, -6, "Village");

        // The ninja's eniAttack is a projectile prefab dealing 5 at speed 5, while the boar below
        // carries its EniDamageController on its own body instead of a child hit box.
        RangedEnemy ninja = Enemy<RangedEnemy>(Make("Ninja", -7, 0), 30f);
        ninja.eniAttack = ProjectilePrefab("Shuriken", 5f, 5f);
        ninja.attackDist = 5f;
        ninja.attackCoolDown = 2f;

        ChargeEnemy boar = Enemy<ChargeEnemy>(Make("Boar", 7, 0), 30f);
        boar.gameObject.AddComponent<EniDamageController>().attackDamage = 15f;
        boar.attackDist = 4f;
        boar.attackCoolDown = 1f;
        boar.chargeTime = 0.6f;
        boar.chargeSpeed = 8f;

        Bomb(Make("Bomber", 0, 5), 4f);

        GameObject door = Make("Door", 0, -6);
        // The door's collider starts solid but disabled; the boss keeps the door as lockDoor.
        Box(door, 1.4f, 1.4f, false, false);
        Art(door, "Door");
        BossEnemy boss = Enemy<BossEnemy>(Make("Lich", 0, 14), 100f);
        // Unlike EnemyHP, the boss bar nests Fill under a Frame child; it carries the same enemyHP
        // tag.
        boss.hpBar = Host.Prefab("BossHP");
        boss.hpBar.tag = "enemyHP";
        boss.hpBar.AddComponent<RectTransform>();
        Make("Fill", 0, 0, Make("Frame", 0, 0, boss.hpBar.transform).transform).AddComponent<Image>();
        boss.explosionSkull = ProjectilePrefab("Skull", 10f, 4f);
        boss.spawnSkullEffect = EffectPrefab("SkullSpawn");
        // The following skull is itself a BombEnemy built through Enemy. It copies the prefabs
        // from EnemyPrefabs, starts at 10 health, chases from 8 units and gets its own Explosion
        // prefab.
        boss.followSkull = Bomb(Host.Prefab("FollowSkull"), 8f).gameObject;
        boss.lockDoor = door;
    }

    static void Title(string title)
    {
        Make("Main Camera", 0, 0).AddComponent<Camera>().tag = "MainCamera";
        // With no parent the label sits at the scene root, and the Canvas goes on the label's own
        // object.
        Label("Title", title, null, 0, 0).gameObject.AddComponent<Canvas>();
    }

    static void Player(float x, float y)
    {
        GameObject player = Make("Player", x, y);
        player.tag = "Player";
        player.AddComponent<Rigidbody2D>();
        Box(player, 0.6f, 0.6f);
        Art(player, "Player");
        Animator anim = player.AddComponent<Animator>();
        player.AddComponent<PlayerBehaviour>();
        CombatManager combat = player.AddComponent<CombatManager>();
        player.AddComponent<TransportBehaviour>();

        // One poke and one slash hit box, each a disabled trigger on the melee layer, are shared
        // by the three attacks of their chain, as are the matching effects.
        Collider2D poke = HitBox("PokeHitBox", player), slash = HitBox("SlashHitBox", player);
        ParticleSystem pokeFx = Effect(Make("PokeEffect", 0, 0, player.transform), 0.2f, 0.2f);
        ParticleSystem slashFx = Effect(Make("SlashEffect", 0, 0, player.transform), 0.2f, 0.2f);
        // The block effect loops, unlike the one-shot attack effects.
        combat.blockPs = Effect(Make("BlockEffect", 0, 0, player.transform), 1f, 0.5f);
        combat.blockPs.loop = true;
        combat.blockAnimation = Clip("Block", 0.3f);
        // Each attack links to the next in its chain. Fire1 gives Poke, PokePoke and FinalPoke for
        // 5, 5 and 10 damage with 1, 2 and 3 hit box repeats. The final attacks pass no links.
        combat.attacks = new List<Attack>
        {
            MakeAttack(AttackType.Poke, "Fire1", poke, pokeFx, 5, 1, AttackType.PokePoke),
            MakeAttack(AttackType.PokePoke, "Fire1", poke, pokeFx, 5, 2, AttackType.FinalPoke),
            MakeAttack(AttackType.FinalPoke, "Fire1", poke, pokeFx, 10, 3),
            MakeAttack(AttackType.Slash, "Fire2", slash, slashFx, 8, 1, AttackType.SlashSlash),
            MakeAttack(AttackType.SlashSlash, "Fire2", slash, slashFx, 8, 1, AttackType.FinalSlash),
            MakeAttack(AttackType.FinalSlash, "Fire2", slash, slashFx, 15, 2),
        };
        foreach (Attack attack in combat.attacks)
        {
            // Clips are keyed by the enum name, the same name the AttackType summary gives as the
            // trigger.
            anim.clips[attack.type.ToString()] = attack.animation;
        }
        combat.initialAttacks = new List<AttackType> { AttackType.Poke, AttackType.Slash };
        PlayerUI(player.transform);
    }

    // Each attack's clip calls AttackEffects a little after it starts.
    static Attack MakeAttack(AttackType type, string input, Collider2D hitBox, ParticleSystem fx, int damage, int repeat, params AttackType[] links)
    {
        // All attacks share one hit box timing and a 0.7 distance. The params array is copied into
        // a new list, so a call without links gets an empty list rather than null.
        return new Attack
        {
            type = type, animation = Clip(type.ToString(), 0.4f, "AttackEffects", 0.1f), input = input, hitBox = hitBox,
            hitBoxDist = 0.7f, hitBoxUpTime = 0.1f, hitboxDownTime = 0.05f, particleSys = fx,
            links = new List<AttackType>(links), damage = damage, hitBoxRepeat = repeat
        };
    }

    static Collider2D HitBox(string name, GameObject player)
    {
        GameObject box = Make(name, 0, 0, player.transform);
        // The tag spells the melee name, and layer 9 is the index Register names "Player Melee
        // Atk".
        box.tag = "Player Melee Atk";
        box.layer = PlayerMeleeAtk;
        return Box(box, 0.8f, 0.8f, true, false);
    }

    // The canvas and its panels, named as UImanager.Start finds them; a child of the player, so
    // they last across scenes.
    static void PlayerUI(Transform player)
    {
        GameObject canvas = Make("Canvas", 0, 0, player);
        canvas.AddComponent<Canvas>();
        UImanager ui = canvas.AddComponent<UImanager>();
        // Only the potion has a nonzero healFactor, 25.
        ui.itemDataBase = new[] { Data("Apple", 0), Data("Potion", 25), Data("Gem", 0) };

        Transform talking = Panel("TalkingPanel", canvas, 0, -250);
        Label("NameText", "", talking, -300, 60);
        Label("TalkingText", "", talking, 0, 0);

        Transform options = Panel("OptionsPanel", canvas, 300, -150);
        ButtonObject("Option1", "Yes", options, 0, 40, () => ui.ClickOption(1));
        ButtonObject("Option2", "No", options, 0, -40, () => ui.ClickOption(2));

        Transform log = Panel("QuestLog", canvas, -400, 150);
        Label("QuestTitle", "Quests", log, 0, 120);
        // Five empty quest labels step down 50 units from the title: Quest1 at y 70 through Quest5
        // at y -130.
        for (int i = 1; i <= 5; i++)
        {
            Label("Quest" + i, "", log, 0, 120 - 50 * i);
        }

        Transform inventory = Panel("Inventory", canvas, 400, 150);
        // Six slots sit 60 units apart, from x 60 to 360. Each has an icon image and an empty
        // count label offset 20 right and 20 down.
        for (int i = 1; i <= 6; i++)
        {
            GameObject slot = Make("Slot" + i, 60 * i, 0, inventory);
            slot.AddComponent<Image>();
            slot.AddComponent<Button>();
            Make("Icon", 0, 0, slot.transform).AddComponent<Image>();
            Label("Count", "", slot.transform, 20, -20);
        }

        GameObject fade = Make("Fade", 0, 0, canvas.transform);
        // The fade image starts opaque black, alpha 1. FadeClip reads the Image and Animator from
        // its own object, so both are added here beside it.
        fade.AddComponent<Image>().color = new Color(0f, 0f, 0f, 1f);
        fade.AddComponent<Animator>();
        fade.AddComponent<FadeBehaviour>();
        fade.AddComponent<FadeClip>();
    }

    static ItemData Data(string name, int healFactor)
    {
        return new ItemData { name = name, sprite = new Sprite { name = name }, healFactor = healFactor };
    }

    static void VillagerObject(string name, int quest, float x, float y, string greeting)
    {
        GameObject go = Make(name, x, y);
        go.tag = "Villager";
        Box(go, 0.8f, 0.8f);
        Art(go, name);
        go.AddComponent<Animator>();
        // The quest symbol sits 0.8 units above the villager and has its own animator.
        Make("QuestSymbol", 0, 0.8f, go.transform).AddComponent<Animator>();
        Villager villager = go.AddComponent<Villager>();
        villager.villagerName = name;
        villager.questToLoad = quest;
        villager.defaultGreeting = greeting;
    }

    static void CameraWithLocks(float minX, float minY, float maxX, float maxY)
    {
        GameObject cam = Make("Main Camera", 0, 0);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        CameraFollow follow = cam.AddComponent<CameraFollow>();
        // The locks are plain objects at the corners of the bounds, passed to CameraFollow by
        // reference.
        follow.minLock = Make("CameraMin", minX, minY);
        follow.maxLock = Make("CameraMax", maxX, maxY);
    }

    static void TeleportTile(string name, float x, float y, string scene)
    {
        GameObject tile = Make(name, x, y);
        tile.tag = "TeleportTile";
        // A trigger, so the player can walk onto it instead of bumping into it; spawn is set to Up
        // for every tile made here.
        Box(tile, 1f, 1f, true);
        Art(tile, "TeleportTile");
        TeleTile teleTile = tile.AddComponent<TeleTile>();
        teleTile.locationToLoad = scene;
        teleTile.spawn = Direction.Up;
    }

    static void EnemyPrefabs()
    {
        // Runs once per enemy scene, so each call replaces the previous scene's shared prefab
        // references.
        hpBar = Host.Prefab("EnemyHP");
        hpBar.tag = "enemyHP";
        hpBar.AddComponent<RectTransform>();
        Make("Fill", 0, 0, hpBar.transform).AddComponent<Image>();
        damageText = Host.Prefab("DamageText");
        damageText.AddComponent<TextMesh>();
        damageText.AddComponent<MeshRenderer>();
        damageText.AddComponent<DamageText>();
        hitEffect = EffectPrefab("HitEffect");
        deathEffect = EffectPrefab("DeathEffect");
    }

    static T Enemy<T>(GameObject go, float health) where T : EnemyBehaviour
    {
        go.AddComponent<Rigidbody2D>();
        Box(go, 0.6f, 0.6f);
        Art(go, go.name);
        go.AddComponent<Animator>();
        T enemy = go.AddComponent<T>();
        enemy.EnemyHP = health;
        enemy.hpBar = hpBar;
        enemy.damageDisplay = damageText;
        enemy.hitEffect = hitEffect;
        enemy.deathEffect = deathEffect;
        // 1 << 8 is 256, a mask selecting only the Obstacles layer.
        enemy.obstacles = 1 << Obstacles;
        return enemy;
    }

    /// <summary>
    /// Bombers have 10 health and explode through a 2.5 by 2.5 trigger that deals 20 damage.
    /// </summary>
    static BombEnemy Bomb(GameObject go, float chaseDist)
    {
        BombEnemy bomb = Enemy<BombEnemy>(go, 10f);
        bomb.chaseDist = chaseDist;
        bomb.attackDist = 0.8f;
        bomb.speed = 1.5f;
        bomb.destoryAfter = 0.5f;
        bomb.eniAttack = Host.Prefab("Explosion");
        Box(bomb.eniAttack, 2.5f, 2.5f, true);
        Effect(bomb.eniAttack, 0.5f, 0.3f);
        bomb.eniAttack.AddComponent<EniDamageController>().attackDamage = 20f;
        return bomb;
    }

    static GameObject ProjectilePrefab(string name, float damage, float speed)
    {
        GameObject shot = Host.Prefab(name);
        Art(shot, name);
        Box(shot, 0.3f, 0.3f, true);
        Projectile projectile = shot.AddComponent<Projectile>();
        projectile.attackDamage = damage;
        projectile.speed = speed;
        return shot;
    }

    /// <summary>
    /// The item's collider is solid, not a trigger. That lets PlayerBehaviour's OnCollisionEnter2D
    /// see it, since a trigger raises only trigger messages.
    /// </summary>
    static GameObject ItemPrefab(string name)
    {
        GameObject item = Host.Prefab(name);
        Art(item, name);
        Box(item, 0.5f, 0.5f);
        item.AddComponent<ItemBehaviour>().particleFx = EffectPrefab("Sparkle");
        return item;
    }

    static GameObject EffectPrefab(string name)
    {
        GameObject effect = Host.Prefab(name);
        Effect(effect, 0.3f, 0.2f);
        effect.AddComponent<DestroyPfx>();
        return effect;
    }

    // A small map as Tiled2Unity imports it: tile layers with meshes, an animated tile, and an
    // object layer whose walls are on the obstacles layer.
    static void VillageMap()
    {
        Transform map = Make("VillageMap", 0, 0).transform;
        GameObject ground = Make("Ground", 0, 0, map);
        ground.GetOrAddComponent<TileLayer>();
        ground.GetOrAddComponent<SortingLayerExposed>();
        Mesh(ground, "Ground_mesh", 1f);
        GameObject water = Make("Water", 0, 0, map);
        water.GetOrAddComponent<TileLayer>();
        water.GetOrAddComponent<SortingLayerExposed>();
        // Two water frames split a 1 s cycle. Frame 1 starts at 0 and frame 2 at 0.5, each lasting
        // 0.5, and both are drawn at 0.6 opacity.
        for (int frame = 0; frame < 2; frame++)
        {
            TileAnimator tile = Mesh(water, "Water_frame" + (frame + 1), 0.6f).GetOrAddComponent<TileAnimator>();
            tile.StartTime = frame * 0.5f;
            tile.Duration = 0.5f;
            tile.TotalAnimationTime = 1f;
        }

        GameObject collision = Make("Collision", 0, 0, map);
        collision.GetOrAddComponent<ObjectLayer>().Color = new Color(0.5f, 0.5f, 1f, 1f);
        // The outer walls frame a 42 by 26 area. North and South at y ±13 span x -21 to 21, and
        // West and East at x ±21 span y -13 to 13; the fence stands alone at (7.5, -4).
        Wall(collision, "NorthWall", 0, 13, 42, 1);
        Wall(collision, "SouthWall", 0, -13, 42, 1);
        Wall(collision, "WestWall", -21, 0, 1, 26);
        Wall(collision, "EastWall", 21, 0, 1, 26);
        Wall(collision, "Fence", 7.5f, -4, 0.5f, 3);

        GameObject decor = Make("Decor", 0, 0, map);
        decor.GetOrAddComponent<GroupLayer>();
        Transform props = Make("Props", 0, 0, decor.transform).transform;
        props.gameObject.GetOrAddComponent<ObjectLayer>().Color = new Color(1f, 1f, 0f, 1f);
        TileObject well = Make("Well", -5, -6, props).GetOrAddComponent<TileObject>();
        well.TileWidth = 1f;
        well.TileHeight = 1f;
        well.TmxFlippingHorizontal = true;
        Make("Pond", 6, 6, props).GetOrAddComponent<CircleObject>();
        Make("Rock", -6, 6, props).GetOrAddComponent<PolygonObject>();
        Make("Path", 0, -4, props).GetOrAddComponent<PolylineObject>();
    }

    static GameObject Mesh(GameObject layer, string name, float opacity)
    {
        GameObject mesh = Make(name, 0, 0, layer.transform);
        // The sorting layer is named after the tile layer object, so Ground meshes use "Ground"
        // and water frames use "Water".
        mesh.AddComponent<MeshRenderer>().sortingLayerName = layer.name;
        mesh.GetOrAddComponent<GPUInstancing>().Opacity = opacity;
        return mesh;
    }

    static void Wall(GameObject layer, string name, float x, float y, float width, float height)
    {
        GameObject wall = Make(name, x, y, layer.transform);
        wall.layer = Obstacles;
        Box(wall, width, height);
        wall.GetOrAddComponent<RectangleObject>();
    }

    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // The parent is set before localPosition so x and y are relative to it; with a null parent
        // they are world coordinates.
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0f);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false, bool on = true)
    {
        // The defaults give a solid, enabled collider; the hit boxes pass trigger true and on
        // false.
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        box.enabled = on;
        return box;
    }

    static void Art(GameObject go, string sprite)
    {
        go.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
    }

    static AnimationClip Clip(string name, float length, string function = null, float time = 0f)
    {
        AnimationClip clip = new AnimationClip { name = name, length = length };
        // A clip gets an event only when it is given a function name. The event then fires at the
        // given time, such as AttackEffects at 0.1 s.
        if (function != null)
        {
            clip.events = new[] { new AnimationEvent { time = time, functionName = function } };
        }
        return clip;
    }

    static ParticleSystem Effect(GameObject go, float duration, float lifetime)
    {
        ParticleSystem effect = go.AddComponent<ParticleSystem>();
        effect.duration = duration;
        effect.startLifetime = lifetime;
        return effect;
    }

    static Transform Panel(string name, GameObject canvas, float x, float y)
    {
        GameObject panel = Make(name, x, y, canvas.transform);
        panel.AddComponent<Image>();
        return panel.transform;
    }

    static Text Label(string name, string text, Transform parent, float x, float y)
    {
        Text label = Make(name, x, y, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static void ButtonObject(string name, string label, Transform parent, float x, float y, UnityAction onClick)
    {
        GameObject button = Make(name, x, y, parent);
        button.AddComponent<Image>();
        button.AddComponent<Button>().onClick.AddListener(onClick);
        Label("Text", label, button.transform, 0, 0);
    }

    // MainMenu.Start sets the slider to the kept volume.
    static Slider SliderObject(string name, Transform parent, float y, UnityAction<float> onChange)
    {
        Slider slider = Make(name, 0, y, parent).AddComponent<Slider>();
        slider.onValueChanged.AddListener(onChange);
        return slider;
    }
}

// Stands in for the fade panel's animation clip: moves the panel's opacity toward clear while the
// animator's Fading bool is set, and toward opaque while it is not.
public class FadeClip : MonoBehaviour
{
    [Tooltip("Seconds a full fade takes")]
    public float seconds = 0.5f;

    private void Update()
    {
        Image image = GetComponent<Image>();
        Color color = image.color;
        // MoveTowards never overshoots its target. With seconds at 0.5 and 0.1 s frames, alpha
        // moves 0.2 per frame, so it goes from 1 to 0 in five frames.
        color.a = Mathf.MoveTowards(color.a, GetComponent<Animator>().GetBool("Fading") ? 0f : 1f, Time.deltaTime / seconds);
        image.color = color;
    }
}
