// Drives the example program in this process, as a player would: commands in, printed lines out.
// Each launch starts from fresh static state, as a new start of the program does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Game : IDisposable
{
    public readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    public static string Board(string players = "2 Players", string level = "Garden")
    {
        return "press Players\nwait 1.2\npress " + players + "\nwait 1.2\npress Play\nwait 1.2\npress " + level + "\nwait 0.5\n";
    }

    static Dictionary<FieldInfo, object> firstValues;

    static object Copy(object value)
    {
        if (value is Array) return ((Array)value).Clone();
        if (value is IList || value is IDictionary) return Activator.CreateInstance(value.GetType(), value);
        return value;
    }

    // Debug buttons pressed in turn, each followed by time to walk that far and extra seconds.
    public static string Moves(float extra, params int[] values)
    {
        string commands = "";
        foreach (int value in values) commands += "press Debug " + value + "\nwait " + (2 + value + extra) + "\n";
        return commands;
    }

    public static T Piece<T>(int index) where T : Component
    {
        return GameController.instance.playerHolder.GetChild(index).GetComponent<T>();
    }

    // Static fields back to their first values, in the game, the stand-in and the example.
    static void Fresh()
    {
        if (firstValues == null)
        {
            firstValues = new Dictionary<FieldInfo, object>();
            foreach (Assembly assembly in new[] { typeof(Engine).Assembly, typeof(GameManager).Assembly, typeof(Program).Assembly })
            {
                foreach (Type type in assembly.GetTypes())
                {
                    if (type.IsGenericTypeDefinition) continue;
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                    foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (!f.IsLiteral && !f.IsInitOnly) firstValues[f] = Copy(f.GetValue(null));
                    }
                }
            }
        }
        foreach (var first in firstValues) first.Key.SetValue(null, Copy(first.Value));
    }

    public static string Capture(Action run)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.DoesNotContain("Exception", output.ToString());
        return output.ToString();
    }

    /// <summary>A start of the program with this game's prefs file; statics are left as they are.</summary>
    string Launch(string options = "")
    {
        string[] args = ("--prefs " + prefs + " " + options).Trim().Split(' ');
        return Capture(() => Program.Start(args));
    }

    /// <summary>Lets the game run until the condition holds.</summary>
    public string Until(Func<bool> condition, float seconds = 30f)
    {
        string output = "";
        for (int i = 0; i < seconds * 10 && !condition(); i++) output += Do("wait 0.1\n");
        Assert.True(condition());
        return output;
    }

    // Against the computer: each move of player 1, then the computer's turn until player 1 may throw again.
    public string MovesAgainstTheComputer(params int[] values)
    {
        string output = "";
        foreach (int value in values)
        {
            output += Do(Moves(0, value)) + Until(() => GameController.isGameOver || GameController.currentTurn == 0 && Dice.diceActive && !GameController.isGameHalt);
        }
        return output;
    }

    public string Do(string commands) { return Capture(() => Program.Run(new StringReader(commands))); }

    /// <summary>A new start of the program, then the commands; before runs ahead of the start.</summary>
    public string Start(string commands, string options = "", Action before = null)
    {
        Fresh();
        if (before != null) before();
        return Launch(options) + Do(commands);
    }

    // The text of the last look in the output.
    public static string LastLook(string output) { return output.Substring(output.LastIndexOf("scene ")); }

    public void Dispose() { File.Delete(prefs); }
}
