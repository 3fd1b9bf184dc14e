/*
 * Runs a sequence of drag-and-drop boards built from the Zwroty assets in zwroty_0. Start resets
 * the shared Draggable counter, queues the intro clips and shows the first board. The arrow
 * buttons move taskNr and rebuild the board through SetDragabbleObj, which fills the four Drag
 * slots and animates the panel in. taskNr and taskCount, shown as the counter text, are the state
 * every step reads.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ZwrotyManager : MonoBehaviour
{
    [SerializeField] public Zwroty[] zwroty_0;

    [SerializeField] private TextMeshProUGUI txtGloskaName;
    [SerializeField] private AudioClip opis_zadania;
    [SerializeField] private AudioClip zwrotyClip;
    [SerializeField] private Image imgPlanszaNr;
    [SerializeField] private TextMeshProUGUI txtPlanszaNr;
    [SerializeField] GameObject[] Drag;
    [SerializeField] private GameObject panelDragDrop;
    [SerializeField] private Image imgTxt;

    [SerializeField] private Button btnLeft;
    [SerializeField] private Button btnRight;
    private GameManager gameManager;


    public int taskNr= 0;
    private int dragObjCount = 4;
    public int taskCount;
    public AudioClip txtClip;
    private List<int> dragObj = new List<int>();
    private int randomNumber;
    public bool isReScale = false;

    public GameObject spot1;
    public GameObject spot2;
    public Sprite imgKafelek;

    private void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        imgPlanszaNr.sprite = gameManager.imgPlanszaTlo;
        // The name clip plays 0.5 s after Start and the task description 1.7 s after Start.
        StartCoroutine(WaitAndPlayNazwa(0.5f));
        StartCoroutine(WaitAndPlayOpisZadania(1.7f));
        Draggable.matchDragObj = 0;
        taskNr = 0;
        taskCount = zwroty_0.Length;
        SetPlanszaNrTxt();
        SetDragabbleObj();
    }

    public void PlayOpisZadania()
    {
        gameManager.PlaySelectedClip(opis_zadania);
    }
    public void PlayNazwa()
    {
        gameManager.PlaySelectedClip(zwrotyClip);
    }
    public void PlayTxt()
    {
        gameManager.PlaySelectedClip(txtClip);
    }
    IEnumerator WaitAndPlayOpisZadania(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        PlayOpisZadania();
    }
    IEnumerator WaitAndPlayNazwa(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        PlayNazwa();
    }
    IEnumerator WaitAndPlayTxt(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        PlayTxt();
    }
    public void SetPlanszaNrTxt()
    {
        // taskNr is zero-based, so board 0 of 5 shows "1 / 5".
        txtPlanszaNr.text = (taskNr + 1) + " / " + taskCount;
    }
    public void BtnLeftClick()
    {
        // There is no lower bound check here; this relies on SetDragabbleObj hiding btnLeft while
        // taskNr is 0.
        taskNr -= 1;
        gameManager.PlaySound(0);
        SetPlanszaNrTxt();
        SetDragabbleObj();
    }
    public void BtnRightClick()
    {
        if(taskNr < taskCount - 1) 
        {
            taskNr += 1;
            gameManager.PlaySound(0);
            SetPlanszaNrTxt();
            SetDragabbleObj();

        }
        
    }


    private void SetDragabbleObj()
    {
        // Draggable's static match state is reset before every board. The arrow buttons are shown
        // only where a neighbouring board exists.
        Draggable.machOne = false;
        Draggable.matchDragObj = 0;

        btnRight.gameObject.SetActive(false);
        btnLeft.gameObject.SetActive(false);
        if(taskNr+1 < taskCount)
        {
            btnRight.gameObject.SetActive(true);
        }
        if(taskNr > 0)
        {
            btnLeft.gameObject.SetActive(true);
        }        
        imgTxt.sprite = zwroty_0[taskNr].GetTxtImage();
        txtClip = zwroty_0[taskNr].GetClip();

        int count = zwroty_0[taskNr].GetDragSpriteCount();
        int prew = 0;
        // The slots take sprite indices 0 and 1 plus two random indices from 2 to count minus one,
        // since Random.Range excludes its upper bound. Each Zwroty therefore needs at least three
        // drag sprites. The second random pick differs from the first only when count exceeds 3.
        // With count 5, dragObj could become [0, 1, 4, 3].
        for (int i = 0; i < dragObjCount; i++)
        {
            if (i < 2)
            {
                dragObj.Add(i);
            }
            else
            {
                do
                {
                    randomNumber = Random.Range(2, count);
                } while (randomNumber == prew && count > 3);
                dragObj.Add(randomNumber);
                prew = randomNumber;
            }
            Drag[i].GetComponent<Draggable>().SetStartSettings();
        }

        for (int i = 0; i < dragObjCount; i++)
        {
            // Shuffle: each slot takes a random remaining index and gets objName as that index
            // plus one, then the value is removed. Remove drops only the first copy, so a repeated
            // index still fills two slots.
            randomNumber = Random.Range(0, dragObj.Count);
            int objNr = dragObj[randomNumber];
            Drag[i].GetComponent<Draggable>().objName = (objNr + 1).ToString();
            Drag[i].GetComponent<Image>().sprite = zwroty_0[taskNr].GetDragSprite(objNr);
            dragObj.Remove(objNr);
        }

        dragObj.Clear();
        StartCoroutine(PanelDragDropReScale());
    }
    IEnumerator PanelDragDropReScale()
    {
        isReScale = true;
        float size = 0;
        panelDragDrop.GetComponent<Transform>().localScale = new Vector3(size, size, 1);

        // The scale grows by 0.04 about every 0.01 s, so about 25 steps reach 1. The final line
        // sets exactly 1 to drop float drift, and isReScale stays true for the whole animation.
        while (size < 0.99)
        {
            size += 0.04f;

            panelDragDrop.GetComponent<Transform>().localScale = new Vector3(size, size, 1);
            yield return new WaitForSeconds(0.01f);
        }

        panelDragDrop.GetComponent<Transform>().localScale = new Vector3(1, 1, 1);
        isReScale = false;
    }
    IEnumerator waitForGObtnRight()
    {
        // Both arrows stay non-interactable for 3.5 s, then the board advances unless it is the
        // last one.
        btnLeft.interactable = false;
        btnRight.interactable = false;
        yield return new WaitForSeconds(3.5f);
        BtnRightClick();
        btnLeft.interactable = true;
        btnRight.interactable = true;
    }
    public void BtnRightwait()
    {
        StartCoroutine(waitForGObtnRight());
    }

}
