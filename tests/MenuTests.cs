/*
 * Checks the main menu scene (scene 0): its music, menu buttons, exit dialog and ads panel, and
 * its looping animations. It also covers the collision and card scripts, and the purchase handler,
 * which is built directly without a scene. Tests drive the scene with the Play commands and
 * compare Engine.Log, positions, scales, angles and sprite names at set moments of simulated time.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests
{
    [Fact]
    public void Bg1PlaysOnStartAndBg2TakesOverWhenTheMenuComesBack()
    {
        Scene(0, "wait 0.1");
        Assert.True(Saw("sound: bg1"));
        Assert.False(T("bg2").GetComponent<AudioSource>().isPlaying);
        // Leaving for scene 1 and coming back to scene 0 is what makes bg2 play in place of bg1.
        Run("load 1", "load 0", "wait 0.1");
        Assert.True(Saw("sound: bg2"));
        Assert.False(T("bg1").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void MenuButtonsLoadTheNextSceneAndOpenThePages()
    {
        Scene(0, "wait 0.1");
        Then("send MainMenu Next", "wait 0.02");
        Assert.Equal(new[] { "load: 1" }, Engine.Log);
        // Policy and More open their pages at once, so no frame has to pass.
        Scene(0, "send MainMenu Policy", "send MainMenu More");
        Assert.Equal(new[] { "url: http://studio.example/privacy-policy.html",
            "url: https://play.google.com/store/apps/dev?id=0000000000000000000" }, Engine.Log);
    }

    [Fact]
    public void EscapeBringsTheExitDialogWhoseButtonsCloseRateOrQuit()
    {
        Scene(0, "wait 0.1", "key Escape", "wait 0.6");
        At(0, 0, T("ExitDialog").position);
        // These buttons are turned off first, so that turning them back on can be seen as XBtn's
        // doing.
        foreach (var name in new[] { "play", "more", "policy" })
            T(name).GetComponent<tk2dButton>().enabled = false;
        Then("send ExitDialog XBtn", "wait 0.6");
        At(-10, 0, T("ExitDialog").position);
        Assert.All(new[] { "play", "more", "policy" }, name => Assert.True(T(name).GetComponent<tk2dButton>().enabled));
        Assert.Equal(new[] { "ad: interstitial ads" }, Engine.Log);
        // After NoBtn the log must end with quit, and the dialog must be back off screen at x -10.
        Run("key Escape", "wait 0.6", "send ExitDialog YesBtn", "wait 0.6", "send ExitDialog NoBtn");
        At(-10, 0, T("ExitDialog").position);
        Assert.Equal(new[] { "ad: interstitial ads", "url: https://play.google.com/store/apps/details?id=com.example.fishtank",
            "ad: interstitial ads", "quit" }, Engine.Log);
    }

    [Fact]
    public void AdsPanelOpensWhatTheAdsServiceGivesAndAsksForAds()
    {
        Scene(0, "send AdsTestPackage RateUS", "send AdsTestPackage MoreFun", "send AdsTestPackage BannerShow",
            "send AdsTestPackage BannerHide", "send AdsTestPackage showAds");
        // The panel's interstitial line reads "interstitial Ads" with a capital A, and lines are
        // compared exactly.
        Assert.Equal(new[] { "url: https://play.google.com/store/apps/details?id=com.example.fishtank",
            "url: https://play.google.com/store/apps/dev?id=0000000000000000000", "ad: banner", "ad: hide banner",
            "ad: interstitial Ads" }, Engine.Log);
    }

    [Fact]
    public void BlinkShowsItsFramesInTurnLoopsAndPlaysThemBackwardsOnAnother()
    {
        // The 14 frames turn about every 0.5 s: frame-1 at 0.55 s, frame-14 at 7.05 s (13 steps of
        // 0.5 s), then frame-1 again at 7.55 s.
        Scene(0, "wait 0.55");
        Assert.Equal("frame-1", Sprite("blink"));
        Run("wait 6.5");
        Assert.Equal("frame-14", Sprite("blink"));
        Run("wait 0.5");
        Assert.Equal("frame-1", Sprite("blink"));
        // repeatAnimation on card plays the frames backwards, from frame-14 down to frame-1.
        Run("send blink repeatAnimation card", "wait 0.55");
        Assert.Equal("frame-14", Sprite("card"));
        Run("wait 6.5");
        Assert.Equal("frame-1", Sprite("card"));
    }

    [Fact]
    public void FullRotateTurnsScalesAndShakesForever()
    {
        // The ping-pong scale peaks at 1.05 at 1 s and again at 3 s, and is off that peak at 2.05
        // s.
        Scene(0, "wait 1");
        Assert.Equal(1.05f, T("scalePingPong").localScale.x, 3);
        Run("wait 1.05");
        Assert.InRange(T("rotateInLoop").eulerAngles.z, 0.01f, 359.99f);
        Assert.NotEqual(1.05f, T("scalePingPong").localScale.x);
        Assert.NotEqual(2f, T("shakePositionInLoop").position.x);
        Run("wait 0.95");
        Assert.Equal(1.05f, T("scalePingPong").localScale.x, 3);
    }

    [Fact]
    public void JumpLeavesAfterItsDelayAndLandsOnItsTarget()
    {
        // Jump holds at (-2, -2) until its delay ends and lands at (2, -1) by 1.6 s.
        Scene(0, "wait 0.9");
        At(-2, -2, T("jump").position);
        Run("wait 0.7");
        At(2, -1, T("jump").position);
    }

    [Fact]
    public void RotstionTurnsBackThenSwingsToItsAngleAndBack()
    {
        Scene(0, "wait 0.5");
        // At 0.5 s the angle is 15°, and by 1 s it reads 345°, which is -15° wrapped into 0 to
        // 360.
        Assert.Equal(15, T("rotstion").eulerAngles.z, 2);
        Run("wait 0.5");
        Assert.Equal(345, T("rotstion").eulerAngles.z, 2);
    }

    [Fact]
    public void FishAnimGrowsTheFishOneAfterAnother()
    {
        Scene(0, "wait 0.75");
        // At 0.75 s fish1 is part grown while fish2 has not begun; by 2.1 s all three are at full
        // size.
        Assert.InRange(T("fish1").localScale.x, 0.01f, 1.5f);
        Assert.Equal(0, T("fish2").localScale.x);
        Run("wait 1.35");
        Assert.All(new[] { "fish1", "fish2", "fish3" }, name => Assert.Equal(1, T(name).localScale.x, 3));
    }

    [Fact]
    public void CollisionHalvesTheObjectAndDropsItsPath()
    {
        // Two collisions leave the scale at 0.5, not 0.25, and raise no exception.
        Scene(0, "collide ColliderDetector", "wait 0.02", "collide ColliderDetector");
        Assert.Equal(0.5f, T("ColliderDetector").localScale.x);
        Assert.Null(T("ColliderDetector").GetComponent<iTweenPath>());
        Assert.DoesNotContain(Engine.Log, line => line.StartsWith("exception"));
    }

    [Fact]
    public void ClickingACardKeepsItsName()
    {
        Scene(0, "click card");
        Assert.Equal("card", GetName.clickedCardName);
        Assert.Equal(new[] { "print: card-" }, Engine.Log);
    }

    /// <summary>
    /// Records whether the handler finished the purchase.
    /// </summary>
    class Purchase : IInAppPurchaseResult
    {
        public bool finished;
        public void FinishPurchase() { finished = true; }
    }

    [Fact]
    public void PurchaseProcessorAcceptsOnlyTheTestSkuAndFinishesPurchases()
    {
        var handler = new GoogleMobileAdsDemoHandler();
        // Only the "android.test.purchased" SKU counts as valid.
        Assert.True(handler.IsValidPurchase("android.test.purchased"));
        Assert.False(handler.IsValidPurchase("android.test.canceled"));
        var purchase = new Purchase();
        handler.ProcessCompletedInAppPurchase(purchase);
        Assert.True(purchase.finished);
        Assert.Null(handler.AndroidPublicKey);
    }
}
