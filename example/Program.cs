// The host's part of Unity for this game: registers the scenes, loads the title, plays typed keys.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Engine.LoadScene("Title");
        Play(Console.In);
        Console.Write(Engine.Dump());
    }

    public static void Play(TextReader input)
    {
        for (string line; (line = input.ReadLine()) != null;)
            Step(line);
    }

    // One line a frame: the KeyCode names held, "*N" to hold them N frames; or "click NAME"; or "dump".
    public static void Step(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 2 && words[0] == "click")
        {
            if (!Engine.Click(words[1])) Engine.Output.WriteLine("no button " + words[1]);
            return;
        }
        if (words.Length == 1 && words[0] == "dump")
        {
            Engine.Output.Write(Engine.Dump());
            return;
        }
        int frames = 1;
        var keys = new List<KeyCode>();
        foreach (var word in words)
        {
            if (word.StartsWith("*") && int.TryParse(word.Substring(1), out int n)) frames = n;
            else if (Enum.TryParse(word, out KeyCode key)) keys.Add(key);
            else Engine.Output.WriteLine("unknown key " + word);
        }
        for (int i = 0; i < frames; i++) Engine.Frame(keys.ToArray());
    }
}
