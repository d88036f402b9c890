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
}
