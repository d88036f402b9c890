/*
 * Checks the village map's tile behaviours in a new game: animated frames taking turns, opacity
 * passed to the mesh, the leftover-import error, and GetOrAddComponent.
 */
using Tiled2Unity;
using UnityEngine;
using Xunit;

public class MapTests
{
    [Fact]
    public void AnAnimatedTileIsShownOnlyInItsPartOfEachCycle()
    {
        Play play = Play.NewGame().Do("wait 0.1");
        MeshRenderer first = Play.Get<MeshRenderer>("Water_frame1"), second = Play.Get<MeshRenderer>("Water_frame2");
        Assert.NotEqual(first.enabled, second.enabled);
        bool shown = first.enabled;
        play.Do("wait 0.5");
        Assert.Equal(!shown, first.enabled);
        Assert.Equal(shown, second.enabled);
        play.Do("wait 0.5");
        Assert.Equal(shown, first.enabled);

        // A total time of zero is ignored, and the frame still ends.
        Play.Get<TileAnimator>("Water_frame1").TotalAnimationTime = 0f;
        // The wait runs on a separate task with at most 10000 ms allowed, so a frame loop that
        // never ends fails the assertion instead of stalling the whole run.
        Assert.True(System.Threading.Tasks.Task.Run(() => play.Do("wait 0.1")).Wait(10000));
    }

    [Fact]
    public void OpacityIsGivenToTheMeshAsAWhiteColourOnWake()
    {
        Play.NewGame();
        // Opacity 0.6 arrives as the alpha of a white _Color in the renderer's property block,
        // compared through its printed text.
        Assert.Equal("_Color=RGBA(1.00, 1.00, 1.00, 0.60)", Play.Get<MeshRenderer>("Water_frame1").propertyBlock.ToString());
    }

    [Fact]
    public void AnImportBehaviourLeftInTheSceneLogsAnErrorEachFrame()
    {
        Play play = Play.NewGame();
        GameObject.Find("VillageMap").AddComponent<ImportBehaviour>().Tiled2UnityXmlPath = "village.tiled2unity.xml";
        play.Printed();
        // 0.04 s is two frames of the 0.02 s that Play.Tap uses for one frame, so the same error
        // is printed twice, word for word.
        play.Do("wait 0.04");
        string error = "error ImportBehaviour based on 'village.tiled2unity.xml' left in scene after importing. "
            + "Check if import was successful and remove this object from scene VillageMap";
        Assert.Equal(new[] { error, error }, play.Printed().Trim().Split('\n'));
    }

    [Fact]
    public void GetOrAddComponentAddsAMarkerOnlyOnce()
    {
        Play.NewGame();
        GameObject ground = GameObject.Find("Ground");
        Assert.Same(ground.GetComponent<TileLayer>(), ground.GetOrAddComponent<TileLayer>());
        GameObject rock = GameObject.Find("Rock");
        TileLayer added = rock.GetOrAddComponent<TileLayer>();
        Assert.Same(added, rock.GetOrAddComponent<TileLayer>());
        Assert.Single(rock.GetComponents<TileLayer>());
    }
}
