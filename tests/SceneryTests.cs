using Xunit;

public class SceneryTests
{
    [Fact]
    public void J21_SceneryDriftsLeftATenthAStep()
    {
        Game.Load("SampleScene");
        float x = Game.Get<UnityEngine.Transform>("Clouds").position.x;
        Host.Frames(10);
        Assert.Equal(x - 1f, Game.Get<UnityEngine.Transform>("Clouds").position.x, 3);
    }
}
