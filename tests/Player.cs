using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the game through the host, as a player would, in a data folder of its own.
public abstract class Player
{
    private readonly StringWriter output = new StringWriter();

    protected Player()
    {
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Console.SetOut(output);
        Program.Start();
    }

    protected static string LicencePath => Path.Combine(Application.persistentDataPath, "prefs", "prefs.bin");

    // Runs the commands and returns what they printed.
    protected string Do(params string[] commands)
    {
        output.GetStringBuilder().Clear();
        foreach (var command in commands) Program.Command(command);
        return output.ToString();
    }

    protected string Restart()
    {
        output.GetStringBuilder().Clear();
        Program.Start();
        return output.ToString();
    }

    protected string Register() => Do("type keyField 1234", "click btnRegistrationSubmit");

    protected static int Number(Component c) => Program.Shown().IndexOf(c.gameObject) + 1;

    // The line that show prints for an object.
    protected string Line(string name) => Do("show").Split('\n').FirstOrDefault(l => l.Split(' ')[1] == name);
}
