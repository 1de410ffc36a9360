using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part: builds in code what the arena scene and its prefabs hold in Unity.
/// </summary>
public class Arena
{
    public GameManager gameManager;
    public DragonController dragonController;
    public FinishMatchController finishController;
    public Cannon cannon;
    public PlayerController[] contestants;
    public Button playButton;
    public Button rematchButton;
    public GameObject candy;
    public GameObject bomb;
    public GameObject splash;
    public AngelWing angelWing;

    public static Arena Build(int seed)
    {
        Engine.Reset();
        // Seeding here makes every later Random draw, in these builders and in the scripts, repeat
        // for the same seed.
        Random.InitState(seed);
        // These flags are static, so they would otherwise keep the values left by a previous
        // arena.
        GameManager.isGameStart = false;
        GameManager.isPause = true;
        Arena arena = new Arena();

        // The ground is 1 thick and centred at y = -0.5, so its top is y = 0.
        Box(Make("Ground", new Vector3(0, -0.5f, 0)), new Vector3(40, 1, 40));
        // The cube is 1.5 tall and centred at y = 0.75, so it rests on the ground top.
        Box(Make("Cube", new Vector3(4, 0.75f, 0)), new Vector3(1.5f, 1.5f, 1.5f));
        GameObject deadZone = Make("DeadZone", new Vector3(0, -6, 0));
        // The trigger spans 200 by 200, far wider than the 40 by 40 ground, and fills y = -7 to
        // -5, so anything falling off any edge passes through it.
        Box(deadZone, new Vector3(200, 2, 200)).isTrigger = true;
        deadZone.AddComponent<DeadZone>();
        arena.angelWing = Make("AngelWing", new Vector3(-2, 3, 18)).AddComponent<AngelWing>();
        Make("Candle", new Vector3(6, 0, 18)).AddComponent<Candle>();
        Make("Cloud", new Vector3(0, 8, 25)).AddComponent<Cloud>();

        // Index i holds player number i + 1; gameManager.players is filled below in the same
        // order.
        arena.contestants = new PlayerController[]
        {
            Contestant<PlayerController>("Player 1", "Player", 1, new Vector3(-3, 0.56f, -3)),
            Contestant<PlayerController>("Player 2", "Player", 2, new Vector3(3, 0.56f, -3)),
            Contestant<Agent>("Agent 1", "Agent", 3, new Vector3(-3, 0.56f, 3)),
            Contestant<Agent>("Agent 2", "Agent", 4, new Vector3(3, 0.56f, 3))
        };

        GameManager gameManager = Make("GameManager", Vector3.zero).AddComponent<GameManager>();
        arena.gameManager = gameManager;
        gameManager.players = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            gameManager.players[i] = arena.contestants[i].gameObject;
        }
        gameManager.menuCamera = Make("Menu Camera", Vector3.zero);
        gameManager.menuCamera.AddComponent<Camera>();
        gameManager.endGameCamera = Make("End Camera", Vector3.zero);
        gameManager.endGameCamera.AddComponent<Camera>();
        gameManager.menuCanvas = Make("Menu Canvas", Vector3.zero).AddComponent<Canvas>();
        gameManager.playButton = Make("Play", Vector3.zero, gameManager.menuCanvas.transform);
        arena.playButton = gameManager.playButton.AddComponent<Button>();
        arena.playButton.onClick.AddListener(gameManager.PlayClickButton);
        // The button is parented to the end camera, so hiding that camera below also takes the
        // button out of the active hierarchy.
        arena.rematchButton = Make("Rematch", Vector3.zero, gameManager.endGameCamera.transform).AddComponent<Button>();
        arena.rematchButton.onClick.AddListener(gameManager.Rematch);
        gameManager.endGameCamera.SetActive(false);
        gameManager.inGameCanvas = Make("In-Game Canvas", Vector3.zero).AddComponent<Canvas>();
        // The in-game canvas starts disabled, like the Ready text below.
        gameManager.inGameCanvas.enabled = false;
        gameManager.timeText = Make("Time", Vector3.zero, gameManager.inGameCanvas.transform).AddComponent<Text>();
        gameManager.scoresText = new Text[4];
        for (int i = 0; i < 4; i++)
        {
            gameManager.scoresText[i] = Make("Score " + (i + 1), Vector3.zero, gameManager.inGameCanvas.transform).AddComponent<Text>();
        }
        gameManager.readyText = Make("Ready", Vector3.zero, gameManager.inGameCanvas.transform);
        gameManager.readyText.AddComponent<Text>();
        gameManager.readyText.AddComponent<AudioSource>();
        gameManager.readyText.SetActive(false);

        arena.dragonController = Make("Dragon Controller", Vector3.zero).AddComponent<DragonController>();
        arena.dragonController.dragonCameraAnim = Make("Dragon Camera", Vector3.zero).AddComponent<Animator>();
        // Depth -2 puts this camera below the other cameras here, which stay at the default depth
        // of 0.
        arena.dragonController.dragonCameraAnim.gameObject.AddComponent<Camera>().depth = -2;
        arena.dragonController.dragonAnim = Make("Dragon", new Vector3(0, -2.46f, 15)).AddComponent<Animator>();
        arena.dragonController.dragonAnim.transform.localScale = new Vector3(150, 150, 150);
        gameManager.dragonController = arena.dragonController;

        arena.finishController = Make("Podium", new Vector3(0, 0, -30)).AddComponent<FinishMatchController>();
        arena.finishController.RankingPosition = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // x = i * 2 - 3 gives -3, -1, 1, 3 and y = 1 - i * 0.3 gives 1, 0.7, 0.4, 0.1,
            // relative to the podium, so first place stands highest.
            arena.finishController.RankingPosition[i] = Make("Place " + (i + 1), new Vector3(i * 2 - 3, 1 - i * 0.3f, 0), arena.finishController.transform);
        }
        gameManager.finishController = arena.finishController;

        arena.candy = Item<Candy>("Candy", 0.4f);
        // The template is inactive, so tag searches skip it, while active copies keep the tag and
        // are found.
        arena.candy.tag = "Item";
        Candy candy = arena.candy.GetComponent<Candy>();
        Make("Halo", Vector3.zero, arena.candy.transform).AddComponent<Light>();
        // Four materials and four halo colours share the same indices.
        candy.candayMaterials = new Material[] { new Material("Red"), new Material("Green"), new Material("Blue"), new Material("Yellow") };
        candy.haloColors = new Color[] { new Color(1, 0, 0), new Color(0, 1, 0), new Color(0, 0, 1), new Color(1, 1, 0) };
        arena.bomb = Item<Bomb>("Bomb", 0.5f);
        arena.splash = Item<Splash>("Splash", 0.5f);

        arena.cannon = Make("Cannon", new Vector3(0, 5, 19)).AddComponent<Cannon>();
        arena.cannon.transform.rotation = Quaternion.Euler(0, 180, 0);
        // There is one probability entry per item, in the same order: candy 6, bomb 2, splash 2.
        arena.cannon.items = new Rigidbody[] { arena.candy.GetComponent<Rigidbody>(), arena.bomb.GetComponent<Rigidbody>(), arena.splash.GetComponent<Rigidbody>() };
        arena.cannon.probability = new float[] { 6, 2, 2 };
        arena.cannon.delayTime = 1f;

        // Blank placeholders for the art of the pick-up light and the smoke.
        Resources.Add("FX_LightPickItem", Make("FX_LightPickItem", Vector3.zero));
        Resources.Add("Custom_Smoke", Make("Custom_Smoke", Vector3.zero));
        GameObject explosion = Make("Custom_GroundExplosion", Vector3.zero);
        explosion.AddComponent<Explosion>();
        explosion.AddComponent<SphereCollider>().radius = 2f;
        explosion.GetComponent<SphereCollider>().isTrigger = true;
        Resources.Add("Custom_GroundExplosion", explosion);
        GameObject stickyArea = Make("Custom_Splash", Vector3.zero);
        stickyArea.AddComponent<Splash_Explosion>();
        // A flat 3 by 0.3 by 3 trigger, so the sticky area spreads over the ground rather than
        // upward.
        Box(stickyArea, new Vector3(3, 0.3f, 3)).isTrigger = true;
        Resources.Add("Custom_Splash", stickyArea);
        return arena;
    }

    /// <summary>
    /// A null parent leaves the object at the root.
    /// </summary>
    static GameObject Make(string name, Vector3 localPosition, Transform parent = null)
    {
        GameObject obj = new GameObject(name);
        // SetParent keeps the world position, so the local position is set afterwards to place the
        // object relative to its parent.
        obj.transform.SetParent(parent);
        obj.transform.localPosition = localPosition;
        return obj;
    }

    static BoxCollider Box(GameObject obj, Vector3 size)
    {
        BoxCollider box = obj.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    /// <summary>
    /// Builds one contestant body with its collider, rigidbody, hidden child objects and shared
    /// tuning; T picks the player or agent script.
    /// </summary>
    static PlayerController Contestant<T>(string name, string tag, int number, Vector3 position) where T : PlayerController, new()
    {
        GameObject body = Make(name, position);
        body.tag = tag;
        // The body is 1.12 tall, so the 0.56 height of each start position puts its bottom on the
        // ground top at y = 0.
        Box(body, new Vector3(0.7f, 1.12f, 0.7f));
        T contestant = body.AddComponent<T>();
        contestant.rb = body.AddComponent<Rigidbody>();
        contestant.PlayerNumber = number;
        // Speed starts equal to the maximum.
        contestant.maxSpeed = 4f;
        contestant.speed = 4f;
        contestant.jumpHeight = 5f;
        contestant.MaxStunTime = 2f;
        contestant.model = Make(name + " Model", Vector3.zero, body.transform);
        contestant.anim = contestant.model.AddComponent<Animator>();
        contestant.stunFX = Make("Stun", new Vector3(0, 1, 0), body.transform);
        contestant.stunFX.AddComponent<Stun>();
        contestant.stunFX.SetActive(false);
        contestant.PlayerName = Make(name + " Name", new Vector3(0, 1.5f, 0), body.transform);
        contestant.PlayerName.SetActive(false);
        return contestant;
    }

    // An inactive template for the cannon.
    static GameObject Item<T>(string name, float size) where T : ItemController, new()
    {
        GameObject item = Make(name, Vector3.zero);
        Box(item, new Vector3(size, size, size));
        T controller = item.AddComponent<T>();
        controller.rb = item.AddComponent<Rigidbody>();
        controller.rb.useGravity = false;
        controller.model = Make(name + " Model", Vector3.zero, item.transform);
        controller.model.AddComponent<MeshRenderer>();
        // The item is made inactive last, after its children exist; copies made by Instantiate
        // keep activeSelf, so they start inactive too.
        item.SetActive(false);
        return item;
    }
}
