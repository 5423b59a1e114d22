/*
 * Tests the shop scene, scene 6, through Play: each test starts a fresh host, sets the saved coins
 * with a prefs command, presses shop buttons by selecting a button and then sending an
 * ObjectManager message, and advances time with wait. It then checks transforms, PlayerPrefs, the
 * coin text and the engine log. Then clears the log first, so Saw only matches what those commands
 * produced.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class ShopTests
{
    /// <summary>
    /// Reads the coin count as displayed text, so tests can compare it with the integer held in
    /// PlayerPrefs.
    /// </summary>
    static string Coins() { return T("coinText").GetComponent<tk2dTextMesh>().text; }

    [Fact]
    public void TheShopShowsTheSavedCoinsAndScrollsItsLists()
    {
        // Entering through a load from scene 0 leaves both lists at scroll 0 after 0.45 s; they
        // reach 1 by 1.55 s.
        Scene(0, "prefs coins 120", "load 6", "wait 0.45");
        Assert.Equal("120", Coins());
        Assert.Equal(0, T("fish_scroll").GetComponent<ScrollRect>().verticalNormalizedPosition);
        Run("wait 1.1");
        Assert.Equal(1, T("fish_scroll").GetComponent<ScrollRect>().verticalNormalizedPosition);
        Assert.Equal(1, T("object_scroll").GetComponent<ScrollRect>().verticalNormalizedPosition);
    }

    [Fact]
    public void AFishIsBoughtOnceWhenTheCoinsCoverItsPrice()
    {
        Scene(6, "prefs coins 120", "wait 0.1");
        // Buying fish 5 with 120 coins leaves 70, so 50 is taken, and it logs the button sound.
        Then("select fishBtn5", "send ObjectManager SelectFish", "wait 0.6");
        Assert.True(Saw("sound: s_btn"));
        Assert.Equal(70, PlayerPrefs.GetInt("coins"));
        Assert.Equal("70", Coins());
        Assert.Equal(0.7f, T("fish-5").localScale.x, 3);
        Assert.Equal(0, T("fishBtn5_tag").localScale.x);
        // Hiding the fish by hand and selecting it again brings it back at 0.7 while coins stay
        // 70, so a bought fish is not charged twice; with 70 coins, fish 12 is not bought.
        T("fish-5").localScale = Vector2.zero;
        Run("send ObjectManager SelectFish", "select fishBtn12", "send ObjectManager SelectFish", "wait 0.6");
        Assert.Equal(0.7f, T("fish-5").localScale.x, 3);
        Assert.Equal(0, T("fish-12").localScale.x);
        Assert.Equal(70, PlayerPrefs.GetInt("coins"));
    }

    [Fact]
    public void AnOrnamentIsBoughtWithExactlyEnoughCoinsAndTooFewShowThePopup()
    {
        Scene(6, "prefs coins 70", "wait 0.1");
        // Ornament 7 with exactly 70 coins is bought down to 0, logs no button sound and leaves
        // the popup parked at x 10.
        Then("select objBtn7", "send ObjectManager SelectObject", "wait 0.6");
        Assert.False(Saw("sound: s_btn"));
        Assert.Equal(1, T("ornament-7").localScale.x, 3);
        Assert.Equal("0", Coins());
        Assert.Equal(10, T("POPUP").position.x);
        T("ornament-7").localScale = Vector2.zero;
        Run("send ObjectManager SelectObject", "wait 0.6");
        Assert.Equal(1, T("ornament-7").localScale.x, 3);
        // With 0 coins, ornament 1 stays hidden and the popup slides to x 0, then returns to 10
        // within another 2 s.
        Run("select objBtn1", "send ObjectManager SelectObject", "wait 0.6");
        Assert.Equal(0, T("ornament-1").localScale.x);
        Assert.Equal(0, T("POPUP").position.x, 3);
        Run("wait 2");
        Assert.Equal(10, T("POPUP").position.x, 3);
    }

    [Fact]
    public void ShopButtonsResetCloseAndLeave()
    {
        Scene(6, "wait 0.1");
        // All 24 items, fish-1 to fish-12 and ornament-1 to ornament-12, are shown first so the
        // reset can be seen hiding every one.
        var items = Enumerable.Range(1, 12).SelectMany(i => new[] { T("fish-" + i), T("ornament-" + i) }).ToList();
        items.ForEach(t => t.localScale = new Vector2(1, 1));
        Then("send ObjectManager reset", "send ObjectManager ok", "wait 1.3");
        Assert.All(items, t => Assert.Equal(0, t.localScale.x));
        Assert.All(new[] { "home", "menu", "rate" }, n => Assert.Equal(-1.1f, T(n).localPosition.y, 3));
        Assert.All(new[] { "reset", "ok" }, n => Assert.Equal(-5.1f, T(n).position.y, 3));
        Assert.Equal(0, T("bg_fish").localScale.x + T("bg_object").localScale.x);
        Assert.Equal(1, T("table").GetComponent<SpriteRenderer>().color.a);
        At(-0.22f, 0.25f, T("eq_back").position);
        Assert.Equal(0.752f, T("eq_back").localScale.x, 3);
        Assert.True(Saw("particles: tk") && Saw("sound: s_particle"));
        // A fresh Scene for each button gives an exact log: an interstitial ad request, then the
        // load of scene 5, 0 or 1.
        foreach (var (button, scene) in new[] { ("getcoins", 5), ("home", 0), ("menu", 1) })
        {
            Scene(6, "send ObjectManager " + button, "wait 0.02");
            Assert.Equal(new[] { "ad: interstitial ads", "load: " + scene }, Engine.Log);
        }
        // Rate logs a store URL, and Escape then loads scene 5.
        Scene(6, "send ObjectManager rate", "key Escape");
        Assert.Equal(new[] { "url: https://play.google.com/store/apps/details?id=com.example.fishtank", "load: 5" }, Engine.Log);
    }

    [Fact]
    public void TheRateUsDialogComesInAndMasksArePlacedInsideTheSquare()
    {
        // The flag is cleared before the scene starts; the test expects the dialog to set it.
        GameManager.Instance.b_isRateCall = false;
        // At 2.9 s an AddMask call makes no mask and the dialog is still at x -10.
        Scene(6, "send FinalScene AddMask 1 1", "wait 2.9");
        Assert.DoesNotContain(Engine.Scene, o => o.name == "DepthMask(Clone)");
        Assert.Equal(-10, T("RateUSDailouge").position.x);
        // After 3.6 s the dialog is in at x 0. Of the three AddMask calls, only the one at (1, 1)
        // leaves a mask, placed at that point.
        Run("wait 0.7", "send FinalScene AddMask 1 1", "send FinalScene AddMask 3 0", "send FinalScene AddMask 2 0", "wait 0.02");
        Assert.True(GameManager.Instance.b_isRateCall);
        Assert.Equal(0, T("RateUSDailouge").position.x, 3);
        var masks = Engine.Scene.Where(o => o.name == "DepthMask(Clone)").ToList();
        Assert.Single(masks);
        At(1, 1, masks[0].transform.position);
    }
}
