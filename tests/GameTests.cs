using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static GameObject Hunter => GameObject.Find("Hunter");

    public GameTests() => Game.Load("Main");

    [Fact]
    public void WalkMovesAndFacesTheHunterAndStopsWithNoKey()
    {
        Game.Line("key right 5");
        Assert.Equal(new Vector2(10, 0), Hunter.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, Hunter.transform.position.x, 3);
        Assert.Equal(1, Hunter.transform.localScale.x);
        Game.Line("key left 1");
        Assert.Equal(-1, Hunter.transform.localScale.x);
        Game.Line("wait 0.02");
        Assert.Equal(Vector2.zero, Hunter.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(0, Hunter.GetComponent<AudioSource>().volume);
    }
}
