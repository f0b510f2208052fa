// The start: plays the host's part for the scene, taking one command a line from standard input.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// A failing command (a bad number, a missing word, an unknown object) prints "error:" with its
/// message, and the loop goes on with the next line.
/// </summary>
public static class Program {
  public static void Main() {
    // The invariant culture makes float.Parse read "wait 0.5" with a dot. It also makes the
    // vectors and numbers that Show prints use a dot, whatever the machine's locale.
    CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
    Scene.Build();
    string line;
    while ((line = Console.ReadLine()) != null) {
      string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
      if (words.Length == 0) continue;
      try {
        Run(words);
      } catch (Exception e) {
        Console.WriteLine("error: " + e.Message);
      }
    }
  }

  static void Run(string[] words) {
    // The argument is null when the line has one word, so a bare "look" moves the gaze onto
    // nothing.
    string argument = words.Length > 1 ? words[1] : null;
    switch (words[0]) {
      case "wait":
        Scene.Wait(float.Parse(argument));
        break;
      case "look":
        Console.WriteLine(Scene.Look(argument) ? "looking at " + (argument ?? "nothing") : argument + " cannot be looked at");
        break;
      case "key":
        Input.PressKey(argument);
        // After the press one frame of play runs before the next command is read.
        Scene.Wait(Engine.FrameTime);
        break;
      case "send":
        // "send" needs a third word; without it the index fails and Main prints the error.
        Scene.Send(argument, words[2], words.Length > 3 ? words[3] : null);
        break;
      case "show":
        Console.WriteLine(Scene.Show(argument));
        break;
      case "prefs":
        // Prints the saved PlayerPrefs file as it stands, or nothing before the first save.
        Console.Write(File.Exists(PlayerPrefs.path) ? File.ReadAllText(PlayerPrefs.path) : "");
        break;
      default:
        Console.WriteLine("commands: wait S, look [NAME], key K, send NAME METHOD [ARG], show NAME, prefs");
        break;
    }
  }
}
