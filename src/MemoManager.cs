/*
 * Runs the memory board. SetPanel resets the counters and timer, rebuilds a grid of 24 cards and
 * grows the panel into view, while two delayed coroutines play the name clip and the task clip.
 * CreateMemoPanel destroys the old cards, clears the shared pick state on BtnMemoPrefab, picks 12
 * distinct icons at random, doubles each and deals them in random order. Cards report matches
 * through machPair and SetPuzzleMatchTxt, which ends the game when every pair is found. Update
 * advances the timer only while the first click has started play and the game is not paused.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MemoManager : MonoBehaviour
{
    [SerializeField] private Memo memo_0;

    [SerializeField] AudioClip opis_zadania;
    [SerializeField] AudioClip memoClip;
    [SerializeField] GameObject btnPrefab;
    [SerializeField] GameObject panel;
    [SerializeField] Image imgPlanszaNr;
    [SerializeField] TextMeshProUGUI txtPlanszaNr;
    [SerializeField] TextMeshProUGUI txtPuzzleMatch;
    [SerializeField] TextMeshProUGUI txtTime;
    [SerializeField] TextMeshProUGUI txtPause;

    private GameManager gameManager;

    /// <summary>
    /// Set to 24 in SetPanel, so a board has 12 pairs and the icon set must hold at least 12 icons.
    /// </summary>
    public int elementNumber;
    public int machPair;
    private float timeStart;
    private float timeCurrent;
    /// <summary>
    /// Set by the first card click; Update counts time only while it is true and the game is not
    /// paused.
    /// </summary>
    public bool gamePlay;
    private int currentPanel;
    public bool timePause;


    private List<int> ikons = new List<int>();
    private List<int> choseIkons = new List<int>();
    private List<GameObject> respawnsBtnPrefab = new List<GameObject>();

    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();

        imgPlanszaNr.sprite = gameManager.imgPlanszaTlo;

        timeStart = 0;
        txtTime.enabled = false;

        timePause = false;
        txtPause.enabled = false;

        SetPanel(0);

        StartCoroutine(WaitAndPlayNazwa(0.5f));
        StartCoroutine(WaitAndPlayOpisZadania(1.7f));
    }

    private void Update()
    {
        if(gamePlay && !timePause)
        {
            CountTime();
        }
    }

    /// <summary>
    /// number only sets currentPanel, which the board label shows plus one; the grid size does not
    /// depend on it.
    /// </summary>
    public void SetPanel(int number)
    {
        machPair = 0;

        // timeStart is 0 from Start, so the clock restarts at 0.00 whenever a board is dealt.
        timeCurrent = timeStart;
        gamePlay = false;
        txtTime.text = timeCurrent.ToString("f2");

        currentPanel = number;

        timePause = false;
        txtPause.enabled = false;

        panel.SetActive(true);

        elementNumber = 24;
        CreateMemoPanel(0, elementNumber);

        StartCoroutine(PanelMemoReScale(0));
    }

    public void SetPlanszaNrTxt()
    {
        txtPlanszaNr.text = (currentPanel + 1).ToString();
    }

    public void PlayOpisZadania()
    {
        gameManager.PlaySelectedClip(opis_zadania);
    }

    private IEnumerator WaitAndPlayOpisZadania(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        PlayOpisZadania();
    }

    private IEnumerator WaitAndPlayNazwa(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        PlayNazwa();
    }

    public void PlayNazwa()
    {
        gameManager.PlaySelectedClip(memoClip);
    }
    private void CreateMemoPanel(int panelNumber, int elements)
    {
        SetPlanszaNrTxt();
        SetPuzzleMatchTxt(machPair);

        // The list is created at declaration, so this block runs on every call; on the first call
        // the lists are simply empty.
        if (respawnsBtnPrefab != null)
        {
            for (int i = 0; i < respawnsBtnPrefab.Count; i++)
            {
                Destroy(respawnsBtnPrefab[i]);
            }
            respawnsBtnPrefab.Clear();
            ikons.Clear();
            choseIkons.Clear();

            // Clearing the static picks keeps a half-finished pair from the previous board from
            // pointing at destroyed buttons.
            BtnMemoPrefab.FirstClickBtn = null;
            BtnMemoPrefab.SecondClickBtn = null;
            BtnMemoPrefab.FirstSpriteClicked = null;
            BtnMemoPrefab.SecondSpriteClicked = null;
            BtnMemoPrefab.match = false;
        }

        for (int i = 0; i < memo_0.GetIkonsCount(); i++)
        {
            ikons.Add(i);
        }

        // Example: with 24 elements this runs 12 times; each pass takes a random remaining icon
        // index, adds it twice and removes it from ikons, so no icon appears in two pairs.
        for (int r = 0; r < elements / 2; r++)
        {
            int item = Random.Range(0, ikons.Count);
            choseIkons.Add(ikons[item]);
            choseIkons.Add(ikons[item]);
            ikons.RemoveAt(item);
        }

        // Each card draws and removes a random entry from the 24 doubled indices, which spreads
        // the pairs across the panel's child order.
        for (int r = 0; r < elements; r++)
        {
            int item = Random.Range(0, choseIkons.Count);
            GameObject prefab = Instantiate(btnPrefab, panel.transform);
            // The icon is assigned after Instantiate, so the card's Awake has already shown the
            // face-down sprite; memo_ikona is read only on click.
            prefab.GetComponent<BtnMemoPrefab>().memo_ikona = memo_0.GetIkon(choseIkons[item]);
            respawnsBtnPrefab.Add(prefab);
            choseIkons.RemoveAt(item);
        }
    }

    /// <summary>
    /// Grows the panel from scale 0 by 0.04 per step until it reaches at least 0.99 (25 steps,
    /// about 1.0), then sets exactly 1 to drop float drift.
    /// </summary>
    private IEnumerator PanelMemoReScale(int panelNr)
    {
        float size = 0;
        panel.GetComponent<Transform>().localScale = new Vector3(size, size, 1);

        while (size < 0.99)
        {
            size += 0.04f;
            panel.GetComponent<Transform>().localScale = new Vector3(size, size, 1);

            yield return new WaitForSeconds(0.01f);
        }

        panel.GetComponent<Transform>().localScale = new Vector3(1f, 1f, 1);
    }


    /// <summary>
    /// Shows, for 24 elements, "Odkryto n z 12 par"; reaching elementNumber / 2 pairs triggers
    /// WinGame.
    /// </summary>
    public void SetPuzzleMatchTxt(int matchPair)
    {
        txtPuzzleMatch.text = "Odkryto " + matchPair.ToString() + " z " + (elementNumber / 2).ToString() + " par";

        if (matchPair == elementNumber / 2)
        {
            WinGame();
        }
    }

    public void CountTime()
    {
        timeCurrent += Time.deltaTime;

        txtTime.text = timeCurrent.ToString("f2");
    }

    /// <summary>
    /// During play with the timer visible this pauses or resumes; otherwise it shows or hides the
    /// timer text. Pausing stops timing in Update and makes cards non-interactable.
    /// </summary>
    public void TxtTimeOnOff()
    {
        if(txtTime.enabled && gamePlay)
        {
            if (timePause)
            {
                timePause = false;
                txtPause.enabled = false;
            }
            else
            {
                timePause = true;
                txtPause.enabled = true;
            }
        }else if (txtTime.enabled)
        {
            txtTime.enabled = false;
        }
        else
        {
            txtTime.enabled = true;
        }
    }

    /// <summary>
    /// Stops the clock; the shown time keeps its final value.
    /// </summary>
    public void WinGame()
    {
        gamePlay = false;
        gameManager.PlaySound(2);
    }

    /// <summary>
    /// Disables every card, plays sound 1 and deals the same board number again after 1.6 seconds.
    /// </summary>
    public void LostGame()
    {
        gamePlay = false;

        for (int i = 0; i < respawnsBtnPrefab.Count; i++)
        {
            respawnsBtnPrefab[i].GetComponent<Button>().enabled = false;
        }

        gameManager.PlaySound(1);
        StartCoroutine(waitChangePanel(currentPanel));
    }

    private IEnumerator waitChangePanel(int panelNumber)
    {
        yield return new WaitForSeconds(1.6f);
        SetPanel(panelNumber);
    }
}
