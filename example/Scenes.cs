// The game's scenes, laid out in code in build order: each holds the objects its scripts find,
// with the components they get. Art is left out: sprites are blank and carry only their names.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Lays out scene n by creating objects in a fixed order; Host hands this method to
    /// Engine.BuildScene. An index outside 0 to 7 only prints a notice and creates nothing.
    /// </summary>
    public static void Build(int scene)
    {
        switch (scene)
        {
            case 0:
                Make("MainMenu", 0, 0, typeof(MainMenu));
                Make("bg1", 0, 0, typeof(AudioSource), typeof(BgSoundScript));
                Make("bg2", 0, 0, typeof(AudioSource));
                Make("ExitDialog", -10, 0, typeof(ExitDialog));
                // The three menu buttons share the point (0, -3) and differ only by name.
                foreach (var name in new[] { "play", "more", "policy" })
                    Make(name, 0, -3, typeof(tk2dButton));
                Make("AdsTestPackage", 0, 0, typeof(AdsTestPackage));
                // Components are configured right after Make returns, before the host runs any
                // frame; the blink gets the fourteen frames frame-1 to frame-14 and repeats them.
                var blink = Make("blink", -4, 3, typeof(SpriteRenderer), typeof(BlinkAnimation)).GetComponent<BlinkAnimation>();
                blink.animArray = Sprites("frame-", 14);
                blink.loop = true;
                Make("card", 4, 3, typeof(SpriteRenderer), typeof(BoxCollider), typeof(GetName));
                foreach (var effect in new[] { FullRotate.SelectEffect.rotateInLoop, FullRotate.SelectEffect.scalePingPong, FullRotate.SelectEffect.shakePositionInLoop })
                    Make(effect.ToString(), (int)effect * 2 - 2, 3, typeof(FullRotate)).GetComponent<FullRotate>().currentEffect = effect;
                var jump = Make("jump", -2, -2, typeof(Jump)).GetComponent<Jump>();
                jump.jumpx = 2;
                jump.jumpy = -1;
                Make("rotstion", 2, 2, typeof(Rotstion)).GetComponent<Rotstion>().rotationvalue = 15;
                var fish = Make("fish", 0, 1);
                for (int i = 1; i <= 3; i++)
                    Child(fish, "fish" + i).transform.localScale = Vector2.zero;
                Make("FishAnim", 0, 0, typeof(FishAnim));
                Make("ColliderDetector", 3, -2, typeof(ColliderDetector), typeof(iTweenPath));
                break;
            case 1:
                // Scene 1 holds eight tables and eight caps, each with a button, plus three scroll
                // lists and the objects e_table and e_cap.
                var decoration = Make("DecorationManager", 0, 0, typeof(DecorationManager)).GetComponent<DecorationManager>();
                decoration.ArrTable = Sprites("table-", 8);
                decoration.ArrCap = Sprites("cap-", 8);
                for (int i = 0; i < 8; i++)
                {
                    // Buttons run from x = -4 for i = 0 to x = 3 for i = 7; a table button shows
                    // the very sprite stored in ArrTable, while a cap button gets a separate
                    // sprite named after its cap, such as cap-3-icon for i = 2.
                    Make("tableBtn" + (i + 1), i - 4, -4, typeof(Image)).GetComponent<Image>().sprite = decoration.ArrTable[i];
                    Make("capBtn" + (i + 1), i - 4, -4, typeof(Image)).GetComponent<Image>().sprite = new Sprite { name = decoration.ArrCap[i].name + "-icon" };
                }
                foreach (var name in new[] { "bg_scroll", "table_scroll", "cap_scroll" })
                    Make(name, 0, -4, typeof(ScrollRect)).transform.localScale = Vector2.zero;
                Make("e_table", 0, -1, typeof(SpriteRenderer));
                Make("e_cap", 0, 1, typeof(SpriteRenderer));
                Make("s_btn", 0, 0, typeof(AudioSource));
                Make("s_0", 0, 0, typeof(AudioSource));
                // next is a bare object with no components, placed at x = 10.
                Make("next", 10, -4);
                Make("tk", 0, 0, typeof(ParticleSystem));
                break;
            case 2:
                for (int i = 1; i <= 11; i++)
                    Make("obj" + i, i * 0.8f - 5, 2, typeof(SpriteRenderer), typeof(Drag)).tag = "obj";
                // Only the basket lies near the pieces; the demo and water areas are parked far
                // away at (50, 50) and (60, 60).
                Areas(new Vector2(3, -2), new Vector2(50, 50), new Vector2(60, 60));
                Make("ind1", -3, 0, typeof(SpriteRenderer));
                Make("ind2", 3, 0).transform.localScale = Vector2.zero;
                // Scene 2 gets CleaningTwo without assigning arrSp, unlike scene 4.
                Make("CleaningTwo", 0, 0, typeof(CleaningTwo));
                Sounds("s_btn", "s_particle");
                Make("next", 10, -4);
                Make("tk", 0, 0, typeof(ParticleSystem));
                break;
            case 3:
                Make("CleaningOne", 0, 0, typeof(CleaningOne));
                for (int i = 1; i <= 3; i++)
                {
                    // The visible fish-1 to fish-3 stand at x 2.4, 2.8 and 3.2; their hidden
                    // partners fish-10, fish-20 and fish-30, named by appending 0, stand at x
                    // -2.6, -2.2 and -1.8.
                    Make("fish-" + i, 2 + i * 0.4f, 1, typeof(SpriteRenderer));
                    Make("fish-" + i + "0", -3 + i * 0.4f, 0, typeof(SpriteRenderer)).transform.localScale = Vector2.zero;
                }
                // fish_demo and the net share the point (-2.32, 0.5), and net_fish moves with the
                // net as its child.
                Make("fish_demo", -2.32f, 0.5f).transform.localScale = Vector2.zero;
                Child(Make("net", -2.32f, 0.5f, typeof(SpriteRenderer), typeof(Drag)), "net_fish");
                // In this scene the demo area at (2.82, 1) is the one in reach; basket and water
                // are parked away.
                Areas(new Vector2(50, 50), new Vector2(2.82f, 1), new Vector2(60, 60));
                Make("ind40", 0, 0);
                Make("ind50", 0, 0);
                Sounds("s_btn", "s_particle");
                Make("next", 10, -4);
                Make("tk", 0, 0, typeof(ParticleSystem));
                break;
            case 4:
                // Scene 4 gives CleaningTwo the three dirt sprites dirt-1 to dirt-3.
                Make("CleaningTwo", 0, 0, typeof(CleaningTwo)).GetComponent<CleaningTwo>().arrSp = Sprites("dirt-", 3);
                // Each tool that drips or sprays carries its particle system as a child, so the
                // effect starts at the tool's position.
                Child(Make("b_water", -2.32f, 0.5f, typeof(SpriteRenderer), typeof(Drag)), "b_water_drops", typeof(ParticleSystem));
                Make("water", 0, -1);
                Make("b_out_water", -3.53f, -3);
                // The stick, brush and b_out_dirt start at x = 10 and the shower at y = -10, away
                // from the middle of the scene.
                var stick = Make("stick", 10, 0.5f, typeof(SpriteRenderer), typeof(Drag));
                Child(stick, "stick_drops", typeof(ParticleSystem));
                Child(stick, "stick_dirt").transform.localScale = Vector2.zero;
                Make("b_out_dirt", 10, -3);
                Make("d_1", 0, 0, typeof(SpriteRenderer));
                Make("brush", 10, -1, typeof(SpriteRenderer), typeof(Drag));
                Child(Make("shower", 2, -10, typeof(SpriteRenderer), typeof(Drag)), "shower_water", typeof(ParticleSystem));
                // bb_layer spans 4 by 3 units but starts fully transparent, at alpha 0.
                var layer = Make("bb_layer", 0, 0, typeof(SpriteRenderer));
                layer.transform.localScale = new Vector2(4, 3);
                layer.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
                Make("d_dust", 0, 0);
                // Here the water area at (3, 2) is the one in reach.
                Areas(new Vector2(50, 50), new Vector2(60, 60), new Vector2(3, 2));
                foreach (var name in new[] { "ind30", "ind40", "ind50", "ind60" })
                    Make(name, 0, 0);
                Sounds("s_dirt", "s_brush", "s_shower", "s_particle", "s_btn");
                Make("next", 10, -4);
                Make("tk", 0, 0, typeof(ParticleSystem));
                break;
            case 5:
                // The bubble template is made as a scene object with its collider and
                // DestroyBubble, given its sprite child, and only then passed to Engine.Prefab.
                var bubbles = Make("BubbleGame", 0, 0, typeof(BubbleGame)).GetComponent<BubbleGame>();
                bubbles.bubble = Make("bubble", 0, 0, typeof(BoxCollider2D), typeof(DestroyBubble));
                Child(bubbles.bubble, "bubble_sprite", typeof(SpriteRenderer));
                Engine.Prefab(bubbles.bubble);
                // Three sprites named coin, bomb and shell, in that order.
                bubbles.ArrayCount = new[] { "coin", "bomb", "shell" }.Select(name => new Sprite { name = name }).ToArray();
                for (int i = 3; i <= 8; i++)
                    Make("fish-" + i, i - 5, 1, typeof(SpriteRenderer));
                // Both popups wait above the view at y = 10.
                Make("POPUP1", 0, 10);
                Make("POPUP", 0, 10);
                Make("timetext", 4, 4, typeof(tk2dTextMesh));
                Make("coinText", -4, 4, typeof(tk2dTextMesh));
                Make("coinCounter", -4, 4);
                Make("bb", 0, 0, typeof(ParticleSystem));
                Make("tk", 0, 0, typeof(ParticleSystem));
                Sounds("ss", "s_btn", "s_particle", "s_final");
                break;
            case 6:
                // Scene 6 has twelve ornament sprites and two layers of twelve children each at
                // zero scale; only the fish children have a SpriteRenderer.
                var shop = Make("ObjectManager", 0, 0, typeof(ObjectManager)).GetComponent<ObjectManager>();
                shop.arrObj = Sprites("ornament-", 12);
                var fishLayer = Make("fishLayer", 0, 0);
                var objLayer = Make("objLayer", 0, 0);
                for (int i = 1; i <= 12; i++)
                {
                    Child(fishLayer, "fish-" + i, typeof(SpriteRenderer)).transform.localScale = Vector2.zero;
                    Child(objLayer, "ornament-" + i).transform.localScale = Vector2.zero;
                }
                foreach (var kind in new[] { "fish", "obj" })
                    for (int i = 1; i <= 12; i++)
                    {
                        var button = Make(kind + "Btn" + i, 0, -4);
                        // Each of the 24 buttons sits at (0, -4) with a chain of children:
                        // fishBtn3 gets fishBtn3_icon, whose Image sprite is named fish-3, and
                        // fishBtn3_tag holding fishBtn3_price with the text 30, ten times the
                        // index.
                        Child(button, button.name + "_icon", typeof(Image)).GetComponent<Image>().sprite = new Sprite { name = kind == "fish" ? "fish-" + i : "ornament-" + i + "-icon" };
                        Child(Child(button, button.name + "_tag"), button.name + "_price", typeof(Text)).GetComponent<Text>().text = (10 * i).ToString();
                    }
                Make("coinText", 4, 4, typeof(tk2dTextMesh));
                Make("fish_scroll", -5, 0, typeof(ScrollRect));
                Make("object_scroll", 5, 0, typeof(ScrollRect));
                Make("POPUP", 10, 0);
                foreach (var name in new[] { "home", "menu", "rate", "reset", "ok", "bg_fish", "bg_object", "eq_back" })
                    Make(name, 0, -4);
                // The table starts half transparent, at alpha 0.5.
                Make("table", 0, 0, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
                Sounds("s_btn", "s_particle");
                Make("tk", 0, 0, typeof(ParticleSystem));
                Make("LastScene", 0, 0, typeof(LastScene));
                // The rate dialog starts at x = -10, left of the view.
                Make("RateUSDailouge", -10, 0, typeof(RateUSDailouge));
                Make("FinalScene", 0, 0, typeof(FinalScene));
                Make("DepthMask", 0, 10);
                break;
            case 7:
                var balloons = Make("BalloonGamePlay", 0, 0, typeof(BalloonGamePlay)).GetComponent<BalloonGamePlay>();
                // The name list has 25 entries: gift-0 to gift-16 at ids 0 to 16, then the eight
                // colour names at ids 17 to 24, so a sprite id picks a name by this order.
                var tk2dNames = Enumerable.Range(0, 17).Select(i => "gift-" + i)
                    .Concat(new[] { "red_u", "purple_u", "pink_u", "green_u", "red_b", "purple_b", "pink_b", "green_b" }).ToArray();
                // Two balloon templates are built, named and tagged balloon and empty; each gets
                // upper, bottom and gift sprites that all share one name array, and goes to
                // Engine.Prefab once complete.
                balloons.Balloons = new[] { "balloon", "empty" }.Select(tag =>
                {
                    var balloon = Make(tag, 0, 0, typeof(BoxCollider2D), typeof(DestroyBallon));
                    balloon.tag = tag;
                    foreach (var part in new[] { "upper", "bottom", "gift" })
                        Child(balloon, part, typeof(tk2dSprite)).GetComponent<tk2dSprite>().spriteNames = tk2dNames;
                    Engine.Prefab(balloon);
                    return balloon;
                }).ToArray();
                Make("D_intro", 0, 8);
                var final = Make("D_final", 0, 10);
                for (int i = 0; i < 5; i++)
                    Child(final, "D_final" + i);
                Make("score", 4, 4, typeof(tk2dTextMesh));
                Make("time", -4, 4, typeof(tk2dTextMesh));
                Make("parent", 0, 0);
                Make("balloonParticle", 0, 0, typeof(ParticleSystem));
                Make("gift_new", 0, 10, typeof(tk2dSprite)).GetComponent<tk2dSprite>().spriteNames = tk2dNames;
                Make("s_pop", 0, 0, typeof(AudioSource));
                // Child returns the new child, so pauseButton is PauseBtn under Paused_Menu.
                var pauseButton = Child(Make("Paused_Menu", -8, 4, typeof(Pause_Menu_New)), "PauseBtn");
                foreach (var name in new[] { "rate", "back", "home", "restart", "close", "fb" })
                    Child(pauseButton, name, typeof(BoxCollider)).GetComponent<BoxCollider>().enabled = false;
                Make("Links_Fun", 0, 0, typeof(Links_Fun));
                break;
            default:
                Console.WriteLine("scene " + scene + " is not laid out");
                break;
        }
    }

    /// <summary>
    /// Creates a root object at (x, y, 0) and adds the components in the order given; names are not
    /// checked, so a repeated name makes another object.
    /// </summary>
    static GameObject Make(string name, float x, float y, params Type[] components)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        foreach (var type in components)
            go.AddComponent(type);
        return go;
    }

    static GameObject Child(GameObject parent, string name, params Type[] components)
    {
        // A child starts at its parent's world x and y with z = 0, and is attached to the parent
        // afterwards.
        var go = Make(name, parent.transform.position.x, parent.transform.position.y, components);
        go.transform.parent = parent.transform;
        return go;
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        // Numbering starts at 1: Sprites("cap-", 8) gives cap-1 to cap-8, blank apart from their
        // names.
        return Enumerable.Range(1, count).Select(i => new Sprite { name = prefix + i }).ToArray();
    }

    static void Sounds(params string[] names)
    {
        // Each sound is its own object at the origin; AudioSource.Play logs it by this object
        // name, as sound: s_btn.
        foreach (var name in names)
            Make(name, 0, 0, typeof(AudioSource));
    }

    /// <summary>Drag looks up all three drop areas on every drag, so each scene with Drag holds them.</summary>
    static void Areas(Vector2 basket, Vector2 demo, Vector2 water)
    {
        // Each area is 3 by 2, so its renderer covers its position plus or minus 1.5 in x and 1 in
        // y: the scene 2 basket at (3, -2) spans x 1.5 to 4.5 and y -3 to -1.
        Make("rectBasket", basket.x, basket.y, typeof(SpriteRenderer)).transform.localScale = new Vector2(3, 2);
        Make("rectDemo", demo.x, demo.y, typeof(SpriteRenderer)).transform.localScale = new Vector2(3, 2);
        Make("rectWater", water.x, water.y, typeof(SpriteRenderer)).transform.localScale = new Vector2(3, 2);
    }
}
