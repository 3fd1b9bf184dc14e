/*
 * Drives the Zwroty screen through Player text commands: the constructor clicks from app start
 * into the screen, and each test checks the text returned by Do or single lines read with Line.
 * The tests cover the arrows between the two tasks, dropping pictures on spots, and leaving for
 * the menu and coming back.
 */
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class ZwrotyTests : Player
{
    public ZwrotyTests()
    {
        Register();
        Do("click btnAppStart", "click btnZwroty", "wait 0.5");
    }

    // The picture that shows the task's drag image of this number (1 and 2 are the right answers).
    private static Draggable Picture(int number) => Object.FindObjectsOfType<Draggable>().First(d => d.objName == number.ToString());

    [Fact]
    public async Task TheArrowsMoveBetweenTasks()
    {
        var first = Do("show");
        Assert.Contains("txtPlanszaNr \"1 / 2\"", first);
        Assert.Contains("imgTxt <zwrot1_tekst>", first);
        Assert.Contains("btnRight [button]", first);
        Assert.DoesNotContain("btnLeft", first);
        var pictures = Enumerable.Range(1, 4).Select(i => Line("drag" + i)).ToArray();
        Assert.Contains(pictures, l => l.EndsWith("<zwrot1_obraz1>"));
        Assert.Contains(pictures, l => l.EndsWith("<zwrot1_obraz2>"));
        Assert.Equal(4, pictures.Distinct().Count());

        // The second task has only three pictures: the third one shows twice.
        var moved = Task.Run(() => Do("click btnRight"));
        // The click runs on another task and must finish within ten seconds, so a hang fails the
        // test instead of blocking it.
        Assert.Same(moved, await Task.WhenAny(moved, Task.Delay(10000)));
        Assert.Equal("sound: click\n", await moved);
        var last = Do("show");
        // [^2..^1] keeps the character before the last one, so a line ending "<zwrot2_obraz3>"
        // gives "3"; sorted, the four must read 1, 2, 3, 3.
        Assert.Equal(new[] { "1", "2", "3", "3" }, Enumerable.Range(1, 4).Select(i => Line("drag" + i)[^2..^1]).Order());
        Assert.Contains("txtPlanszaNr \"2 / 2\"", last);
        Assert.Contains("btnLeft [button]", last);
        Assert.DoesNotContain("btnRight", last);
        // btnTxt plays the current task's sound, which shows which task is active after each
        // arrow.
        Assert.Equal("sound: zwrot2\n", Do("click btnTxt"));
        Assert.Equal("sound: click\n", Do("click btnLeft"));
        Assert.Equal("sound: zwrot1\n", Do("click btnTxt"));
    }

    [Fact]
    public void RightPicturesStayOnTheSpotsAndLeadToTheNextTask()
    {
        // Picture 3 is a wrong answer, so it must spring back to its start and spot1 keeps its
        // tile image.
        var wrong = Picture(3);
        var start = wrong.transform.position;
        Do($"drag {wrong.gameObject.name} spot1");
        Assert.Equal(start, wrong.transform.position);
        Assert.EndsWith("<kafelek>", Line("spot1"));

        Do($"drag {Picture(1).gameObject.name} spot1");
        // The expected line reuses the actual first word, so only the spot name and grey image are
        // checked.
        Assert.Equal(Line("spot1").Split(' ')[0] + " spot1 <zwrot1_obraz1_szary>", Line("spot1"));
        Assert.Equal(Object.FindObjectOfType<ZwrotyManager>().spot1.transform.position, Picture(1).transform.position);
        Assert.Equal("sound: good\n", Do($"drag {Picture(2).gameObject.name} spot2"));
        Assert.EndsWith("<zwrot1_obraz2_szary>", Line("spot2"));
        // The counter still shows task 1 after 3.4 seconds, and the next 0.2 seconds bring the
        // click and task 2.
        Do("wait 3.4");
        Assert.EndsWith("\"1 / 2\"", Line("txtPlanszaNr"));
        Assert.Equal("sound: click\n", Do("wait 0.2"));
        Assert.EndsWith("\"2 / 2\"", Line("txtPlanszaNr"));

        Do("wait 0.5", $"drag {Picture(2).gameObject.name} spot1");
        Assert.EndsWith("<zwrot2_obraz2_szary>", Line("spot1"));
        // Finishing the last task plays "win", and the counter stays on 2 / 2.
        Assert.Equal("sound: win\n", Do($"drag {Picture(1).gameObject.name} spot2", "wait 4"));
        Assert.EndsWith("\"2 / 2\"", Line("txtPlanszaNr"));
    }

    [Fact]
    public void TheGameLeadsToTheMenuAndBackToItsFirstTask()
    {
        Do("click btnRight");
        Assert.Equal("sound: click\nscene 1\n", Do("click btnMainMenu"));
        Assert.Equal("sound: click\nscene 3\n", Do("click btnZwroty"));
        // Leaving from task 2 and coming back still starts again at task 1.
        Assert.EndsWith("\"1 / 2\"", Line("txtPlanszaNr"));
    }
}
