/*
 * Runs the main menu: volumes kept across a fresh start on the same data folder, and the order of
 * music and scene when New Game is clicked.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void VolumesSetOnTheMenuAreKeptForTheNextStart()
    {
        Play first = new Play().Do("slide Music 0.4; slide Sfx 0.3");
        Assert.Equal(0.4f, AudioManager.audioPlay.bgmVol);

        Play second = new Play(first.dataPath);
        // The second start reads the kept volumes, so the menu music begins at 0.4 and both
        // sliders show the stored values.
        Assert.Contains("music menuBGM 0.4", second.Printed());
        Assert.Equal(0.3f, AudioManager.audioPlay.sfxVol);
        Assert.Equal(0.4f, GameObject.Find("Music").GetComponent<Slider>().value);
        Assert.Equal(0.3f, GameObject.Find("Sfx").GetComponent<Slider>().value);

        second.Do("slide Music 1.5");
        // A slide to 1.5 leaves the music volume at 1.
        Assert.Equal(1f, AudioManager.audioPlay.bgmVol);
    }

    [Fact]
    public void NewGameLoadsTheVillageWithItsMusicAndThePlayer()
    {
        Play play = new Play();
        Assert.Equal(new[] { "scene MainMenu", "music menuBGM 1" }, play.Printed().Trim().Split('\n'));
        play.Do("click NewGame");
        Assert.Equal(new[] { "music villageBGM 1", "scene Village" }, play.Printed().Trim().Split('\n'));
        Assert.Equal("Player", GameObject.FindGameObjectWithTag("Player").name);
        Assert.False(GameSaver.loading);
    }
}
