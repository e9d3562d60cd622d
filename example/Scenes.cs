// The game's two scenes, built in code as the engine would load them from its scene files: the smallest that
// let every job run. Public so that the tests build the same scenes.
using System;
using UnityEngine;

public static class Scenes
{
    /// <summary>
    /// Sample rate of every clip that Clip builds; together with Measure it turns a count of
    /// measures into samples.
    /// </summary>
    public const int Frequency = 44100;
    /// <summary>
    /// Seconds in one measure, so one measure is round(1.714 × 44100) = 75587 samples.
    /// </summary>
    public const float Measure = 1.714f;

    // Registers both scenes with the engine stand-in; loaded is told each scene's name once it is built.
    public static void Register(Action<string> loaded)
    {
        Engine.AddScene("Menu", () => { Menu(); loaded("Menu"); });
        Engine.AddScene("Game", () => { Game(); loaded("Game"); });
    }

    public static void Menu()
    {
        new GameObject("Menu").AddComponent<SwitchLevel>().m_level = "Game";
    }

    // Three lanes at y = 2, 0 and -2 run from x = 6 to the end wall at x = -6.
    public static void Game()
    {
        // Spans x from -8 to 8 and y from -5 to 5, with a 1600 by 1000 pixel sprite at 100 pixels
        // to a unit.
        Place(new GameObject("Background"), 0, 0, 16, 10).AddComponent<BackgroundColor>().m_colors =
            new[] { new Color(1, 0, 0, 1), new Color(0, 1, 0, 1), new Color(0, 0, 1, 1) };
        Place(new GameObject("ProgressBar"), 0, 4.8f, 4, 0.2f).AddComponent<ProgressBar>();
        Place(new GameObject("DJ_platine"), 0, -4.5f, 2, 1).AddComponent<Deformer>();
        Place(new GameObject("FloatingPlateforme"), 4, -4, 2, 0.5f).AddComponent<FloatingPlateforme>();
        // Its box spans x from -6.5 to -5.5 over the full height, so it stands across all three
        // lanes.
        Box(new GameObject("EndWall"), "EndWall", -6, 0, 1, 10);
        Platform("Plateforme", 0, 4, MusicManager.Music_State.State_Groove, new Vector3(0, 2, 0));
        Platform("Plateforme disco", 3, -4, MusicManager.Music_State.State_Disco, new Vector3(3, -2, 0));
        Globe globe = Box(new GameObject("Globe"), "Globe", -2, 0, 1, 1).AddComponent<Globe>();
        globe._Activate = true;
        globe._inflatedSprite = new Sprite(150, 150);
        // Awake runs inside AddComponent, so a script's Awake sees only what was built before it.
        // Fields set after AddComponent, as on the manager below, are in place by Start on the
        // first frame.
        for (int i = 1; i <= 10; i++)
            Text("Text (" + i + ")", 0, 0).gameObject.AddComponent<ScoreScript>();

        var manager = new GameObject("GameManager");
        GameManagerScript game = manager.AddComponent<GameManagerScript>();
        game.movingTranslation = -2;
        game.level1Spawn = new Vector3[0];
        game.TimeText = Text("Lives", -6, 4.5f);
        game.endText = Text("End", 0, 0);
        FishManager fish = manager.AddComponent<FishManager>();
        // A prefab stays outside the scene, so it gets no messages and no tag search finds it.
        // Instantiate clones copy these fields, so the clones share the three sprites.
        fish.fishPrefab = Box(Engine.Prefab("Fish"), "Fish", 0, 0, 1, 1);
        FishScript fishScript = fish.fishPrefab.AddComponent<FishScript>();
        fishScript.fish1 = new Sprite(100, 100);
        fishScript.fish2 = new Sprite(100, 100);
        fishScript.fish3 = new Sprite(100, 100);
        fish.sharkPrefab = Box(Engine.Prefab("Shark"), "Shark", 0, 0, 1, 1);
        fish.sharkPrefab.AddComponent<SharkScript>();
        fish.posStart1GO = Place(new GameObject("Start 1"), 6, 2, 0, 0);
        fish.posStart2GO = Place(new GameObject("Start 2"), 6, 0, 0, 0);
        fish.posStart3GO = Place(new GameObject("Start 3"), 6, -2, 0, 0);
        manager.AddComponent<PlateformManager>();
        manager.AddComponent<GlobeManager>();
        manager.AddComponent<ScoreManager>().scoreText = Text("Score", 4, 4.5f);
        MusicManager music = manager.AddComponent<MusicManager>();
        // Both sources are on one object, and GetComponent<AudioSource> returns m_source because
        // it was added first.
        music.m_source = manager.AddComponent<AudioSource>();
        music.m_scratchSource = manager.AddComponent<AudioSource>();
        // A 16-measure clip is round(16 × 1.714 × 44100) = 1209398 samples, about 27.4 seconds.
        // The half-measure scratch is 37794 samples.
        music.m_clipEmpty = Clip("empty", 16);
        music.m_clipGroove = Clip("groove", 16);
        music.m_clipHipHop = Clip("hiphop", 16);
        music.m_clipDisco = Clip("disco", 16);
        music.m_scratch = Clip("scratch", 0.5f);

        var eel = new GameObject("Anguille");
        for (int i = 0; i < 3; i++)
            Place(new GameObject("Part " + i), -4 - i, -3, 1, 0.5f).transform.SetParent(eel.transform);
        Anguille anguille = eel.AddComponent<Anguille>();
        // Right 3, up 1, left 3, down 1: the moves add up to zero, so the path ends where it
        // began.
        anguille._target_2.Add(new Anguille.Displacement { Direction = new Vector3(1, 0, 0), Distance = 3 });
        anguille._target_2.Add(new Anguille.Displacement { Direction = new Vector3(0, 1, 0), Distance = 1 });
        anguille._target_2.Add(new Anguille.Displacement { Direction = new Vector3(-1, 0, 0), Distance = 3 });
        anguille._target_2.Add(new Anguille.Displacement { Direction = new Vector3(0, -1, 0), Distance = 1 });
        eel.AddComponent<RaltaBex>();
    }

    // At (x, y), with a blank sprite of the given size in units when it has one.
    static GameObject Place(GameObject gameObject, float x, float y, float width, float height)
    {
        gameObject.transform.position = new Vector3(x, y, 0);
        if (width > 0)
            gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite(width * 100, height * 100);
        return gameObject;
    }

    static GameObject Box(GameObject gameObject, string tag, float x, float y, float width, float height)
    {
        gameObject.tag = tag;
        // The box has the sprite's size in units, so triggers fire where the sprites overlap.
        Place(gameObject, x, y, width, height).AddComponent<BoxCollider2D>().size = new Vector2(width, height);
        return gameObject;
    }

    // Its path goes from (x, y) to the target and back.
    static void Platform(string name, float x, float y, MusicManager.Music_State type, Vector3 target)
    {
        Mover mover = Box(new GameObject(name), "Plateform", x, y, 2, 0.5f).AddComponent<Mover>();
        mover._Type = type;
        mover._target.Add(target);
    }

    static TextMesh Text(string name, float x, float y) => Place(new GameObject(name), x, y, 0, 0).AddComponent<TextMesh>();

    static AudioClip Clip(string name, float measures) =>
        AudioClip.Create(name, Mathf.RoundToInt(measures * Measure * Frequency), 1, Frequency, false);
}
