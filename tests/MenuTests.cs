using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void VolumesSetOnTheMenuAreKeptForTheNextStart()
    {
        Play first = new Play().Do("slide Music 0.4; slide Sfx 0.3");
        Assert.Equal(0.4f, AudioManager.audioPlay.bgmVol);

        Play second = new Play(first.dataPath);
        Assert.Contains("music menuBGM 0.4", second.Printed());
        Assert.Equal(0.3f, AudioManager.audioPlay.sfxVol);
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
