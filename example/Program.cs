using System;
using UnityEngine;

/// <summary>
/// The start: loads the house and turns typed commands, one a line, into key presses, frames and
/// button clicks, until "quit", the end of the input or the game's own quit.
/// </summary>
public static class Program
{
    const string Help = "commands: press KEY [N] | hold KEY FRAMES | wait FRAMES | click NAME | quit (keys: A D E Tab LeftShift Escape; 50 frames = 1 s)";

    public static void Main()
    {
        House.Start();
        Console.WriteLine(Help);
        Console.WriteLine(House.Status());
        string line;
        while (!Engine.HasQuit && (line = Console.ReadLine()) != null)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) continue;
            if (words[0] == "quit") return;
            int count = words.Length > 2 && int.TryParse(words[2], out int n) ? n : 1;
            KeyCode key = default;
            bool isKey = words.Length > 1 && Enum.TryParse(words[1], true, out key);
            if (words[0] == "press" && isKey) House.Press(key, count);
            else if (words[0] == "hold" && isKey) House.Hold(key, count);
            else if (words[0] == "wait" && words.Length > 1 && int.TryParse(words[1], out int frames)) House.Frames(frames);
            else if (words[0] == "click" && words.Length > 1) House.Click(words[1]);
            else
            {
                Console.WriteLine(Help);
                continue;
            }
            Console.WriteLine(House.Status());
        }
    }
}
