/*
 * Plays the bubble round (scene 5) and the balloon round (scene 7) through the Play helpers, then
 * checks named objects, their transforms, text and sprites, and the lines of Engine.Log at chosen
 * moments of simulated time. Each test starts its scene with a script of commands and goes on with
 * more commands. Spawned objects are told apart from their prefabs by the "(Clone)" suffix that
 * Instantiate adds. Button tests wait a little after a send, because Engine.Frame performs a
 * requested scene load only at the end of a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GameTests
{
    /// <summary>
    /// Only objects still in Engine.Scene are counted, so destroyed clones and prefabs taken out as
    /// such are never included.
    /// </summary>
    static GameObject[] Clones(string prefix) { return Engine.Scene.Where(o => o.name == prefix + "(Clone)").ToArray(); }

    static string Text(string name) { return T(name).GetComponent<tk2dTextMesh>().text; }

    [Fact]
    public void ABubbleRoundSpawnsBubblesUntilTheTimerRunsOut()
    {
        // The timeline checked here is the intro popup at the origin at 1.1 s and off at y -10 by
        // 4.1 s. The first bubble comes by 5.05 s with the timer at 34, a second by 5.65 s, and
        // spawning has stopped once the timer reads 0.
        Scene(5, "wait 1.1");
        At(0, 0, T("POPUP1").position);
        Run("wait 3");
        At(0, -10, T("POPUP1").position);
        Assert.Empty(Clones("bubble"));
        Run("wait 0.95");
        var bubble = Assert.Single(Clones("bubble")).transform;
        Assert.Equal(-6, bubble.position.y);
        Assert.Equal(0.8f, bubble.localScale.x);
        Assert.Contains(bubble.GetChild(0).GetComponent<SpriteRenderer>().sprite.name, new[] { "coin", "bomb", "shell" });
        Assert.Equal("34", Text("timetext"));
        Run("wait 0.6");
        Assert.Equal(2, Clones("bubble").Length);
        Run("wait 34");
        Assert.Equal("0", Text("timetext"));
        int spawned = Clones("bubble").Length;
        Run("wait 3");
        // Three more seconds at zero add no bubble, and the round ends with one s_final sound plus
        // the particle effect and its sound.
        Assert.Equal(spawned, Clones("bubble").Length);
        Assert.Equal("0", Text("timetext"));
        At(0, 0, T("POPUP").position);
        Assert.Equal(1, Count("sound: s_final"));
        Assert.True(Saw("particles: tk") && Saw("sound: s_particle"));
    }

    [Fact]
    public void TappedBubblesPopAndPayOutTheirCoins()
    {
        // The 8.05 s wait leaves several bubbles on screen, and the coin balance starts from a
        // known 3.
        Scene(5, "prefs coins 3", "wait 8.05");
        var bubbles = Clones("bubble");
        int taps = GameManager.Instance.bubbleCounter;
        // A coin bubble adds one, a bomb takes one and a shell leaves the total alone; for
        // example, 3 coins, two coin bubbles and one bomb give 4.
        int coins = 3 + bubbles.Count(b => Sprite(b) == "coin") - bubbles.Count(b => Sprite(b) == "bomb");
        Then("click bubble(Clone)");
        // The first tap moves the "bb" effect to the tapped bubble, which is bubbles[0], the
        // oldest.
        Assert.Equal(bubbles[0].transform.position, T("bb").position);
        // Every remaining bubble gets a tap, then 0.6 s for the pop animation, so that each ends
        // with its collider off and a scale of 0.
        Run(Enumerable.Repeat("click bubble(Clone)", bubbles.Length - 1).Append("wait 0.6").ToArray());
        Assert.All(bubbles, b => Assert.False(b.GetComponent<BoxCollider2D>().enabled));
        Assert.All(bubbles, b => Assert.Equal(0, b.transform.localScale.x));
        Assert.Equal(bubbles.Length, Count("sound: ss"));
        Assert.Equal(bubbles.Length, Count("particles: bb"));
        Assert.Equal(taps + bubbles.Length, GameManager.Instance.bubbleCounter);
        Assert.Equal(coins, PlayerPrefs.GetInt("coins"));
        Assert.Equal(coins.ToString(), Text("coinText"));
    }

    static string Sprite(GameObject bubble) { return bubble.transform.GetChild(0).GetComponent<SpriteRenderer>().sprite.name; }

    [Fact]
    public void BubbleEndButtonsLeaveReplayOrRate()
    {
        // Each case starts scene 5 afresh and compares the whole log, so a button must give
        // exactly these events, in this order.
        foreach (var (button, events) in new[] {
            ("home", new[] { "sound: s_btn", "load: 0" }),
            ("yes", new[] { "sound: s_btn", "ad: interstitial ads", "load: 5" }),
            ("rate", new[] { "sound: s_btn", "url: https://play.google.com/store/apps/details?id=com.example.app.three" }),
            ("selection", new[] { "sound: s_btn", "ad: interstitial ads", "load: 6" }) })
        {
            Scene(5, "send BubbleGame " + button, "wait 0.02");
            Assert.Equal(events, Engine.Log);
        }
    }

    /// <summary>
    /// Gift balloons and empty ones are both spawned, so both clone names count as balloons.
    /// </summary>
    static GameObject[] Balloons() { return Engine.Scene.Where(o => o.name == "balloon(Clone)" || o.name == "empty(Clone)").ToArray(); }

    [Fact]
    public void ABalloonRoundSpawnsColouredBalloonsEachSecond()
    {
        // D_intro sits at the origin at 1.05 s and has shrunk away by 3.55 s. The pause button
        // reaches x -4.2 by 4.55 s, and no balloon exists before 5.05 s.
        Scene(7, "wait 1.05");
        At(0, 0, T("D_intro").position);
        Run("wait 2.5");
        Assert.Equal(0, T("D_intro").localScale.x);
        Run("wait 1");
        Assert.Equal(-4.2f, T("Paused_Menu").position.x, 3);
        Assert.Empty(Balloons());
        Run("wait 0.5");
        Assert.Equal("59", Text("time"));
        Run("wait 20");
        Assert.Equal("39", Text("time"));
        Assert.Equal("0/25", Text("score"));
        var balloons = Balloons();
        // One balloon per second across the 20 s from 59 to 39, counting the first, gives 21.
        Assert.Equal(21, balloons.Length);
        foreach (var balloon in balloons.Select(b => b.transform))
        {
            Assert.Same(T("parent"), balloon.parent);
            Assert.Equal(-5, balloon.position.y);
            var upper = balloon.GetChild(0).GetComponent<tk2dSprite>().CurrentSprite.name;
            // The lower sprite's name is the upper one's with "_u" turned into "_b", so the two
            // halves always share a colour.
            Assert.Equal(upper.Replace("_u", "_b"), balloon.GetChild(1).GetComponent<tk2dSprite>().CurrentSprite.name);
            if (balloon.tag == "balloon")
                Assert.DoesNotContain(balloon.GetChild(2).GetComponent<tk2dSprite>().spriteId, new[] { 4, 9, 15 });
        }
    }

    [Fact]
    public void ATapPopsOnlyTheBalloonUnderItAndAGiftOneScores()
    {
        Scene(7, "wait 24.05");
        var balloons = Balloons();
        var gifts = balloons.Where(b => b.tag == "balloon").ToArray();
        // A tap at (20, 20) hits no balloon and must leave the log empty.
        Then("tap 20 20");
        Assert.Empty(Engine.Log);
        // Balloons stand in columns by x; oldest first, each is then the front one of its column.
        int score = 0;
        for (int i = 0; i < balloons.Length; i++)
        {
            var target = balloons[i].transform.position;
            Then("tap " + target.x + " " + target.y);
            Assert.Equal(1, Count("sound: s_pop"));
            // Only the tapped balloon may go; the list that remains must be exactly the later
            // ones, still in order.
            Assert.Equal(balloons.Skip(i + 1), Balloons().Intersect(balloons));
            score += balloons[i].tag == "balloon" ? 1 : 0;
            Assert.Equal(score, Object.FindObjectOfType<BalloonGamePlay>().ScoreCounter);
        }
        // Each gift balloon popped leaves one gift_new clone, which has flown to (4, 4) and shrunk
        // to 0 within 0.6 s. Each clone shows the sprite of its gift balloon's third child.
        Assert.Equal(gifts.Length, Clones("gift_new").Length);
        Run("wait 0.6");
        Assert.Equal(gifts.Length + "/25", Text("score"));
        Assert.All(Clones("gift_new"), g => At(4, 4, g.transform.position));
        Assert.All(Clones("gift_new"), g => Assert.Equal(0, g.transform.localScale.x));
        Assert.Equal(gifts.Select(g => g.transform.GetChild(2).GetComponent<tk2dSprite>().CurrentSprite.name),
            Clones("gift_new").Select(g => g.GetComponent<tk2dSprite>().CurrentSprite.name));
    }

    [Fact]
    public void TheBalloonRoundEndsOnTimeOrAtTwentyFive()
    {
        // At 70 s the timer has run out: D_final is at the origin, D_final4 is hidden at scale 0
        // and the pause button has moved to x -6.
        Scene(7, "wait 70");
        Assert.Equal("0", Text("time"));
        At(0, 0, T("D_final").position);
        Assert.Equal(0, T("D_final4").localScale.x);
        Assert.Equal(-6, T("Paused_Menu").position.x, 3);
        Scene(7, "wait 6");
        // Setting the score to 25 directly ends the round early, so no balloon spawns in the next
        // 5 s and D_final4 shows at full scale.
        Object.FindObjectOfType<BalloonGamePlay>().ScoreCounter = 25;
        int spawned = Balloons().Length;
        Run("wait 5");
        Assert.Equal(spawned, Balloons().Length);
        At(0, 0, T("D_final").position);
        Assert.Equal(1, T("D_final4").localScale.x);
        Assert.Equal(-6, T("Paused_Menu").position.x, 3);
        // Escape leaves for scene 1, the same as the next button.
        foreach (var (command, events) in new[] {
            ("send BalloonGamePlay home", new[] { "load: 0" }), ("send BalloonGamePlay next", new[] { "load: 1" }),
            ("send BalloonGamePlay restart", new[] { "load: 7" }), ("key Escape", new[] { "load: 1" }),
            ("send BalloonGamePlay rate", new[] { "print: rateus ", "url: https://play.google.com/store/apps/details?id=com.example.app.two" }),
            ("send BalloonGamePlay more", new[] { "print: moregames", "url: https://play.google.com/store/apps/developer?id=Example+Studio" }) })
        {
            Scene(7, command, "wait 0.02");
            Assert.Equal(events, Engine.Log);
        }
    }

    static readonly string[] PauseButtons = { "rate", "back", "restart", "close", "home", "fb" };

    [Fact]
    public void ThePauseMenuFansOutFoldsBackAndActsAfterAPause()
    {
        Scene(7, "wait 0.1");
        Then("send Paused_Menu pause", "wait 0.6");
        // The first four buttons fan out along y and the last two along x; values are rounded to 3
        // places before the compare.
        Assert.Equal(new[] { -2.31f, -1.53f, -0.78f, -3.07f, 0.86f, 1.642f },
            PauseButtons.Select((n, i) => i < 4 ? T(n).localPosition.y : T(n).localPosition.x).Select(v => (float)System.Math.Round(v, 3)));
        Assert.All(PauseButtons, n => Assert.True(T(n).GetComponent<BoxCollider>().enabled));
        Assert.Equal(new[] { "ad: interstitial ads" }, Engine.Log);
        Run("send Paused_Menu close", "wait 0.6");
        Assert.All(PauseButtons, n => At(0, 0, T(n).localPosition));
        Assert.All(PauseButtons, n => Assert.False(T(n).GetComponent<BoxCollider>().enabled));
        // With Right set, home and fb open toward negative x, mirroring -0.86 and -1.642.
        Object.FindObjectOfType<Pause_Menu_New>().Right = true;
        Run("send Paused_Menu pause", "wait 0.6");
        Assert.Equal(-0.86f, T("home").localPosition.x, 3);
        Assert.Equal(-1.642f, T("fb").localPosition.x, 3);
        foreach (var (button, events) in new[] {
            ("home", new[] { "ad: interstitial ads", "load: 0" }), ("restart", new[] { "ad: interstitial ads", "load: 7" }),
            ("back", new[] { "ad: interstitial ads", "load: 6" }), ("rate", new[] { "url: https://play.google.com/store/apps/details?id=com.example.app.one" }) })
        {
            // A button acts only after a delay: nothing is logged at 0.45 s, and all its events
            // are in by 0.5 s.
            Scene(7, "send Paused_Menu " + button, "wait 0.45");
            Assert.Empty(Engine.Log);
            Run("wait 0.05");
            Assert.Equal(events, Engine.Log);
        }
        // The facebook action needs no wait; it prints the page and opens it at once.
        Scene(7, "send Paused_Menu facebook");
        Assert.Equal(new[] { "print: https://www.facebook.com/ExampleStudio", "url: https://www.facebook.com/ExampleStudio" }, Engine.Log);
    }
}
