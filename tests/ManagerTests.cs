/*
 * Starts Mission03 through Host, steps one frame, and expects level1 to hold only that mission's
 * clone.
 */
using UnityEngine;
using Xunit;

public class ManagerTests
{
    [Fact]
    public void LevelSceneInstantiatesTheSelectedLevel()
    {
        Host.StartLevel("Mission03");
        EngineHost.Step(0.02f);

        Assert.Equal("level1", EngineHost.ActiveScene);
        Assert.NotNull(GameObject.Find("Mission03(Clone)"));
        Assert.Null(GameObject.Find("Mission01(Clone)"));
    }
}
