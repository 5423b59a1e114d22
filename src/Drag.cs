/*
 * Lets the player drag an object with the mouse and turns drops onto named scene areas into game
 * steps: objects not tagged obj go into a demo area, tagged items go into a basket, water or
 * sticks go into a water area, and a brush and a shower first build up and then clear a layer's
 * alpha. A press saves the grab offset and the start position in GameManager.Instance.oldPos. Each
 * drag frame moves the object and tests the areas. Release snaps the object back to the saved
 * position. A drop that counts destroys this component, which ends the drag without that snap
 * back. Hint objects are shown at half scale and hidden at zero scale as each step starts and
 * ends.
 */
using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Unity sends the OnMouse callbacks below only to objects that have a collider, so a BoxCollider
/// is added if one is missing.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class Drag : MonoBehaviour
{
    /// <summary>
    /// Listeners are told of a press, of every drag frame and of the release. Each invoke is
    /// guarded because an event with no subscribers is null.
    /// </summary>
    public event Action ActionDownEvent;
    public event Action ActionMoveEvent;
    public event Action ActionUpEvent;

    /// <summary>
    /// Only its z is read, as the depth handed to ScreenToWorldPoint on press and on drag, so both
    /// calls map the cursor onto the same plane.
    /// </summary>
    private Vector3 screenPoint;
    /// <summary>
    /// Gap between the cursor's world point and the object's position at press time, kept so the
    /// object does not jump to centre itself on the cursor.
    /// </summary>
    private Vector3 offset;

    private void OnMouseDown()
    {

        offset = gameObject.transform.position -
        Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z));

        Cursor.visible = false;

        if (ActionDownEvent != null)
        {
            ActionDownEvent.Invoke();
        }           
        // oldPos is a Vector2, so the z of the start position is dropped, and OnMouseUp restores
        // the position with z set to 0.
        GameManager.Instance.oldPos = gameObject.transform.position; 
        GameObject.Find("s_btn").GetComponent<AudioSource>().Play();
        // Hint swap for each kind of object: scale 0 hides a hint and 0.5 shows it. OnMouseUp
        // resets these hints when the drag ends without a counted drop.
        if (gameObject.tag == "obj")
        {
            // This hint is hidden through alpha rather than scale, and OnMouseUp does not bring it
            // back.
            GameObject.Find("ind1").GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
            GameObject.Find("ind2").transform.localScale = new Vector2(0.5f, 0.5f);
        }
        if (gameObject.name == "b_water" || gameObject.name == "stick")
        {
            GameObject.Find("ind30").transform.localScale = new Vector2(0f, 0f);
            GameObject.Find("ind40").transform.localScale = new Vector2(0.5f, 0.5f);
        }
        if (gameObject.name == "brush" || gameObject.name == "shower")
        {
            GameObject.Find("ind50").transform.localScale = new Vector2(0f, 0f);
            GameObject.Find("ind60").transform.localScale = new Vector2(0.5f, 0.5f);
        }
        if (gameObject.name == "net")
        {
            GameObject.Find("ind40").transform.localScale = new Vector2(0.5f, 0.5f);
            GameObject.Find("ind50").transform.localScale = new Vector2(0f, 0f);
        }
    }
    private void OnMouseDrag()
    {
        Vector3 screenPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, screenPoint.z);

        // The saved offset keeps the grab point. Example: with the object at (1, 2) and the cursor
        // at (0.5, 2.5), the offset is (0.5, -0.5), and moving the cursor to (3, 0) puts the
        // object at (3.5, -0.5).
        Vector3 pos = Camera.main.ScreenToWorldPoint(screenPosition) + offset;

        transform.position = pos;

        if (ActionMoveEvent != null)
        {
            ActionMoveEvent.Invoke();
        }
        // Any object not tagged obj counts once its position is strictly inside rectDemo's
        // renderer bounds on both axes. Destroy only takes effect at the end of the frame, so the
        // area checks below still run for this call. CleaningOnePrep is called after the counter
        // is raised.
        if (gameObject.tag != "obj")
        {
            if (pos.x > GameObject.Find("rectDemo").transform.GetComponent<Renderer>().bounds.min.x)
            {
                if (pos.x < GameObject.Find("rectDemo").transform.GetComponent<Renderer>().bounds.max.x)
                {
                    if (pos.y > GameObject.Find("rectDemo").transform.GetComponent<Renderer>().bounds.min.y)
                    {
                        if (pos.y < GameObject.Find("rectDemo").transform.GetComponent<Renderer>().bounds.max.y)
                        {
                            GameObject.Find("ind40").transform.localScale = new Vector2(0f, 0f);
                            FindObjectOfType<CleaningOne>().fishCounter++;
                            Destroy(gameObject.GetComponent<Drag>());
                            FindObjectOfType<CleaningOne>().CleaningOnePrep();
                        }
                    }
                }
            }
        }
        // Only objects tagged obj are collected. Each one becomes a child of rectBasket, is halved
        // in scale and glides for 0.5 s to the basket's y, with x shifted by a random amount from
        // -0.1 to 0.5 so the items spread out.
        if (pos.x > GameObject.Find("rectBasket").transform.GetComponent<Renderer>().bounds.min.x)
        {
            if (pos.x < GameObject.Find("rectBasket").transform.GetComponent<Renderer>().bounds.max.x)
            {
                if (pos.y > GameObject.Find("rectBasket").transform.GetComponent<Renderer>().bounds.min.y)
                {
                    if (pos.y < GameObject.Find("rectBasket").transform.GetComponent<Renderer>().bounds.max.y && gameObject.tag == "obj")
                    {
                        gameObject.transform.parent = GameObject.Find("rectBasket").transform;
                        Destroy(gameObject.GetComponent<Drag>());
                        gameObject.transform.localScale = new Vector2(0.5f, 0.5f);
                        gameObject.transform.DOMove(new Vector2(GameObject.Find("rectBasket").transform.position.x + UnityEngine.Random.Range(-0.1f, 0.5f),
                        GameObject.Find("rectBasket").transform.position.y), 0.5f).SetEase(Ease.Linear);
                        // childCount counts every child of rectBasket, including the item just
                        // added. With an empty basket the eleventh item triggers the finish, and
                        // each later item triggers it again.
                        if (GameObject.Find("rectBasket").transform.childCount > 10)
                        {
                            GameObject.Find("next").transform.DOMoveX(4.2f, .5f);
                            GameObject.Find("tk").GetComponent<ParticleSystem>().Play();
                            GameObject.Find("s_particle").GetComponent<AudioSource>().Play();
                        }
                    }
                }
            }
        }
        // Inside rectWater, b_water and stick each raise their own CleaningTwo counter and call
        // the matching preparation method. Objects with other names pass through with no effect.
        if (pos.x > GameObject.Find("rectWater").transform.GetComponent<Renderer>().bounds.min.x)
        {
            if (pos.x < GameObject.Find("rectWater").transform.GetComponent<Renderer>().bounds.max.x)
            {
                if (pos.y > GameObject.Find("rectWater").transform.GetComponent<Renderer>().bounds.min.y)
                {
                    if (pos.y < GameObject.Find("rectWater").transform.GetComponent<Renderer>().bounds.max.y)
                    {
                        if (gameObject.name == "b_water")
                        {
                            GameObject.Find("ind40").transform.localScale = new Vector2(0f, 0f);
                            FindObjectOfType<CleaningTwo>().waterCounter++;
                            Destroy(gameObject.GetComponent<Drag>());
                            FindObjectOfType<CleaningTwo>().CleaningTwoPrep();
                        }
                        if (gameObject.name == "stick")
                        {
                            GameObject.Find("ind40").transform.localScale = new Vector2(0f, 0f);
                            FindObjectOfType<CleaningTwo>().dirtCounter++;
                            Destroy(gameObject.GetComponent<Drag>());
                            FindObjectOfType<CleaningTwo>().CleaningTwoPrepDirt();
                        }
                    }
                }
            }
        }
        // OnMouseDrag runs on every frame the button is held, so each frame inside bb_layer's
        // bounds adds 0.01 to its alpha. Starting from 0, about 100 frames of brushing reach 1.
        // Leaving the bounds on any side stops the brush sound.
        if (gameObject.name == "brush")
        {
            if (pos.x > GameObject.Find("bb_layer").transform.GetComponent<Renderer>().bounds.min.x)
            {
                if (pos.x < GameObject.Find("bb_layer").transform.GetComponent<Renderer>().bounds.max.x)
                {
                    if (pos.y > GameObject.Find("bb_layer").transform.GetComponent<Renderer>().bounds.min.y)
                    {
                        if (pos.y < GameObject.Find("bb_layer").transform.GetComponent<Renderer>().bounds.max.y)
                        {
                            GameObject.Find("ind60").transform.localScale = new Vector2(0f, 0f);
                            GameObject.Find("ind40").transform.localScale = new Vector2(0f, 0f);

                            // The colour is rebuilt as white, so any tint on bb_layer is replaced
                            // and only the alpha carries progress.
                            GameObject.Find("bb_layer").transform.GetComponent<SpriteRenderer>().color =
                            new Color(1, 1, 1, GameObject.Find("bb_layer").GetComponent<SpriteRenderer>().color.a + 0.01f);
                            // The isPlaying check keeps the looping sound from restarting on every
                            // frame.
                            if (!GameObject.Find("s_brush").GetComponent<AudioSource>().isPlaying)
                                GameObject.Find("s_brush").GetComponent<AudioSource>().Play();
                            // Full alpha ends brushing: the dust is hidden, the shower slides to y
                            // -1.5 over 1 s, and the brush leaves to y -5. Removing this component
                            // stops any further drags of the brush.
                            if (GameObject.Find("bb_layer").GetComponent<SpriteRenderer>().color.a >= 1)
                            {
                                GameObject.Find("d_dust").transform.localScale = new Vector2(0f, 0f);
                                GameObject.Find("shower").transform.DOMoveY(-1.5f, 1);
                                gameObject.transform.DOMoveY(-5f, 0.5f);
                                Destroy(gameObject.GetComponent<Drag>());
                            }
                        }
                        else
                            GameObject.Find("s_brush").GetComponent<AudioSource>().Stop();
                    }
                    else
                        GameObject.Find("s_brush").GetComponent<AudioSource>().Stop();
                }
                else
                    GameObject.Find("s_brush").GetComponent<AudioSource>().Stop();
            }
            else
                GameObject.Find("s_brush").GetComponent<AudioSource>().Stop();
        }
        // The shower reverses the brush. Each frame inside bb_layer takes 0.01 from the alpha and
        // plays the spray particles on the first child. The spray stops whenever the cursor leaves
        // the bounds. From an alpha of 1, about 100 frames empty it.
        if (gameObject.name == "shower")
        {
            if (pos.x > GameObject.Find("bb_layer").transform.GetComponent<Renderer>().bounds.min.x)
            {
                if (pos.x < GameObject.Find("bb_layer").transform.GetComponent<Renderer>().bounds.max.x)
                {
                    if (pos.y > GameObject.Find("bb_layer").transform.GetComponent<Renderer>().bounds.min.y)
                    {
                        if (pos.y < GameObject.Find("bb_layer").transform.GetComponent<Renderer>().bounds.max.y)
                        {
                            GameObject.Find("bb_layer").transform.GetComponent<SpriteRenderer>().color =
                            new Color(1, 1, 1, GameObject.Find("bb_layer").GetComponent<SpriteRenderer>().color.a - 0.01f);
                            if (!GameObject.Find("s_shower").GetComponent<AudioSource>().isPlaying)
                                GameObject.Find("s_shower").GetComponent<AudioSource>().Play();
                            GameObject.Find("ind40").transform.localScale = new Vector2(0f, 0f);
                            GameObject.Find("ind60").transform.localScale = new Vector2(0f, 0f);

                            gameObject.transform.GetChild(0).transform.GetComponent<ParticleSystem>().Play();

                            // A small threshold instead of exactly 0 lets the stepwise float
                            // subtraction still end the step.
                            if (GameObject.Find("bb_layer").GetComponent<SpriteRenderer>().color.a <= 0.0001f)
                            {
                                GameObject.Find("next").transform.DOMoveX(4.2f, 1);
                                GameObject.Find("tk").GetComponent<ParticleSystem>().Play();
                                GameObject.Find("s_particle").GetComponent<AudioSource>().Play();
                                gameObject.transform.DOMoveY(-5f, 0.5f);
                                Destroy(gameObject.GetComponent<Drag>());
                            }
                        }
                        else
                            gameObject.transform.GetChild(0).transform.GetComponent<ParticleSystem>().Stop();
                    }
                    else
                        gameObject.transform.GetChild(0).transform.GetComponent<ParticleSystem>().Stop();
                }
                else
                    gameObject.transform.GetChild(0).transform.GetComponent<ParticleSystem>().Stop();
            }
            else
                gameObject.transform.GetChild(0).transform.GetComponent<ParticleSystem>().Stop();
        }

    }
    /// <summary>
    /// A release without a counted drop: the object snaps back to the position saved at press,
    /// sounds and spray stop, and the hints return to their waiting state.
    /// </summary>
    private void OnMouseUp()
    {
        Cursor.visible = true;
        
        if (ActionUpEvent != null)
        {
            ActionUpEvent.Invoke();
        }
        gameObject.transform.position = GameManager.Instance.oldPos;
        if (gameObject.name == "shower")
        {
            if (GameObject.Find("s_shower").GetComponent<AudioSource>().isPlaying)
                GameObject.Find("s_shower").GetComponent<AudioSource>().Stop();

            gameObject.transform.GetChild(0).transform.GetComponent<ParticleSystem>().Stop();
        }
        if (gameObject.name == "brush")
        {
            GameObject.Find("s_brush").GetComponent<AudioSource>().Stop();
        }
        if (gameObject.tag == "obj")
        {
            GameObject.Find("ind2").transform.localScale = new Vector2(0f, 0f);
        }
        if (gameObject.name == "b_water" || gameObject.name == "stick")
        {
            GameObject.Find("ind40").transform.localScale = new Vector2(0.5f, 0.5f);
        }
        if (gameObject.name == "brush" || gameObject.name == "shower")
        {
            GameObject.Find("ind60").transform.localScale = new Vector2(0.5f, 0.5f);
        }
        // The net leaves both of its hints hidden after release.
        if (gameObject.name == "net")
        {
            GameObject.Find("ind40").transform.localScale = new Vector2(0f, 0f);
            GameObject.Find("ind50").transform.localScale = new Vector2(0f, 0f);
        }
    }
    // A drop destroys this component mid-drag, so OnMouseUp never runs; the cursor that
    // OnMouseDown hid comes back here.
    private void OnDestroy()
    {
        Cursor.visible = true;
    }
}
