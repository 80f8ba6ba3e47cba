// The start: a console program that does the engine's part and no more. It builds the first
// scene, runs the frame loop and prints the game's Debug output, until Ctrl+C or the number of
// seconds given as its first argument.
using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        double seconds = args.Length > 0 ? double.Parse(args[0]) : double.MaxValue;
        bool stop = false;
        Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop = true; };
        GameScenes.Install();
        Stopwatch clock = Stopwatch.StartNew();
        while (!stop && clock.Elapsed.TotalSeconds < seconds)
        {
            EngineHost.Frame(0.05f);
            Thread.Sleep(50);
        }
    }
}
