/*
 * Lets a UI image be dragged with the mouse onto drop spots in a matching task. While not placed,
 * the object returns to its start position unless the manager is rescaling, and follows the cursor
 * while the left button is held over its collider. The static nowDragObj holds the name of the
 * object being dragged, so only one moves at a time. On a trigger, objects named "1" or "2" lock
 * onto the spot, grey that spot's image and add to matchDragObj; the second placement plays a
 * sound and asks ZwrotyManager to advance. Any other object is sent back.
 */
using UnityEngine;
using UnityEngine.UI;

public class Draggable : MonoBehaviour
{
    public string objName;

    private Collider2D thisColider;
    private Camera cam;
    private bool isDragged;
    private bool canByDragged;
    private bool onPosicion;
    private Vector3 startPosition;
    private bool isReScale;

    /// <summary>
    /// Static count of objects placed toward the current pair; reset to 0 after the second
    /// placement.
    /// </summary>
    public static int matchDragObj;

    private ZwrotyManager zwrotyManager;
    private GameManager gameManager;

    private Sprite ikon;
    private Sprite greyIkon;

    /// <summary>
    /// Static flag raised in OnTriggerEnter2D for objects named "1" or "2" and cleared once the
    /// drop is handled.
    /// </summary>
    public static bool machOne;
    private int objNameInt;

    /// <summary>
    /// Name of the object being dragged, or the literal string "null" when none is; a string
    /// marker, not a null reference.
    /// </summary>
    public static string nowDragObj;

    /// <summary>
    /// startPosition is captured here, so the object must be at its home position when the scene
    /// starts.
    /// </summary>
    void Start()
    {
        zwrotyManager = FindObjectOfType<ZwrotyManager>();
        gameManager = FindObjectOfType<GameManager>();
        thisColider = GetComponent<Collider2D>();
        cam = Camera.main;
        isDragged = false;
        canByDragged = true;
        onPosicion = false;
        startPosition = transform.position;
        ikon = gameObject.GetComponent<Image>().sprite;
        machOne = false;
        nowDragObj = "null";
    }

    void Update()
    {
        if (!onPosicion)
        {
            // Runs before the drag step, so a dragged object is reset and then moved to the cursor
            // in the same frame; after release it is back home on the next frame.
            if (transform.position != startPosition && !zwrotyManager.isReScale)
            {
                transform.position = startPosition;
            }

            Vector2 mousPosis = cam.ScreenToWorldPoint(Input.mousePosition);

            // Once this object owns nowDragObj it keeps moving even without the button check;
            // other objects can start a drag only while the button is held, dragging is allowed,
            // and no one else owns the drag.
            if ((Input.GetMouseButton(0) && canByDragged && nowDragObj == "null") || nowDragObj == objName)
            {
                // The drag begins only if the collider Physics2D reports under the cursor is this
                // object's own.
                if (Physics2D.OverlapPoint(mousPosis) == thisColider)
                {
                    isDragged = true;
                    nowDragObj = objName;
                }

                if (isDragged)
                {
                    transform.position = mousPosis;
                }

            }
            else
            {
                isDragged = false;
            }

            // Releasing the button frees the drag slot and re-allows dragging after a rejected
            // drop.
            if (Input.GetMouseButtonUp(0))
            {
                canByDragged = true;
                nowDragObj = "null";
            }
        }
    }

    /// <summary>
    /// Returns the object to its unplaced state and restores both spots' face-down sprite and
    /// trigger colliders so they accept drops again; only spot1 is reactivated.
    /// </summary>
    public void SetStartSettings()
    {
        transform.position = startPosition;
        isDragged = false;
        canByDragged = true;
        onPosicion = false;

        zwrotyManager.spot1.SetActive(true);

        gameObject.GetComponent<Image>().color = new Color32(250, 250, 250, 250);

        zwrotyManager.spot1.GetComponent<Image>().sprite = zwrotyManager.imgKafelek;
        zwrotyManager.spot2.GetComponent<Image>().sprite = zwrotyManager.imgKafelek;

        zwrotyManager.spot1.GetComponent<CircleCollider2D>().isTrigger = true;
        zwrotyManager.spot2.GetComponent<CircleCollider2D>().isTrigger = true;
    }

    /// <summary>
    /// Expects the entered collider to carry a DraggableSpot. Its name "1" or "2" selects which
    /// spot gets the grey sprite, chosen by objNameInt (0 for object "1", 1 for object "2").
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (objName == "1" || objName == "2")
        {
            machOne = true;

            if (objName == "1")
            {
                objNameInt = 0;
            }
            if (objName == "2")
            {
                objNameInt = 1;
            }
        }

        if (machOne)
        {
            if (collision.GetComponent<DraggableSpot>().GetName() == "1")
            {
                gameObject.GetComponent<Image>().sprite = null;
                gameObject.GetComponent<Image>().color = new Color32(0, 0, 0, 0);

                zwrotyManager.spot1.GetComponent<Image>().sprite = zwrotyManager.zwroty_0[zwrotyManager.taskNr].GetDragSpriteGrey(objNameInt);
                zwrotyManager.spot1.GetComponent<Image>().color = new Color32(250, 250, 250, 250);
                zwrotyManager.spot1.GetComponent<CircleCollider2D>().isTrigger = false;
            }
            if (collision.GetComponent<DraggableSpot>().GetName() == "2")
            {
                gameObject.GetComponent<Image>().sprite = null;
                gameObject.GetComponent<Image>().color = new Color32(0, 0, 0, 0);

                zwrotyManager.spot2.GetComponent<Image>().sprite = zwrotyManager.zwroty_0[zwrotyManager.taskNr].GetDragSpriteGrey(objNameInt);
                zwrotyManager.spot2.GetComponent<Image>().color = new Color32(250, 250, 250, 250);
                zwrotyManager.spot2.GetComponent<CircleCollider2D>().isTrigger = false;
            }

            transform.position = collision.transform.position;
            canByDragged = false;
            onPosicion = true;

            // Example: the first placement raises matchDragObj from 0 to 1; the second plays sound
            // 2 on the last task (taskNr == taskCount - 1) or sound 3 otherwise, then asks the
            // manager to advance and resets the count to 0.
            if (matchDragObj == 0)
            {
                matchDragObj = matchDragObj + 1;
            }
            else
            {
                if (zwrotyManager.taskNr == zwrotyManager.taskCount - 1)
                {
                    gameManager.PlaySound(2);
                }
                else
                {
                    gameManager.PlaySound(3);
                }

                zwrotyManager.BtnRightwait();

                matchDragObj = 0;
            }
            machOne = false;
        }
        else
        {
            // Rejected drop: the object goes home and stays undraggable until the mouse button is
            // released.
            transform.position = startPosition;
            canByDragged = false;
            nowDragObj = "null";
        }
    }
}
