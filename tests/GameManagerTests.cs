using UnityEngine;
using Xunit;

public class GameManagerTests : SceneTest
{
    [Fact]
    public void LastEnemyWinsTheNewestLevelAndUnlocksTheNext()
    {
        UIController ui;
        GameManager gm = Level(out ui);
        gm.LevelEnemies = 1;
        gm.AllKilledComplete = true;
        PlayerPrefs.SetInt("Level", 1);
        Engine.Run(Engine.FrameTime);

        gm.EnemyIncrement();
        Engine.Run(3);

        Assert.True(ui.Winner.GetComponent<EasyTween>().IsOpen);
        Assert.Equal(1, PlayerPrefs.GetInt("LevelsComplete"));
    }
}
