/*
 * Checks that the persistent game and sound managers keep their first instance: copies added after
 * boot are destroyed within a frame, and the first GameManager carries selected mission 4 across a
 * scene load.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PersistentManagersTests : EngineTest
{
    [Fact]
    public void LaterCopiesDestroyThemselvesAndTheFirstKeepsTheSelectionAcrossLoads()
    {
        Scenes.Boot("Menu", 4);
        GameManager copy = new GameObject("GameManager").AddComponent<GameManager>();
        SoundManager soundCopy = new GameObject("SoundManager").AddComponent<SoundManager>();
        Engine.Frame();

        // Unity's == operator treats destroyed objects as null, which these checks rely on.
        Assert.True(copy == null);
        Assert.True(soundCopy == null);
        SceneManager.LoadScene("Mission Select");
        Assert.Same(Scenes.gameManager, GameManager.instance);
        Assert.Same(Scenes.sound, SoundManager.instance);
        Assert.Equal(4, GameManager.instance.selectedMission);
        Assert.False(GameManager.instance == null);
    }
}
