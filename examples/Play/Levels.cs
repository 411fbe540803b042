// The example's levels: what a scene of the game holds, under the names that the scripts look up.
using UnityEngine;
using Side = PlayerBehaviour.PlayerSide;

public static class Levels
{
    /// <summary>
    /// Only stores the two builders. A builder runs when a requested load is acted on at the end of
    /// a frame, and every Awake of the objects it makes waits until it returns, so fields set right
    /// after AddComponent are in place by then.
    /// </summary>
    public static void Register()
    {
        Application.AddLevel("gameplay", Gameplay);
        // The restart level holds just this object, since loading a level kills every root object
        // not kept by DontDestroyOnLoad.
        Application.AddLevel("restart", () => Make("GetBackToGameplay", 0, 0).AddComponent<GetBackToGameplay>());
    }

    static void Gameplay()
    {
        // The camera is a child of the container, and both sit at the origin, so moving the
        // container carries the camera with it.
        GameObject container = Make("CameraContainer", 0, 0);
        GameObject camera = Make("Main Camera", 0, 0, container.transform);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().orthographicSize = CameraContainerBehaviour.DEFAULT_SCALE;
        camera.AddComponent<AudioListener>();
        camera.AddComponent<CameraShakes>();
        camera.AddComponent<CameraBounds>();
        container.AddComponent<CameraContainerBehaviour>();

        GameObject audio = Make("AudioManager", 0, 0);
        // Takes the first WAV under Resources/Music in path order; an empty folder makes the index
        // throw.
        audio.AddComponent<AudioSource>().clip = Resources.LoadAll<AudioClip>("Music")[0];
        GameObject sound = Prefab("Sound");
        sound.AddComponent<AudioSource>();
        audio.AddComponent<AudioManager>().soundPrefab = sound;

        GameObject sheet = Make("Sheet", 0, 0);
        sheet.AddComponent<Animator>().enabled = false;
        sheet.AddComponent<BehaviourWhichPlaysSoundsAndNothingMore>();
        Make("GameFlow", 0, 0).AddComponent<GameFlow>().sheet = sheet.transform;
        Make("TurnManager", 0, 0).AddComponent<TurnManager>();
        Make("Players", 0, 0).AddComponent<Players>().checkmatePrefab = Prefab("Checkmate", typeof(SpriteRenderer));
        FootShotGenerator shots = Make("FootShotGenerator", 0, 0).AddComponent<FootShotGenerator>();
        shots.footShotPrefabLeft = FootShotPrefab("FootShotLeft");
        shots.footShotPrefabRight = FootShotPrefab("FootShotRight");
        BloodPuddleGenerator blood = Make("BloodPuddleGenerator", 0, 0).AddComponent<BloodPuddleGenerator>();
        blood.puddlePrefab = Prefab("Puddle", typeof(SpriteRenderer), typeof(BloodPuddle));
        // A mask with only the Floor layer's bit set: with Floor listed as layer 8, 1 << 8 gives
        // 256.
        blood.leaveBloodOn = 1 << LayerMask.NameToLayer("Floor");
        Make("HumansAnimatorsController", 0, 0).AddComponent<HumansAnimatorsController>();
        Make("HealthDependedGameObjectsManager", 0, 0).AddComponent<HealthDependedGameObjectsManager>();

        // Left has x = -1 and right has x = 1, so each position below that is scaled by x mirrors
        // the two players about x = 0.
        Player("PlayerLeft", Side.LEFT, -1, KeyCode.A, KeyCode.S);
        Player("PlayerRight", Side.RIGHT, 1, KeyCode.K, KeyCode.L);

        GameObject keys = Make("Keys", 0, 3);
        KeysManager keysManager = keys.AddComponent<KeysManager>();
        // While disabled, KeysManager still gets its Awake but gets no Start or Update until
        // something enables it.
        keysManager.enabled = false;
        keysManager.fullColor = new Color(1, 1, 1, 1);
        keysManager.semiColor = new Color(1, 1, 1, 0.5f);
        keysManager.keys = new[] { Key(keys, KeyCode.A, false, Side.LEFT), Key(keys, KeyCode.S, true, Side.LEFT),
                                   Key(keys, KeyCode.K, false, Side.RIGHT), Key(keys, KeyCode.L, true, Side.RIGHT) };

        // The arguments after the parent are layer, width and height: the top is a 14 x 0.5 box on
        // LegsBlocker centred at y = 0.25, spanning x -7 to 7 and y 0 to 0.5.
        GameObject top = Make("TableTop", 0, 0.25f, null, "LegsBlocker", 14, 0.5f);
        top.AddComponent<ShakeControl>();
        top.AddComponent<ShakeOnTouch>().layersNamesToReact = new[] { "Legs" };
        Make("TableBottom", 0, -2.45f, null, "LegsBlocker", 14, 0.5f).AddComponent<PlaySomethingOnLegTouch>().clipName = "kickTable";
        Make("Floor", 0, -1.75f, null, "Floor", 14, 2.5f).AddComponent<SpriteRenderer>();

        // Added last; like every enabled behaviour here, its first Start and Update come on the
        // frame after the level is built.
        Make("AnimationClips", 0, 0).AddComponent<AnimationClips>();
    }

    // A player at side x = -1 (left) or 1 (right): its main leg, whose foot shoots, and its character, the leg that can be hit.
    static void Player(string name, Side side, float x, KeyCode raise, KeyCode shoot)
    {
        GameObject player = Make(name, 0, 0);
        // The leg stands at x = ±4, y = -2. Its feet start on the leg's origin, and AnimationClips
        // lifts them by 0.9 times the leg animator's height.
        GameObject leg = Make("leg", 4 * x, -2, player.transform);
        leg.AddComponent<Animator>();
        GameObject feet = Make("feet", 0, 0, leg.transform, "LegsDefence", 0.3f, 0.3f);
        feet.transform.localRotation = Quaternion.Euler(0, 0, -19.3f * x);
        feet.AddComponent<SpriteRenderer>();

        // The hit box, 0.6 x 2.5 on LegsHealth, sits at x = ±5, y = -1.25, so the feet one unit
        // lower land at world y = -2.25.
        GameObject character = Make("character", 5 * x, -1.25f, player.transform, "LegsHealth", 0.6f, 2.5f);
        character.AddComponent<Animator>();
        Make("calf", 0, 0, character.transform).AddComponent<SpriteRenderer>();
        Make("feet", 0, -1, character.transform).AddComponent<SpriteRenderer>();
        SecondLegController second = character.AddComponent<SecondLegController>();
        second.brokenFeetPrefab = Prefab("BrokenFeet", typeof(SpriteRenderer));
        GameObject particles = Prefab("BloodParticles", typeof(SpriteRenderer), typeof(BloodParticlesOrdering));
        // All three effects share one particles prefab; bloodCount rises 10, 20, 30 as
        // animatorSpeed falls 0.9, 0.7, 0.5.
        second.damageEffects = new[] { Effect(10, 0.9f, particles), Effect(20, 0.7f, particles), Effect(30, 0.5f, particles) };

        PlayerBehaviour behaviour = player.AddComponent<PlayerBehaviour>();
        behaviour.side = side;
        behaviour.raiseButton = raise;
        behaviour.shootButton = shoot;
        behaviour.mainLegController = leg.AddComponent<MainLegController>();
        behaviour.characterController = second;
        behaviour.stretchPartPrefab = Prefab("StretchPart");
        // The parts are children of the inactive prefab, so they are not live either, and
        // Instantiate copies them along with it.
        foreach (string part in new[] { "top", "middle", "bottom" })
            Make(part, 0, 0, behaviour.stretchPartPrefab.transform).AddComponent<SpriteRenderer>();
        behaviour.stretchPartPrefab.AddComponent<StretchPartBehaviour>();

        // The enum's name makes HumanLEFT and HumanRIGHT; AnimationClips sends ForceTurnSwap to
        // the ThisIsHuman whose side matches the attacker.
        GameObject human = Make("Human" + side, 6 * x, 0);
        human.AddComponent<Animator>();
        human.AddComponent<ThisIsHuman>().side = side;

        GameObject wounded = Make("Wounded" + side, 5 * x, 1);
        wounded.AddComponent<SpriteRenderer>();
        HealthDependedGameObject healthDepended = wounded.AddComponent<HealthDependedGameObject>();
        healthDepended.side = side;
        healthDepended.hpFrom = 1;
        healthDepended.hpTo = 2;
    }

    static GameObject FootShotPrefab(string name)
    {
        // The Rigidbody2D makes each physics step move a copied shot and test its box against
        // every other enabled box.
        GameObject prefab = Prefab(name, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(FootShot));
        prefab.GetComponent<BoxCollider2D>().size = new Vector2(0.3f, 0.3f);
        return prefab;
    }

    static SecondLegController.DamageEffect Effect(int bloodCount, float animatorSpeed, GameObject particles)
    {
        return new SecondLegController.DamageEffect { bloodRadius = 1, bloodCount = bloodCount, spriteToSwap = new Sprite(),
            flyingPieceSprite = new Sprite(), particlesPrefab = particles, animatorSpeed = animatorSpeed };
    }

    static KeysManager.InputKey Key(GameObject keys, KeyCode keyCode, bool hideOnTurn, Side side)
    {
        return new KeysManager.InputKey { keyCode = keyCode, hideOnTurn = hideOnTurn, whichOne = side,
            renderer = Make("key " + keyCode, 0, 0, keys.transform).AddComponent<SpriteRenderer>() };
    }

    static GameObject Make(string name, float x, float y, Transform parent = null, string layer = null, float width = 0, float height = 0)
    {
        GameObject made = new GameObject(name);
        // The parent is set first, so x and y end up local to it; the world pose that the parent
        // setter keeps is overwritten on the next line.
        made.transform.parent = parent;
        made.transform.localPosition = new Vector3(x, y, 0);
        if (layer != null)
        {
            made.layer = LayerMask.NameToLayer(layer);
            made.AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        }
        return made;
    }

    // Prefabs are kept inactive: they get no message and are not found; Instantiate gives active copies.
    static GameObject Prefab(string name, params System.Type[] components)
    {
        GameObject prefab = new GameObject(name);
        prefab.SetActive(false);
        foreach (System.Type type in components)
            prefab.AddComponent(type);
        return prefab;
    }
}
