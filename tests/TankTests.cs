/*
 * Tests the tank preparation scenes 1 to 4: choosing a table and cap, dropping ornaments in a
 * basket, netting fish into a new tank, and pouring, scraping, brushing and rinsing. Drag commands
 * move an object to a world point, and wait advances time. A finished step shows up as the next
 * button sliding in to a positive x, usually with tk particles and the s_particle sound in the
 * log. Every scene's next sends an ad request and loads the following scene, and Escape loads the
 * previous one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class TankTests
{
    /// <summary>
    /// Reads the horizontal scroll position, 0 at the start of a list and 1 at its end.
    /// </summary>
    static float Scroll(string name) { return T(name).GetComponent<ScrollRect>().horizontalNormalizedPosition; }

    [Fact]
    public void ListButtonsShowTheirListAndScrollIt()
    {
        // TableBtn shows table_scroll beside bg_scroll and hides cap_scroll. Its scroll is 0 at
        // 0.45 s, between 0.4 and 0.6 at 1.0 s, and 1 later.
        Scene(1, "send DecorationManager TableBtn", "wait 0.45");
        Assert.Equal(new[] { 1f, 1f, 0f }, new[] { "bg_scroll", "table_scroll", "cap_scroll" }.Select(n => T(n).localScale.x));
        Assert.Equal(0, Scroll("table_scroll"));
        Run("wait 0.55");
        Assert.InRange(Scroll("table_scroll"), 0.4f, 0.6f);
        // CapBtn swaps the lists: table_scroll is hidden and cap_scroll is shown and scrolled to
        // 1, while bg_scroll stays shown.
        Run("wait 0.6", "send DecorationManager CapBtn", "wait 1.6");
        Assert.Equal(1, Scroll("table_scroll"));
        Assert.Equal(1, Scroll("cap_scroll"));
        Assert.Equal(new[] { 1f, 0f, 1f }, new[] { "bg_scroll", "table_scroll", "cap_scroll" }.Select(n => T(n).localScale.x));
    }

    [Fact]
    public void PickingATableAndACapShowsThemAndBringsNext()
    {
        // With a cap button selected, ChangeTable sets no table sprite.
        Scene(1, "wait 0.1", "select capBtn2", "send DecorationManager ChangeTable");
        Assert.Null(Sprite("e_table"));
        Run("select tableBtn3", "send DecorationManager ChangeTable", "wait 0.6");
        Assert.Equal("table-3", Sprite("e_table"));
        // A table alone plays no s_0 and leaves next parked at x 10. Adding a cap plays s_0 and
        // brings next in to 4.5.
        Assert.False(Saw("sound: s_0"));
        Assert.Equal(10, T("next").position.x);
        Run("select capBtn2", "send DecorationManager ChangeCap", "wait 0.6");
        Assert.Equal("cap-2", Sprite("e_cap"));
        Assert.True(Saw("sound: s_0"));
        Assert.Equal(4.5f, T("next").position.x, 3);
    }

    [Fact]
    public void SetupNextAsksForAnAdAndLoadsTheOrnaments()
    {
        Scene(1, "wait 0.1");
        // Clearing the log first makes the order exact: the button sound, the ad request, then the
        // load of scene 2.
        Then("send DecorationManager next", "wait 0.02");
        Assert.Equal(new[] { "sound: s_btn", "ad: interstitial ads", "load: 2" }, Engine.Log);
    }

    [Fact]
    public void OrnamentsDroppedInTheBasketStayThereAndElevenBringNext()
    {
        // A drop at the origin, outside the basket, leaves obj1 at (-4.2, 2) with its indicators
        // hidden.
        Scene(2, "wait 0.1", "drag obj1 0 0");
        At(-4.2f, 2, T("obj1").position);
        Assert.Equal(0, T("ind2").localScale.x);
        Assert.Equal(0, T("ind1").GetComponent<SpriteRenderer>().color.a);
        // A drop at (3, -2) parents the ornament to rectBasket at half scale near that point,
        // shows ind2 and restores the cursor, but one ornament does not finish the step.
        Run("drag obj1 3 -2", "wait 0.6");
        Assert.True(Cursor.visible);
        var ornament = T("obj1");
        Assert.Same(T("rectBasket"), ornament.parent);
        Assert.Equal(0.5f, ornament.localScale.x);
        Assert.InRange(ornament.position.x, 2.9f, 3.5f);
        Assert.Equal(-2, ornament.position.y, 3);
        Assert.Equal(0.5f, T("ind2").localScale.x);
        Assert.False(Saw("particles: tk"));
        // obj2 to obj11 make 11 ornaments in the basket, which ends the step and brings next to
        // 4.2.
        Run(Enumerable.Range(2, 10).Select(i => "drag obj" + i + " 3 -2").Append("wait 0.6").ToArray());
        Assert.Equal(11, T("rectBasket").childCount);
        Assert.True(Saw("particles: tk") && Saw("sound: s_particle"));
        Assert.Equal(4.2f, T("next").position.x, 3);
    }

    [Fact]
    public void TheNetCarriesEachFishToTheNewTank()
    {
        // Picking up the net at the origin places it at (-2.32, 0.5).
        Scene(3, "wait 0.1", "drag net 0 0");
        At(-2.32f, 0.5f, T("net").position);
        Assert.Equal(1, T("fish-1").localScale.x);
        // One carry to (2.8, 1) hides fish-1 and shows fish-10 at 0.5. fish-2 waits for the next
        // carry, and the net keeps its Drag component.
        Run("drag net 2.8 1", "wait 3.1");
        Assert.Equal(0, T("fish-1").localScale.x);
        Assert.Equal(0.5f, T("fish-10").localScale.x);
        Assert.Equal(1, T("fish-2").localScale.x);
        Assert.NotNull(T("net").GetComponent<Drag>());
        Assert.False(Saw("particles: tk"));
        // After three carries, fish 2 and 3 are moved as well, next comes in at 4.25 and the net
        // leaves to x -5.
        Run("drag net 2.8 1", "wait 3.1", "drag net 2.8 1", "wait 3.6");
        Assert.Equal(new[] { 0f, 0.5f, 0f, 0.5f }, new[] { "fish-2", "fish-20", "fish-3", "fish-30" }.Select(n => T(n).localScale.x));
        Assert.Equal(4.25f, T("next").position.x, 3);
        Assert.Equal(-5, T("net").position.x, 3);
        Assert.True(Saw("particles: tk") && Saw("sound: s_particle"));
    }

    [Fact]
    public void ThreePoursEmptyTheTankAndBringTheStick()
    {
        Scene(4, "wait 0.1");
        // Each pour, with the log cleared first, lowers the water's y scale to 0.4, then 0.2, then
        // 0.01, and logs s_dirt and the drops particles.
        foreach (var level in new[] { 0.4f, 0.2f, 0.01f })
        {
            Then("drag b_water 3 2", "wait 6.1");
            Assert.Equal(level, T("water").localScale.y, 3);
            Assert.True(Saw("sound: s_dirt") && Saw("particles: b_water_drops"));
        }
        Assert.True(Saw("particles: tk") && Saw("sound: s_particle"));
        // 1.5 s after the third pour both bottles slide to local x -8, the stick comes to x 0 and
        // b_out_dirt moves to -3.53.
        Run("wait 1.5");
        Assert.Equal(-8, T("b_water").localPosition.x, 3);
        Assert.Equal(-8, T("b_out_water").localPosition.x, 3);
        Assert.Equal(0, T("stick").position.x, 3);
        Assert.Equal(-3.53f, T("b_out_dirt").position.x, 3);
    }

    [Fact]
    public void ThreeScrapesShowTheDirtThenBringTheBrush()
    {
        Scene(4, "wait 0.1");
        foreach (var dirt in new[] { "dirt-1", "dirt-2", "dirt-3" })
        {
            // Each scrape changes d_1's sprite to the next dirt stage. After three, d_1 is hidden,
            // then the stick leaves and the brush arrives.
            Run("drag stick 3 2", "wait 6.1");
            Assert.Equal(dirt, Sprite("d_1"));
        }
        Assert.Equal(0, T("d_1").localScale.x);
        Run("wait 1.5");
        Assert.Equal(-8, T("stick").localPosition.x, 3);
        Assert.Equal(0, T("brush").position.x, 3);
    }

    [Fact]
    public void TheBrushScrubsTheTankAndTheShowerRinsesIt()
    {
        Scene(4, "wait 0.1");
        // The engine is driven directly to check the scrub sound: a drag to the origin plays
        // s_brush, and a drag to (5, 5) stops it.
        var brush = GameObject.Find("brush");
        Engine.Pointer = brush.transform.position;
        Engine.Send(brush, "OnMouseDown");
        Engine.Pointer = new Vector3(0, 0, 0);
        Engine.Frame(() => Engine.Send(brush, "OnMouseDrag"));
        Assert.True(T("s_brush").GetComponent<AudioSource>().isPlaying);
        Engine.Pointer = new Vector3(5, 5, 0);
        Engine.Frame(() => Engine.Send(brush, "OnMouseDrag"));
        Assert.False(T("s_brush").GetComponent<AudioSource>().isPlaying);
        Engine.Send(brush, "OnMouseUp");
        Run("drag brush 0 0 110");
        var layer = T("bb_layer").GetComponent<SpriteRenderer>();
        Assert.True(layer.color.a >= 1);
        Assert.Equal(0, T("d_dust").localScale.x);
        Run("wait 1.1");
        Assert.Equal(-1.5f, T("shower").position.y, 3);
        Assert.Equal(-5, T("brush").position.y, 3);
        // The shower fades the brushed layer back to alpha 0 and logs its water particles.
        Then("drag shower 0 0 110");
        Assert.True(layer.color.a <= 0.0001f);
        Assert.True(Saw("particles: shower_water"));
        Run("wait 1.1");
        Assert.Equal(4.2f, T("next").position.x, 3);
        Assert.True(Saw("particles: tk") && Saw("sound: s_particle"));
    }

    [Fact]
    public void NextAsksForAnAdAndLoadsTheFollowingSceneAndEscapeGoesBack()
    {
        // Scenes 2 and 4 use CleaningTwo and scene 3 uses CleaningOne. Next loads the scene after,
        // for example 3 to 4, and Escape loads the one before, 3 to 2.
        foreach (var (scene, script) in new[] { (2, "CleaningTwo"), (3, "CleaningOne"), (4, "CleaningTwo") })
        {
            Scene(scene, "send " + script + " next", "wait 0.02");
            Assert.Equal(new[] { "ad: interstitial ads", "load: " + (scene + 1) }, Engine.Log);
            Scene(scene, "key Escape 3");
            Assert.Equal(new[] { "load: " + (scene - 1) }, Engine.Log);
        }
    }
}
