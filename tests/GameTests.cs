/*
 * xUnit tests drive the game with the same commands Game.Line takes from typed input, then read
 * velocities, HUD texts, sounds and scene names straight from the stub engine. Loading Main wipes
 * every object, pending destroy and coroutine in its first frame and rebuilds the scene. Statics
 * outside that reset, such as Time.time, Time.timeScale and the random generator, carry over
 * between tests, and the assembly attribute runs the tests one at a time over this shared state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so every test begins from a freshly built Main.
    /// </summary>
    public GameTests() => Game.Load("Main");

    static T Of<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static string Hud(string name) => Of<Text>(name).text;

    static int Count(string name) => GameObject.all.Count(o => o.name == name);

    static void Shoot(string target)
    {
        // Clicks to the right of the hunter, then hits the target with the first Seta(Clone) Find
        // meets, the oldest arrow still alive.
        Game.Line("click 10 0");
        Game.Line("touch Seta(Clone) " + target);
    }

    [Fact]
    public void WalkMovesAndFacesTheHunterAndStopsWithNoKey()
    {
        Game.Line("key right 5");
        Assert.Equal(new Vector2(10, 0), Of<Rigidbody2D>("Hunter").velocity);
        // Five frames of 0.02 s at speed 10 move the hunter 10 × 0.1 = 1 unit.
        Assert.Equal(1, Of<Transform>("Hunter").position.x, 3);
        Assert.Equal(1, Of<Transform>("Hunter").localScale.x);
        Game.Line("key left 1");
        Assert.Equal(-1, Of<Transform>("Hunter").localScale.x);
        // The keys were dropped after the last command, so this keyless frame stops the hunter and
        // mutes its AudioSource.
        Game.Line("wait 0.02");
        Assert.Equal(Vector2.zero, Of<Rigidbody2D>("Hunter").velocity);
        Assert.Equal(0, Of<AudioSource>("Hunter").volume);
    }

    [Fact]
    public void ShootFiresAnArrowTowardTheClickButNotWhilePaused()
    {
        // With the camera at the origin, the stub's ScreenToWorldPoint leaves the click at (30,
        // 40), which the arrow's velocity matches.
        Game.Line("click 30 40");
        Assert.Equal(30, Of<Rigidbody2D>("Seta(Clone)").velocity.x, 3);
        Assert.Equal(40, Of<Rigidbody2D>("Seta(Clone)").velocity.y, 3);
        Assert.Equal(1, Count("Arco(Clone)"));
        Assert.Equal("9", Hud("Setas"));
        // 0.24 s is 12 frames, long enough for the bow clone to go but not the arrow; 1.3 s more
        // removes the arrow too.
        Game.Line("wait 0.24");
        Assert.Equal(0, Count("Arco(Clone)"));
        Assert.Equal(1, Count("Seta(Clone)"));
        Game.Line("wait 1.3");
        Assert.Equal(0, Count("Seta(Clone)"));
        Game.Line("esc");
        Game.Line("click 30 40");
        Assert.Equal(0, Count("Seta(Clone)"));
        Assert.Equal("9", Hud("Setas"));
    }

    [Fact]
    public void AnEmptyQuiverFiresNothingAndSoundsSemSetas()
    {
        // Ten clicks spend all ten arrows in 0.2 s, sooner than an arrow lasts.
        Enumerable.Range(0, 10).ToList().ForEach(i => Game.Line("click 10 0"));
        Assert.False(Of<AudioSource>("SemSetas").isPlaying);
        Game.Line("click 10 0");
        Assert.Equal(10, Count("Seta(Clone)"));
        Assert.Equal("0", Hud("Setas"));
        Assert.True(Of<AudioSource>("SemSetas").isPlaying);
    }

    [Fact]
    public void AQuiverGivesThreeArrows()
    {
        Game.Line("trigger Hunter Aljava");
        // The quiver's trigger adds three: 10 + 3 = 13.
        Assert.Equal("13", Hud("Setas"));
        Assert.Null(GameObject.Find("Aljava"));
    }

    [Fact]
    public void APredatorBiteTakesHpAndTheLastEndsTheGame()
    {
        Game.Line("touch Hunter Predador");
        Assert.Equal("2", Hud("Vida"));
        Assert.Null(GameObject.Find("Predador"));
        Game.Load("Main");
        Of<CharacterMovement>("Hunter").hp = 1;
        Game.Line("touch Hunter Predador");
        Assert.Equal("cenaGameOver", Application.loadedLevelName);
    }

    [Fact]
    public void ArrowsKillAnimalsScoreAndTheFifthPreyWins()
    {
        Shoot("Presa1");
        Assert.True(Of<Animator>("Presa1").GetBool("IsDead"));
        Assert.Equal(Vector2.zero, Of<Rigidbody2D>("Presa1").velocity);
        Assert.True(Of<AudioSource>("PresaMorre").isPlaying);
        Assert.Equal("1", Hud("Pontos"));
        // The arrow is gone by the end of the hit's frame.
        Assert.Equal(0, Count("Seta(Clone)"));
        Game.Line("wait 1");
        Assert.Null(GameObject.Find("Presa1"));
        Shoot("Sagrado");
        Assert.True(Of<AudioSource>("SagradoMorre").isPlaying);
        Assert.Equal("2", Hud("Vida"));
        Shoot("Predador");
        Assert.True(Of<AudioSource>("PredadorMorre").isPlaying);
        "Presa2 Presa3 Presa4 Presa5".Split().ToList().ForEach(Shoot);
        // Presa1 and these four make five prey killed, which loads cenaVitoria.
        Assert.Equal("cenaVitoria", Application.loadedLevelName);
    }

    [Fact]
    public void AnimalsWanderAlongOneAxisAndFaceByTag()
    {
        // A fixed seed makes the wandering choices repeat; 3.1 s is 155 frames.
        Random.InitState(1);
        Game.Line("wait 3.1");
        foreach (var animal in GameObject.all.Where(o => o.GetComponent<AnimalMovement>() != null))
        {
            var velocity = animal.GetComponent<Rigidbody2D>().velocity;
            Assert.Contains(velocity, new[] { Vector2.zero, Vector2.up * 3, Vector2.down * 3, Vector2.right * 3, Vector2.left * 3 });
            Assert.Equal(velocity != Vector2.zero, animal.GetComponent<Animator>().GetBool("IsRunning"));
            // The collider is 3.09 wide at rest and 10.84 while running.
            Assert.Equal(velocity == Vector2.zero ? 3.09f : 10.84f, animal.GetComponent<BoxCollider2D>().size.x);
            // At rest scale x is 1; moving right gives 1 for Predador and -1 for the others, and
            // moving left gives the opposite.
            Assert.Equal(velocity.x == 0 ? 1 : (animal.tag == "Predador") == (velocity.x > 0) ? 1 : -1, animal.transform.localScale.x);
        }
    }

    [Fact]
    public void APredatorChasesANearHunterUntilAnArrowHitsIt()
    {
        // At 15 units from the hunter at the origin, the predator runs at it with speed 6 and the
        // music switches.
        Of<Transform>("Predador").position = new Vector3(15, 0, 0);
        Game.Frame();
        Assert.Equal(-6, Of<Rigidbody2D>("Predador").velocity.x, 3);
        Assert.Equal(0.5f, Of<AudioSource>("MusicaPredador").volume);
        Assert.Equal(0, Of<AudioSource>("MusicaNormal").volume);
        Game.Line("click 10 0");
        Game.Touch(GameObject.Find("Seta(Clone)"), GameObject.Find("Predador"));
        Game.Frame();
        Assert.Equal(Vector2.zero, Of<Rigidbody2D>("Predador").velocity);
        Assert.Equal(0, Of<AudioSource>("MusicaPredador").volume);
        Assert.Equal(0.5f, Of<AudioSource>("MusicaNormal").volume);
    }

    [Fact]
    public void AnimalsTurnAtLimitsAndEachOtherAndRocksRemoveThem()
    {
        Of<Rigidbody2D>("Presa1").velocity = new Vector2(3, 0);
        Game.Touch(GameObject.Find("Presa1"), GameObject.Find("Limite"));
        Assert.Equal(new Vector2(-3, 0), Of<Rigidbody2D>("Presa1").velocity);
        Game.Touch(GameObject.Find("Presa1"), GameObject.Find("Presa2"));
        Assert.Equal(new Vector2(3, 0), Of<Rigidbody2D>("Presa1").velocity);
        Game.Line("touch Presa1 Pedra");
        Assert.Null(GameObject.Find("Presa1"));
    }

    [Fact]
    public void ButtonsSwitchSoundAndChangeScene()
    {
        Assert.False(Game.Line("button"));
        Game.Line("button SoundOff");
        Assert.True(AudioListener.pause);
        Game.Line("button SoundOn");
        Assert.False(AudioListener.pause);
        Game.Line("button ChangeScene cenaVitoria");
        Assert.Equal("cenaVitoria", Application.loadedLevelName);
    }

    [Fact]
    public void EscPausesAndEscOrBackToGameResumes()
    {
        // Each pass pauses with esc and resumes one way; the second starts where the first left
        // off.
        foreach (var resume in new[] { "esc", "button backToGame" })
        {
            Game.Line("esc");
            Assert.Equal(0, Time.timeScale);
            Assert.NotNull(GameObject.Find("PauseMenu"));
            Game.Line(resume);
            Assert.Equal(1, Time.timeScale);
            Assert.Null(GameObject.Find("PauseMenu"));
        }
    }

    [Fact]
    public void AnEndSceneGoesBackToMainAfterTenSeconds()
    {
        Game.Load("cenaGameOver");
        // 9.9 s is 495 frames, not yet time to leave; 0.2 s more passes ten seconds.
        Game.Line("wait 9.9");
        Assert.Equal("cenaGameOver", Application.loadedLevelName);
        Game.Line("wait 0.2");
        Assert.Equal("Main", Application.loadedLevelName);
    }
}
