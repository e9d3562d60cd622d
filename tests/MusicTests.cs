/*
 * Checks the music's timing: a key switches the clip only on the next tick and plays a scratch,
 * clips loop at their cut-off or restart at their end, and every measure ticks the game with a
 * later tock. Play.Run returns the tick times, which lets the spacing and the count be checked.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MusicTests
{
    // Ticks fall at 1.71, 3.43, 5.14 and 6.86 s after the game scene loads.
    [Fact]
    public void KeysSwitchTheClipOnTheNextMeasureWithAScratch()
    {
        GameObject manager = Play.Game();
        MusicManager music = manager.GetComponent<MusicManager>();
        // At 3.3 s the tick at 3.43 has not yet come, so the clip is unchanged.
        Play.Run(3.3f, "A@1.8", "Z@2.5");
        Assert.Equal("empty", music.m_source.clip.name);
        Play.Run(0.3f);
        // The tick plays groove, though Z was pressed after A.
        Assert.Equal("groove", music.m_source.clip.name);
        Assert.Equal("scratch", music.m_scratchSource.clip.name);
        Assert.True(music.m_scratchSource.isPlaying);
        // The same tick sets the groove movement to -2.
        Assert.Equal(-2, manager.GetComponent<GameManagerScript>().movingTranslation);

        // A for the groove already playing is ignored, so E still counts.
        Play.Run(3.5f, "A@1.7", "E@1.8");
        // At 7.1 s the tick at 6.86 has switched to hiphop.
        Assert.Equal("hiphop", music.m_source.clip.name);
    }

    [Fact]
    public void ClipLoopsBeforeItsCutOffMeasuresAndRestartsWhenItEnds()
    {
        MusicManager music = Play.Game().GetComponent<MusicManager>();
        // Thirteen measures plus 0.2 s give thirteen ticks.
        Assert.Equal(13, Play.Run(13 * Scenes.Measure + 0.2f).Count);
        // The clip has jumped back to its start, within its first half second.
        Assert.InRange(music.m_source.timeSamples, 0, Scenes.Frequency / 2);

        // At -1 the clip is not cut off and plays to its end.
        music.m_cutEmptyOff = -1;
        Play.Run(16 * Scenes.Measure + 0.1f);
        Assert.True(music.m_source.isPlaying);
        Assert.InRange(music.m_source.timeSamples, 0, Scenes.Frequency / 2);
    }

    [Fact]
    public void EachMeasureTicksTheGameAndAQuarterLaterTocks()
    {
        GameObject manager = Play.Game();
        manager.GetComponent<FishManager>().addFromSpawn(0, 1);
        GameObject fish = GameObject.FindGameObjectsWithTag("Fish").Single();
        var beats = Play.Run(3.8f);
        // Two ticks fall in 3.8 s, one measure apart within 20 ms.
        Assert.Equal(2, beats.Count);
        Assert.InRange(beats[1] - beats[0], Scenes.Measure - 0.02f, Scenes.Measure + 0.02f);
        // The two ticks move the fish to x = 2.
        Assert.Equal(2, fish.transform.position.x);

        // From just before the third tick: the deck pulses to 1.5 and back, then a quarter measure later to 1.3.
        Play.Run(1.3f);
        float[] deck = new float[48];
        for (int i = 0; i < deck.Length; i++)
        {
            Engine.Frame();
            deck[i] = GameObject.Find("DJ_platine").transform.localScale.x;
        }
        Assert.Equal(1.5f, deck.Take(20).Max(), 2);
        // At frame 22 the deck is back at 1 before the tock.
        Assert.Equal(1, deck[22]);
        Assert.Equal(1.3f, deck.Skip(22).Max(), 2);
        Assert.Equal(1, deck.Last());
    }

    [Fact]
    public void MenuClickLoadsTheGame()
    {
        SceneManager.LoadScene("Menu");
        Play.Run(1);
        Assert.Equal("Menu", Play.loaded.Last());
        Play.Run(0.1f, "Click@0");
        Assert.Equal("Game", Play.loaded.Last());
        // The game scene brings its GameManager.
        Assert.NotNull(GameObject.Find("GameManager"));
    }
}
