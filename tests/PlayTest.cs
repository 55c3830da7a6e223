using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Plays the example's scenes as the example does: lines of keys in, the printout read back.
public abstract class PlayTest
{
    protected readonly StringWriter output = new StringWriter();

    protected PlayTest()
    {
        Scenes.Register();
        Engine.Output = output;
        UnityEngine.Random.InitState(1);
    }

    protected static PlayerBoy Boy => Main.Inst.PlayerBoy;
    protected static PlayerEvil Evil => Main.Inst.PlayerEvil;

    protected static void Keys(params string[] lines)
    {
        foreach (var line in lines) Program.Step(line);
    }

    // Plays the line each frame until the condition holds; fails after the limit.
    protected static void Until(Func<bool> condition, string line = "", int maxFrames = 500)
    {
        for (int i = 0; !condition(); i++)
        {
            Assert.True(i < maxFrames, "condition not reached");
            Program.Step(line);
        }
    }

    // The printout's line for the object at this path ("Boy/Giddy"), or null while it is not shown.
    protected static string Shown(string path)
    {
        var names = new List<string>();
        foreach (var line in Engine.Dump().Split(Environment.NewLine))
        {
            var text = line.TrimStart();
            if (text.Length == 0) continue;
            int depth = (line.Length - text.Length) / 2;
            names.RemoveRange(depth, names.Count - depth);
            names.Add(text.Substring(0, text.IndexOf(" (")));
            if (string.Join("/", names) == path) return text;
        }
        return null;
    }

    // Puts an item at the boy's feet and picks it with E.
    protected static void Give(int itemId)
    {
        Main.Inst.CreatePickableItem(itemId, Boy.transform.localPosition);
        Keys("E");
    }
}
