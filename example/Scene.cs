// The game scene, built as a scene load would: every object, wired as the scene's saved values
// would be, under an inactive root that is activated at the end so that Awake and OnEnable find
// their fields set. Sprites and clips are blank placeholders. The tests build the same scene.
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// Set at the start of Build and read by Factory, so every factory hangs under the scene root.
    /// </summary>
    static Transform root;

    public static GameController Build()
    {
        var rootObject = new GameObject("Scene");
        rootObject.SetActive(false);
        root = rootObject.transform;
        // Camera.main finds the camera by this tag, and Player.Update needs it to turn the pointer
        // into a world point.
        Add<Camera>("Main Camera", root).tag = "MainCamera";

        var game = Add<GameController>("GameController", root);
        // Starts hidden; Player.Update hides it again on each shot.
        game.tutorial = Add<Transform>("Tutorial", root, false).gameObject;

        var grid = game.grid = Add<Grid>("Grid", root);
        grid.transform.position = new Vector3(0, -5);
        grid.blastParticle = Add<ParticleSystem>("Blast", grid.transform);
        grid.iceParticle = Add<ParticleSystem>("IceParticle", grid.transform);
        grid.IceImage = Add<Transform>("Ice", grid.transform).gameObject;
        grid.iceTurnText = Add<Text>("IceTurn", grid.IceImage.transform);
        // These sprite arrays are not public, so they go through Set.
        Set(grid, "x1Sprite", new[] { new Sprite("Zombie1"), new Sprite("Zombie2") });
        Set(grid, "x2Sprite", new[] { new Sprite("ZombieX2") });
        Set(grid, "x3Sprite", new[] { new Sprite("ZombieX3") });

        var player = game.player = Add<Player>("Player", root);
        // Program releases the pointer at (2,-1), five units above this point, so the volley flies
        // straight up: (0,5) normalized is (0,1), times bulletSpeed 10.
        player.transform.position = new Vector3(2, -6);
        player.graphic = Add<SpriteRenderer>("Graphic", player.transform);
        player.bulletHoderTranfroms = Add<Transform>("BulletHolder", player.transform);
        // GetCurrentPlayer reads playerConfigs[currentPlayerIndex], which is 0 here, so this one
        // hero is picked.
        Add<PlayersManager>("PlayersManager", root).playerConfigs = new[] { new PlayerConfig { playerSprite = new Sprite("Hero") } };
        var background = Add<RandomBackground>("Background", root);
        // RandomBackground.Awake fetches this SpriteRenderer and indexes backgrounds with
        // Random.Range(0, Length), so both must be in place before the root is activated; an empty
        // array would throw.
        background.gameObject.AddComponent<SpriteRenderer>();
        background.backgrounds = new[] { new Sprite("Day"), new Sprite("Night") };

        // Created hidden; SkillOne.MoveAuto shows it and CallBack hides it again, and its collider
        // is the shield the bullets meet.
        game.skillOne = Add<SkillOne>("Shield", root, false);
        game.skillOne.gameObject.AddComponent<Collider2D>();
        game.skillOne.transform.position = new Vector3(0, -5.5f);

        // The enemy prefab gets a collider that is not a trigger, while every other box type gets
        // a trigger.
        Factory<EnemeyBoxFactory, Box>(BoxPrefab<EnemyBox>(BoxType.Enemy, false));
        Factory<CoinBoxFactory, Box>(BoxPrefab<CoinBox>(BoxType.Coin, true));
        var bulletBox = BoxPrefab<BulletBox>(BoxType.Bullet, true);
        bulletBox.tag = "BulletBox";
        Factory<BulletBoxFactory, Box>(bulletBox);
        Factory<ChangeDirectionBoxFactory, Box>(BoxPrefab<ChangeDirectionBox>(BoxType.ChangeDirection, true));
        Factory<BoomBoxFactory, Box>(BoxPrefab<BoomBox>(BoxType.Boom, true));
        var laser = BoxPrefab<LaserBox>(BoxType.Laser, true);
        var direction = Add<Transform>("Direction", laser.transform);
        // The ray hangs under Direction and starts hidden, and is handed to the LaserBox through
        // its "ray" field below.
        var ray = Add<LaserRay>("Ray", direction, false);
        ray.Damage = 1;
        ray.gameObject.AddComponent<Collider2D>().isTrigger = true;
        Set(laser, "Direction", direction);
        Set(laser, "ray", ray.gameObject);
        Factory<LaserBoxFactory, Box>(laser);

        // A null parent makes Add return an inactive, unparented object, so the prefab itself
        // never runs; only pooled copies are activated.
        var bullet = Add<Bullet>("Bullet", null, false);
        bullet.gameObject.AddComponent<Rigidbody2D>();
        bullet.gameObject.AddComponent<Collider2D>();
        bullet.gameObject.layer = LayerMask.NameToLayer("Bullet");
        Factory<BulletFactory, Bullet>(bullet);
        var hitEffect = Add<HitEnemyEffect>("HitEffect", null, false);
        hitEffect.mParticle = hitEffect.gameObject.AddComponent<ParticleSystem>();
        // HitEnemyEffect waits one particle duration before it deactivates, so each hit effect
        // goes back to its pool after 0.3 seconds.
        hitEffect.mParticle.main.duration = 0.3f;
        Factory<HitEnemyEffectFactory, HitEnemyEffect>(hitEffect);
        var deadParticle = Add<EnemyDeadParticle>("DeadParticle", null, false);
        deadParticle.mParticle = deadParticle.gameObject.AddComponent<ParticleSystem>();
        deadParticle.numberText = Add<Text>("Number", deadParticle.transform);
        Factory<EnemyDeadParticleFactory, EnemyDeadParticle>(deadParticle);

        var sound = Add<GamePlaySound>("GamePlaySound", root);
        sound.gameObject.AddComponent<AudioSource>();
        // GetFields returns only public fields, so each public AudioClip field gets a half-second
        // placeholder named after itself, and any private clip field is left unset.
        foreach (var field in typeof(GamePlaySound).GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(sound, new AudioClip(field.Name, 0.5f));
        }

        sound.hitSoundParent = SoundPool("HitSounds", sound.transform, 3);
        sound.laserSoundParent = SoundPool("LaserSounds", sound.transform, 2);
        Add<BackGroundMusic>("BackGroundMusic", root).gameObject.AddComponent<AudioSource>();

        var greatText = Add<GreatText>("GreatText", root);
        // Three Praise images sit under GreatText.
        for (int i = 0; i < 3; i++) Add<Image>("Praise", greatText.transform);
        greatText.good = new Sprite("Good");
        greatText.cool = new Sprite("Cool");
        greatText.awesome = new Sprite("Awesome");
        greatText.divine = new Sprite("Divine");
        greatText.easeIn = Ease.OutBack;

        game.playerSayText = Add<PlayerSayText>("PlayerSayText", root);
        game.playerSayText.sayText = Add<Text>("Say", game.playerSayText.transform, false);
        var continueDialog = game.continueDialog = Add<ContinueDialog>("ContinueDialog", root, false);
        continueDialog.continueButton = MakeButton("Continue", continueDialog.transform, out _);
        continueDialog.noButton = MakeButton("No", continueDialog.transform, out _);
        continueDialog.content = Add<Transform>("Content", continueDialog.transform);
        continueDialog.failLoadText = Add<Text>("FailLoad", continueDialog.transform).gameObject;
        game.totalDialog = Add<TotalDialog>("TotalDialog", root, false);
        game.totalDialog.scoreText = Add<Text>("Score", game.totalDialog.transform);
        game.totalDialog.goldText = Add<Text>("Gold", game.totalDialog.transform);

        game.speedButton = MakeButton("Speed", root, out _);
        game.callBackButton = MakeButton("Recall", root, out _);
        // The Image that MakeButton added to the Recall button becomes the private
        // callBulletImage.
        Set(game, "callBulletImage", game.callBackButton.GetComponent<Image>());
        // The button's Label text goes straight into the game's coin text field through the out
        // argument.
        game.skillOneButton = MakeButton("SkillOne", root, out game.skillOneCoinText);
        game.skillTwoButton = MakeButton("SkillTwo", root, out game.skillTwoCoinText);

        // Left and right walls at x = -3.5 and 3.5 and a top wall at y = 5.5, each tagged Wall.
        foreach (var wall in new[] { new Vector3(-3.5f, 0), new Vector3(3.5f, 0), new Vector3(0, 5.5f) })
        {
            var collider = Add<Collider2D>("Wall", root);
            collider.tag = "Wall";
            collider.transform.position = wall;
        }

        game.bottomChecker = Add<BottomCheckCollision>("BottomCheck", root);
        game.bottomChecker.gameObject.AddComponent<Collider2D>().isTrigger = true;
        game.bottomCheckBulletBack = Add<CheckBulletBack>("BulletBack", root);
        // Program touches the bullet against this trigger to end its flight.
        game.bottomCheckBulletBack.gameObject.AddComponent<Collider2D>().isTrigger = true;

        rootObject.SetActive(true);
        return game;
    }

    /// <summary>A new object under parent (a lone, inactive prefab when parent is null) holding T.</summary>
    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        var gameObject = new GameObject(name);
        // An object is active only when asked and when it has a parent; with parent null it is a
        // prefab and stays inactive whatever active says.
        gameObject.SetActive(active && parent != null);
        gameObject.transform.SetParent(parent, false);
        // Every GameObject already holds a Transform, so asking for Transform returns that one
        // instead of adding a second.
        return gameObject.GetComponent<T>() ?? gameObject.AddComponent<T>();
    }

    /// <summary>Sets a serialized field, private ones of base classes too.</summary>
    public static void Set(object target, string name, object value)
    {
        FieldInfo field = null;
        // A private field of a base class is not found through the derived type, so the loop
        // climbs BaseType; "prefab", declared in PoolFactory<T>, is missed on EnemeyBoxFactory and
        // found on PoolFactory<Box>. A name that no class declares runs past object to a null type
        // and throws.
        for (var type = target.GetType(); field == null; type = type.BaseType)
        {
            field = type.GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        field.SetValue(target, value);
    }

    static T BoxPrefab<T>(BoxType type, bool trigger) where T : Box
    {
        // An inactive prefab with no parent; its Graphic and a hidden Ice child are added below
        // it.
        var box = Add<T>(typeof(T).Name, null);
        box.gameObject.AddComponent<Collider2D>().isTrigger = trigger;
        box.BoxType = type;
        box.Graphic = Add<SpriteRenderer>("Graphic", box.transform);
        box.Ice = Add<Transform>("Ice", box.transform, false).gameObject;
        // Only enemy boxes get the health text.
        if (box is EnemyBox) Set(box, "healthText", Add<Text>("Health", box.transform));
        return box;
    }

    static TFactory Factory<TFactory, T>(T prefab) where TFactory : PoolFactory<T> where T : Component
    {
        var factory = Add<TFactory>(typeof(TFactory).Name, root);
        Set(factory, "prefab", prefab);
        return factory;
    }

    static Transform SoundPool(string name, Transform parent, int size)
    {
        var pool = Add<Transform>(name, parent);
        // Each pooled source gets a placeholder clip named after its pool.
        for (int i = 0; i < size; i++) Add<AudioSource>("Source", pool).clip = new AudioClip(name, 0.5f);
        return pool;
    }

    static Button MakeButton(string name, Transform parent, out Text label)
    {
        var button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        label = Add<Text>("Label", button.transform);
        return button;
    }
}
