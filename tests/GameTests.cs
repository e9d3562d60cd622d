/*
 * Drives the game scene through Play and checks its rules: swimmer waves on ticks, the effects of
 * each clip on swimmers, platforms and globe, scoring and lives at the end wall and at obstacles,
 * the capped popup pool, the end screen, background and sway animation, and the eel's path. Each
 * test loads a fresh scene with Play.Game, then advances time with Play.Run or Engine.Frame and
 * reads scene objects found by name or tag. Where spawns matter, the seed is set before Play.Game
 * so that every run produces the same waves.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Ticks fall about every 1.714 s after the game scene loads: 1.71, 3.43, 5.14, 6.86, 8.57, 10.28 ...
public class GameTests
{
    /// <summary>
    /// Tint a platform or globe shows after its key is pressed and before the next tick switches
    /// the clip; it is compared exactly, so all four channels must match.
    /// </summary>
    static readonly Color Dimmed = new Color(0.3f, 0.3f, 0.3f, 0.8f);

    /// <summary>
    /// Fish come before sharks; tests compare these arrays by length, by reference and by position.
    /// </summary>
    static GameObject[] Swimmers() => GameObject.FindGameObjectsWithTag("Fish").Concat(GameObject.FindGameObjectsWithTag("Shark")).ToArray();

    /// <summary>
    /// For a rotation about z only, the quaternion is (0, 0, sin θ/2, cos θ/2), so doubling the
    /// atan2 gives θ; for 10° the atan2 is 5° in radians and the result is 10.
    /// </summary>
    static float Angle(Transform transform) => 2 * MathF.Atan2(transform.rotation.z, transform.rotation.w) * 180 / MathF.PI;

    [Fact]
    public void EveryFourthTickEachLaneGetsNothingASharkOrAFish()
    {
        // Seeding before the scene loads fixes which lanes the first wave fills.
        UnityEngine.Random.InitState(3);
        Play.Game();
        // 6.8 s is just before the fourth tick at 6.86, so the first three ticks spawn nothing.
        Play.Run(6.8f);
        Assert.Empty(Swimmers());
        Play.Run(0.4f);
        GameObject[] wave = Swimmers();
        Assert.NotEmpty(wave);
        // Every swimmer of a new wave starts at x = 4.
        Assert.All(wave, swimmer => Assert.Equal(4, swimmer.transform.position.x));
        // Distinct y values mean at most one swimmer per lane.
        Assert.Equal(wave.Length, wave.Select(swimmer => swimmer.transform.position.y).Distinct().Count());
        // The first set is the superset: every y must be one of the three lanes 2, 0 and -2.
        Assert.Subset(new[] { 2f, 0f, -2f }.ToHashSet(), wave.Select(swimmer => swimmer.transform.position.y).ToHashSet());
        // At 12.3 s, ticks five to seven have passed without adding or removing a swimmer.
        Play.Run(5.1f);
        Assert.Equal(wave.Length, Swimmers().Length);
        Play.Run(1.7f);
        // At 14 s the eighth tick at 13.71 has spawned the next wave.
        Assert.True(Swimmers().Length > wave.Length);
    }

    [Fact]
    public void DiscoReversesTheSwimmersAndStopsSpawningOtherClipsRestore()
    {
        UnityEngine.Random.InitState(3);
        Play.Game();
        // Z pressed at 7 s, just after the fourth tick's wave, takes effect on the fifth tick.
        Play.Run(7.2f, "Z@7");
        GameObject[] wave = Swimmers();
        Play.Run(1.7f);
        // Under disco the one tick at 8.57 moves each swimmer right, from 4 to 6.
        Assert.All(wave, swimmer => Assert.Equal(6, swimmer.transform.position.x));
        Assert.Equal(wave.Length, Swimmers().Length);
        // The disco platform now stands in the lowest lane, so only the top lane is watched.
        Play.Run(1.7f, "A@0");
        // Under groove the tick at 10.28 moves the top-lane swimmer left again, from 6 to 4;
        // Single holds because each lane has at most one swimmer.
        Assert.Equal(4, wave.Single(swimmer => swimmer.transform.position.y == 2).transform.position.x);
    }

    [Fact]
    public void FishAtTheEndWallScoresSharkCostsALifeEachWithAFadingPopup()
    {
        GameObject manager = Play.Game();
        // The first argument picks fish (0) or shark (1), the second the lane; both land in the
        // same lane.
        manager.GetComponent<FishManager>().addFromSpawn(0, 0);
        manager.GetComponent<FishManager>().addFromSpawn(1, 0);
        GameObject[] pair = Swimmers();
        // Six ticks take both swimmers to the end wall: the fish adds 100 and the shark takes 50
        // and one life, giving 50 and 9 lives.
        Play.Run(10.5f);
        Assert.Equal("Score: 50", manager.GetComponent<ScoreManager>().scoreText.text);
        Assert.Equal("9", manager.GetComponent<GameManagerScript>().TimeText.text);
        GameObject[] popups = { GameObject.Find("Text (1)"), GameObject.Find("Text (2)") };
        // Which popup got which text is not fixed, so the texts are sorted; ordinally '+' comes
        // before '-'.
        Assert.Equal(new[] { "+100", "-50" }, popups.Select(popup => popup.GetComponent<TextMesh>().text).OrderBy(text => text, StringComparer.Ordinal));
        Play.Run(1.5f);
        // 1.5 s later the popup is partly faded.
        Assert.InRange(popups[0].GetComponent<TextMesh>().color.a, 0.1f, 0.9f);
        Play.Run(1);
        // By 13 s neither swimmer of the pair remains.
        Assert.Empty(Swimmers().Intersect(pair));
        // Popups are deactivated, so the references found earlier still point at them.
        Assert.All(popups, popup => Assert.False(popup.activeSelf));
    }

    // The fish meets the obstacle first and loses, the shark later and scores; the fish dead in the globe
    // floats up through the groove platform without losing again. Seed 22 spawns nothing on tick 4.
    [Theory]
    [InlineData("E@1.8", 1, 3.6f)]
    [InlineData("A@1.8", 0, 5.3f)]
    public void FishIntoAGlobeOrPlatformCostsALifeSharkScores(string clip, int lane, float sharkAt)
    {
        UnityEngine.Random.InitState(22);
        GameObject manager = Play.Game();
        // The fish enters at the first frame; the clip key at 1.8 s turns on the obstacle at the
        // tick at 3.43.
        manager.GetComponent<FishManager>().addFromSpawn(0, lane);
        Play.Run(sharkAt, clip);
        manager.GetComponent<FishManager>().addFromSpawn(1, lane);
        // Always runs to 9 s in total, e.g. 3.6 + 5.4 or 5.3 + 3.7.
        Play.Run(9 - sharkAt);
        Assert.Equal("Score: -50", manager.GetComponent<ScoreManager>().scoreText.text);
        // The fish's loss took 50 and one life out of ten.
        Assert.Equal(9, manager.GetComponent<GameManagerScript>().m_vie);
        Play.Run(2.5f);
        // At 11.5 s the shark has added 100, and the life count is unchanged.
        Assert.Equal("Score: 50", manager.GetComponent<ScoreManager>().scoreText.text);
        Assert.Equal(9, manager.GetComponent<GameManagerScript>().m_vie);
    }

    // With the end wall set above the globe, the shark dead in the globe floats up into it and costs nothing.
    [Fact]
    public void SharkDeadInAGlobeDoesNotPayAtTheEndWall()
    {
        UnityEngine.Random.InitState(22);
        GameObject manager = Play.Game();
        // Moving the end wall to (-2, 6) puts it above the globe.
        GameObject.Find("EndWall").transform.position = new Vector3(-2, 6, 0);
        Play.Run(3.6f, "E@1.8");
        manager.GetComponent<FishManager>().addFromSpawn(1, 1);
        // At 12 s the shark has scored 100 at the globe and, after floating into the end wall,
        // lost no life and no points.
        Play.Run(8.4f);
        Assert.Equal("Score: 100", manager.GetComponent<ScoreManager>().scoreText.text);
        Assert.Equal(10, manager.GetComponent<GameManagerScript>().m_vie);
    }

    [Fact]
    public void PopupIsDroppedWhenAllTenAreShown()
    {
        GameManagerScript game = Play.Game().GetComponent<GameManagerScript>();
        // Eleven popups against a pool of ten.
        for (int i = 0; i < 11; i++)
            game.printScore(new Vector2(0, 0), "+" + i);
        Assert.Equal(10, Enumerable.Range(1, 10).Count(i => GameObject.Find("Text (" + i + ")") != null));
        // The first ten texts stay in order and "+10" is dropped.
        Assert.Equal("+0", GameObject.Find("Text (1)").GetComponent<TextMesh>().text);
        Assert.Equal("+9", GameObject.Find("Text (10)").GetComponent<TextMesh>().text);
    }

    [Fact]
    public void AtNoLivesLeftTheEndShowsAndAClickLoadsTheMenu()
    {
        GameObject manager = Play.Game();
        GameManagerScript game = manager.GetComponent<GameManagerScript>();
        // One life left, so the shark at the end wall ends the game.
        game.m_vie = 1;
        manager.GetComponent<FishManager>().addFromSpawn(1, 0);
        Play.Run(10.5f);
        Assert.Equal("0", game.TimeText.text);
        // The end text is fully opaque.
        Assert.Equal(1, game.endText.color.a);
        Assert.Equal("Set is over!\nScore: -50\n Click to leave \n the club !", game.endText.text);
        Play.Run(0.1f, "Click@0");
        // Play.loaded records each scene load, so the last entry is the scene the click opened.
        Assert.Equal("Menu", Play.loaded.Last());
    }

    [Fact]
    public void InGrooveTheGroovePlatformTakesItsNextPointAndAllAreLit()
    {
        Play.Game();
        Transform groove = GameObject.Find("Plateforme").transform, disco = GameObject.Find("Plateforme disco").transform;
        // A at 1.8 s takes effect at the tick at 3.43, so at 2 s the groove platform is still
        // dimmed.
        Play.Run(2, "A@1.8");
        Assert.Equal(Dimmed, groove.GetComponent<SpriteRenderer>().color);
        Play.Run(1.8f);
        // After the tick the groove platform stands at its first point and the disco platform is
        // lit too.
        Assert.Equal(new Vector3(0, 2, 0), groove.position);
        Assert.Equal(new Vector3(3, -4, 0), disco.position);
        Assert.Equal(Color.white, disco.GetComponent<SpriteRenderer>().color);
        Play.Run(1.7f);
        // The tick at 5.14 moves it on to its next point.
        Assert.Equal(new Vector3(0, 4, 0), groove.position);
    }

    [Fact]
    public void InHipHopTheGlobeInflatesAndDeflatesOnAlternateTicks()
    {
        Play.Game();
        GameObject globe = GameObject.Find("Globe");
        Sprite deflated = globe.GetComponent<SpriteRenderer>().sprite;
        // E at 1.8 s switches to hiphop at the tick at 3.43.
        Play.Run(2, "E@1.8");
        Assert.Equal(Dimmed, globe.GetComponent<SpriteRenderer>().color);
        Play.Run(1.8f);
        Assert.Equal(globe.GetComponent<Globe>()._inflatedSprite, globe.GetComponent<SpriteRenderer>().sprite);
        // Inflated, the globe's collider is enabled so swimmers can hit it.
        Assert.True(globe.GetComponent<BoxCollider2D>().enabled);
        Assert.Equal(Color.white, globe.GetComponent<SpriteRenderer>().color);
        // The next tick deflates it and turns the collider off again.
        Play.Run(1.7f);
        Assert.Equal(deflated, globe.GetComponent<SpriteRenderer>().sprite);
        Assert.False(globe.GetComponent<BoxCollider2D>().enabled);
    }

    [Fact]
    public void BackgroundCyclesItsColoursAndTheFloatingPlatformAndGlobeSway()
    {
        Play.Game();
        SpriteRenderer background = GameObject.Find("Background").GetComponent<SpriteRenderer>();
        Transform floating = GameObject.Find("FloatingPlateforme").transform, globe = GameObject.Find("Globe").transform;
        Play.Run(0.4f);
        // At 0.4 s the background is red; 0.4 s later it is green.
        Assert.True(background.color.r > 0.9f && background.color.g < 0.1f);
        Play.Run(0.4f);
        Assert.True(background.color.g > 0.9f && background.color.r < 0.1f);
        // 1400 frames are sampled so that both sways reach their peaks.
        float[] floats = new float[1400], globes = new float[1400];
        for (int i = 0; i < floats.Length; i++)
        {
            Engine.Frame();
            floats[i] = Angle(floating);
            globes[i] = Angle(globe);
        }
        // Both sway within 10° each way, with 0.5° tolerance.
        Assert.InRange(floats.Max(), 9.5f, 10.5f);
        Assert.InRange(floats.Min(), -10.5f, -9.5f);
        Assert.InRange(globes.Max(), 9.5f, 10.5f);
        Assert.InRange(globes.Min(), -10.5f, -9.5f);
    }

    // The path goes right 3, up 1, left 3 and down 1, back to the start, and begins again.
    [Fact]
    public void EachFire1MovesTheEelsHeadOneStepWithTheBodyBehind()
    {
        Play.Game();
        // GetComponentsInChildren includes the parent itself, so Skip(1) leaves the parts, head
        // first.
        Transform[] eel = GameObject.Find("Anguille").transform.GetComponentsInChildren<Transform>().Skip(1).ToArray();
        Play.Run(0.2f, "Fire1@0", "Fire1@0.05", "Fire1@0.1");
        // After three steps right the head is at (-1, -3), with each body part on the head's
        // previous cells.
        Assert.Equal(new[] { new Vector3(-1, -3, 0), new Vector3(-2, -3, 0), new Vector3(-3, -3, 0) }, eel.Select(part => part.position));
        Play.Run(0.05f, "Fire1@0");
        // The fourth step goes up.
        Assert.Equal(new[] { new Vector3(-1, -2, 0), new Vector3(-1, -3, 0), new Vector3(-2, -3, 0) }, eel.Select(part => part.position));
        Play.Run(0.4f, "Fire1@0", "Fire1@0.05", "Fire1@0.1", "Fire1@0.15", "Fire1@0.2", "Fire1@0.25", "Fire1@0.3", "Fire1@0.35");
        // Eight more steps make one full loop of 3 + 1 + 3 + 1, so the head is back at (-1, -2).
        Assert.Equal(new Vector3(-1, -2, 0), eel[0].position);
    }
}
