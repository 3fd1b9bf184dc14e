/*
 * Plays the memo scene, reached by registering and then clicking btnAppStart and btnMemo. Cards
 * are paired by the sprite they share and clicked by their show number. The tests cover the deal
 * of 24 face-down cards, the opening sounds, a mismatch turning back while a match stays open and
 * counts, the clock that waits for the first card and stops on pause, a restart that locks the old
 * cards before dealing new ones, and the way back to the menu and start screen.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MemoTests : Player
{
    public MemoTests()
    {
        Register();
        Do("click btnAppStart", "click btnMemo");
    }

    /// <summary>
    /// Groups the active cards by icon sprite; a pair is the two cards sharing one.
    /// </summary>
    private static BtnMemoPrefab[][] Pairs() =>
        Object.FindObjectsOfType<BtnMemoPrefab>().GroupBy(c => c.memo_ikona).Select(g => g.ToArray()).ToArray();

    private string Click(BtnMemoPrefab card) => Do("click " + Number(card));

    private string Card(BtnMemoPrefab card) => Do("show").Split('\n')[Number(card) - 1];

    [Fact]
    public void TheBoardDealsTwelvePairsFaceDown()
    {
        var pairs = Pairs();
        Assert.Equal(12, pairs.Length);
        Assert.All(pairs, p => Assert.Equal(2, p.Length));
        var panel = Object.FindObjectsOfType<BtnMemoPrefab>().Select(c => c.transform.parent).Distinct();
        Assert.Equal("panel", Assert.Single(panel).gameObject.name);
        Assert.All(pairs.SelectMany(p => p), c => Assert.EndsWith("card(Clone) <kafelek> [button]", Card(c)));
        Assert.Equal("6 txtPuzzleMatch \"Odkryto 0 z 12 par\"", Line("txtPuzzleMatch"));

        // Counted from the constructor's last command at 64 frames a second: wait 0.4 runs 26
        // frames (0.41 s), wait 0.2 thirteen more (0.61 s) and wait 1.1 seventy more (1.70 s), so
        // the memo clip falls between 0.41 and 0.61 s and the task clip by 1.70 s.
        Assert.Equal("", Do("wait 0.4"));
        Assert.Equal("sound: memo\n", Do("wait 0.2"));
        Assert.Equal("sound: opis_zadania\n", Do("wait 1.1"));
    }

    [Fact]
    public void MatchingPairsStayOpenAndOthersTurnBack()
    {
        var pairs = Pairs();
        var (a, b) = (pairs[0][0], pairs[1][0]);
        Click(a);
        Assert.Contains("can't be clicked", Click(a));
        Click(b);
        Do("wait 0.5");
        Assert.Contains($"<{a.memo_ikona.name}> [button off]", Card(a));
        Do("wait 1");
        Assert.EndsWith("<kafelek> [button]", Card(a));
        Assert.EndsWith("<kafelek> [button]", Card(b));

        Click(pairs[0][0]);
        Assert.Equal("sound: good\n", Click(pairs[0][1]));
        Assert.Contains("Odkryto 1 z 12 par", Line("txtPuzzleMatch"));
        Do("wait 2");
        Assert.Contains($"<{a.memo_ikona.name}> [button off]", Card(pairs[0][1]));

        string last = "";
        // Keeps only the output of the last pair, whose match ends the game.
        foreach (var pair in pairs.Skip(1)) last = Do("click " + Number(pair[0]), "click " + Number(pair[1]));
        Assert.Equal("sound: good\nsound: win\n", last);
        Do("click btnTime");
        var time = Line("txtTime");
        Do("wait 1");
        Assert.Equal(time, Line("txtTime"));
    }

    [Fact]
    public void TheClockStartsWithTheFirstCardAndPauses()
    {
        Do("click btnTime", "wait 1");
        Assert.Equal("7 txtTime \"0.00\"", Line("txtTime"));
        Click(Pairs()[0][0]);
        Do("wait 1");
        // The pattern allows 1.00 to 1.09, leaving slack for the frame the click itself runs.
        Assert.Matches("^7 txtTime \"1\\.0\\d\"$", Line("txtTime"));

        var paused = Do("click btnTime", "show");
        Assert.Contains("txtPause \"Pauza\"", paused);
        Assert.Contains("card(Clone) <kafelek> [button off]", paused);
        var time = Line("txtTime");
        Do("wait 1");
        Assert.Equal(time, Line("txtTime"));

        Do("click btnTime", "wait 1");
        Assert.NotEqual(time, Line("txtTime"));
        // A disabled text prints as its bare name.
        Assert.Equal("8 txtPause", Line("txtPause"));
    }

    [Fact]
    public void StartingAgainLocksTheCardsThenDealsANewBoard()
    {
        var old = Object.FindObjectsOfType<BtnMemoPrefab>();
        Assert.Equal("sound: lost\n", Do("click btnRestart"));
        Assert.Contains("can't be clicked", Click(old[0]));
        Do("wait 1.6");
        var dealt = Object.FindObjectsOfType<BtnMemoPrefab>();
        Assert.Equal(24, dealt.Length);
        Assert.Empty(dealt.Intersect(old));
        Assert.DoesNotContain("can't be clicked", Click(dealt[0]));
    }

    [Fact]
    public void TheGameLeadsToTheMenuAndTheStartScreen()
    {
        Assert.Equal("sound: click\nscene 1\n", Do("click btnMainMenu"));
        Assert.Equal("sound: click\nscene 2\n", Do("click btnMemo"));
        Assert.Equal(24, Object.FindObjectsOfType<BtnMemoPrefab>().Length);
        Assert.Equal("sound: click\nscene 0\n", Do("click btnStartMenu"));
    }
}
