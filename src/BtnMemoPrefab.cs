/*
 * Drives one card of a memory (matching pairs) board: each card starts face down and, when
 * clicked, flips to its icon with a squash-and-stretch scale animation. Static fields shared by
 * every card track the pair being picked, so the first click records a card and the second
 * compares the two icons. A match disables both buttons and raises the manager's pair count. A
 * mismatch sets the match flag and flips both cards back after a delay. Each frame, whether the
 * card accepts clicks follows the manager's pause flag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BtnMemoPrefab : MonoBehaviour
{
    /// <summary>
    /// Face-down sprite, applied in Awake and restored whenever a card is turned back; memo_ikona
    /// is assigned per card by the manager after instantiation.
    /// </summary>
    [SerializeField] private Sprite memo_kafelek;
    public Sprite memo_ikona;

    /// <summary>
    /// Static, so all cards on the board share one pair in progress; MemoManager clears these
    /// whenever it rebuilds the panel.
    /// </summary>
    public static Sprite FirstSpriteClicked;
    public static Sprite SecondSpriteClicked;
    public static Button FirstClickBtn;
    public static Button SecondClickBtn;

    /// <summary>
    /// Set after a mismatch. The next click on any card clears both slots before counting itself as
    /// a new first pick, so play continues while the mismatched cards are still flipping back.
    /// </summary>
    public static bool match;

    Button btn;
    private GameManager gameManager;
    private MemoManager memoManager;


    public void Awake()
    {
        gameObject.GetComponent<Image>().sprite = memo_kafelek;
    }

    public void Update()
    {
        if (memoManager.timePause)
        {
            gameObject.GetComponent<Button>().interactable = false;
        }
        else
        {
            gameObject.GetComponent<Button>().interactable = true;
        }
    }
    void Start()
    {
        gameManager = FindObjectOfType<GameManager>();
        memoManager = FindObjectOfType<MemoManager>();
        btn = GetComponent<Button>();
    }

    /// <summary>
    /// The first click on a fresh board also starts the manager's timer through gamePlay.
    /// </summary>
    public void BtnClick()
    {
        if (!memoManager.gamePlay)
        {
            memoManager.gamePlay = true;
        }

        if (match)
        {
            SecondClickBtn = null;
            FirstClickBtn = null;
            match = false;
        }

        if (FirstClickBtn == null)
        {
            // Disabling the Button component keeps the same card from being picked again as the
            // second card of its own pair.
            btn.enabled = false;
            StartCoroutine(FlipCard(0.0001f, 1f, btn));
            FirstSpriteClicked = memo_ikona;
            FirstClickBtn = btn;

        }
        else if (SecondClickBtn == null)
        {
            btn.enabled = false;
            StartCoroutine(FlipCard(0.0001f, 1f, btn));
            SecondSpriteClicked = memo_ikona;
            SecondClickBtn = btn;

            // Sprites are compared by reference, so two cards match only when the manager gave
            // them the same icon asset.
            if (FirstSpriteClicked == SecondSpriteClicked)
            {
                gameManager.PlaySound(3);
                FirstClickBtn.enabled = false;
                SecondClickBtn.enabled = false;

                // On a match the slots are cleared at once, so the next click begins a new pair
                // without waiting.
                SecondClickBtn = null;
                FirstClickBtn = null;

                match = false;
                memoManager.machPair += 1;
                SetPuzzleMatchTxt();
            }
            else
            {
                match = true;
                // Both flip-backs run as coroutines on this card but animate the passed buttons;
                // the slots stay filled until the next click clears them through the match flag.
                StartCoroutine(WaitAndReturn(0.0001f, 1f, FirstClickBtn));
                StartCoroutine(WaitAndReturn(0.0001f, 1f, SecondClickBtn));

            }
        }
    }

    /// <summary>
    /// Shrinks the Y scale by 0.07 per step from 1 until it is at most 0.1 (13 steps, ending near
    /// 0.09), swaps face-down and icon sprites, then grows back until it reaches at least 0.99 (13
    /// more steps, about 1.0). The tiny wait is shorter than a frame, so each step takes about one
    /// frame.
    /// </summary>
    IEnumerator FlipCard(float duration, float size, Button button)
    {
        while (size > 0.1)
        {
            size -= 0.07f;
            transform.localScale = new Vector3(1, size, 1);
            yield return new WaitForSeconds(duration);
        }

        if (button.GetComponent<Image>().sprite == memo_kafelek)
        {
            btn.GetComponent<Image>().sprite = memo_ikona;
        }
        else
        {
            button.GetComponent<Image>().sprite = memo_kafelek;
        }

        while (size < 0.99)
        {
            size += 0.07f;
            transform.localScale = new Vector3(1, size, size);
            yield return new WaitForSeconds(duration);
        }
    }

    /// <summary>
    /// Waits one second so both icons stay visible, runs the same shrink, swap and grow on the
    /// given card, then re-enables its Button so it can be picked again.
    /// </summary>
    IEnumerator WaitAndReturn(float duration, float size, Button button)
    {
        yield return new WaitForSeconds(1);

        while (size > 0.1)
        {
            size -= 0.07f;
            button.transform.localScale = new Vector3(1, size, 1);
            yield return new WaitForSeconds(duration);
        }

        button.GetComponent<Image>().sprite = memo_kafelek;

        while (size < 0.99)
        {
            size += 0.07f;
            button.transform.localScale = new Vector3(1, size, size);
            yield return new WaitForSeconds(duration);
        }

        button.enabled = true;
    }

    /// <summary>
    /// Forwards the current count; the manager calls WinGame once the count equals half the card
    /// count.
    /// </summary>
    public void SetPuzzleMatchTxt()
    {
        memoManager.SetPuzzleMatchTxt(memoManager.machPair);
    }
}
