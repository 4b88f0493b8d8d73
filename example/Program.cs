// The host program: plays the phone's part for the game. It loads scene 0, then reads commands from standard input:
//   wait S                 let S seconds of game time pass, frame by frame
//   tap Type.Method [N]    tap the N-th (default 1) active object whose component Type has the handler Method
//   show                   print the screen as text (labels and sprites; popups last)
//   quit                   stop (as does the end of input); the game's OnApplicationQuit runs, as Unity calls it
using System;
using System.Globalization;
using StandIn;
using UnityEngine;

static class Program
{
    static void Main()
    {
        Driver.Start();
        Console.WriteLine("started");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] p = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (p.Length == 0 || p[0].StartsWith("#"))
                continue;
            switch (p[0])
            {
                case "quit":
                case "exit":
                    EngineLoop.Quit();
                    return;
                case "wait":
                    float s;
                    if (p.Length != 2 || !float.TryParse(p[1], NumberStyles.Float, CultureInfo.InvariantCulture, out s) || s < 0f)
                    {
                        Console.WriteLine("usage: wait SECONDS");
                        break;
                    }
                    Driver.Wait(s);
                    Console.WriteLine("waited " + p[1] + " s");
                    break;
                case "tap":
                    int n = 1;
                    if (p.Length < 2 || p.Length > 3 || (p.Length == 3 && (!int.TryParse(p[2], out n) || n < 1)))
                    {
                        Console.WriteLine("usage: tap Type.Method [N]");
                        break;
                    }
                    Console.WriteLine(Driver.TapResult(p[1], n));
                    break;
                case "show":
                    Console.Write(Driver.Show());
                    break;
                default:
                    Console.WriteLine("unknown command: " + p[0] + " (wait S, tap Type.Method [N], show, quit)");
                    break;
            }
        }
        EngineLoop.Quit();
    }
}
