/*
 * Checks that btnAppStart and btnBack move between scene 0 and the menu, that going back keeps the
 * first GameManager as the only one with its click sound working, and that btnQuit ends
 * Program.Main's loop.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests : Player
{
    [Fact]
    public void StartOpensTheMenuAndBackOpensTheStartScreen()
    {
        Register();
        Assert.Equal("sound: click\nscene 1\n", Do("click btnAppStart"));
        Assert.Equal("sound: click\nscene 0\n", Do("click btnBack"));
        Assert.Equal("3 btnAppStart [button]", Line("btnAppStart"));
    }

    [Fact]
    public void TheFirstGameManagerStaysTheOnlyOne()
    {
        Register();
        var first = UnityEngine.Object.FindObjectOfType<GameManager>();
        Do("click btnAppStart", "click btnBack");
        Assert.Same(first, Assert.Single(UnityEngine.Object.FindObjectsOfType<GameManager>()));
        Assert.Contains("sound: click", Do("click btnAppStart"));
    }

    [Fact]
    public void QuitEndsTheHost()
    {
        Console.SetIn(new StringReader("type keyField 1234\nclick btnRegistrationSubmit\nclick btnQuit\nshow\n"));
        var output = new StringWriter();
        Console.SetOut(output);
        Program.Main();
        // The last show would print lines if the loop kept reading.
        Assert.EndsWith("scene 0\n", output.ToString());
    }
}
