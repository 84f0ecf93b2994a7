// Stands in for the Unity player: it brings up what the first scene holds that needs no scene data
// (fps60Starter, the DataOwnerSample owner, the DataModelSample screen), runs frames at a fixed step,
// prints the IMGUI controls when they change, buttons and toggles numbered, and takes typed lines:
// a button's number or text (or its start) clicks it, `wait N` runs N seconds of frames, `quit`
// ends. -v mirrors Debug.Log to stderr.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;

public static class UnityPlayer
{
	const float Step = 1f / 30f;
	// Frames run after each typed line, so that clicks land and coroutines and replies advance.
	const float Settle = 0.3f;

	public static int Main(string[] args)
	{
		TextWriter output = Console.Out;
		// The engine stand-in writes Debug.Log to stdout: send it to stderr with -v, else nowhere.
		Console.SetOut(args.Contains("-v") ? Console.Error : TextWriter.Null);
		Run(Console.In, output);
		return 0;
	}

	/// <summary>Starts the game, reads commands from input until `quit` or its end, then quits
	/// (OnApplicationQuit, PlayerPrefs saved).</summary>
	public static void Run(TextReader input, TextWriter output)
	{
		string shown = null;
		new GameObject("fps60Starter").AddComponent<fps60Starter>();
		new GameObject("DataOwner").AddComponent<DataOwnerSample>();
		new GameObject("DataModelSample").AddComponent<DataModelSample>();
		Frames(Settle);
		Show(output, ref shown);
		string line;
		while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float seconds;
			if (line == "quit")
				break;
			if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
				Frames(seconds);
			else if (line.Length > 0)
			{
				GuiControl button = Find(line);
				if (button == null)
				{
					output.WriteLine("? no button \"" + line + "\"");
					continue;
				}
				// The control of this pass is clicked, whatever text it has in the next.
				EngineHost.Click(EngineHost.GuiControls.IndexOf(button));
				Frames(Settle);
			}
			Show(output, ref shown);
		}
		if (!EngineHost.QuitRequested)
		{
			EngineHost.QuitRequested = true;
			EngineHost.Quit();
		}
	}

	static void Frames(float seconds)
	{
		for (float t = 0f; t < seconds; t += Step)
		{
			EngineHost.Frame(Step);
			Thread.Sleep((int)(Step * 1000f));
		}
	}

	/// <summary>Prints the controls of the last OnGUI pass, one per line and then an empty line, if
	/// they differ from the last print, buttons and toggles numbered from 1. A line break in a
	/// control's text prints as " | ".</summary>
	static void Show(TextWriter output, ref string shown)
	{
		int number = 0;
		string text = string.Join(Environment.NewLine, EngineHost.GuiControls.Select(c => (Clickable(c) ? ++number + " " : "") + "[" + c.Kind + "] " + Flat(c.Text)));
		if (text == shown)
			return;
		shown = text;
		output.WriteLine(text.Length > 0 ? text : "(nothing drawn)");
		output.WriteLine();
	}

	/// <summary>The button or toggle with the typed number, else whose printed text is the line, else the
	/// first that starts with it.</summary>
	static GuiControl Find(string line)
	{
		var clickable = EngineHost.GuiControls.Where(Clickable).ToList();
		int number;
		if (int.TryParse(line, NumberStyles.None, CultureInfo.InvariantCulture, out number))
			return clickable.ElementAtOrDefault(number - 1);
		return clickable.FirstOrDefault(c => Flat(c.Text) == line)
			?? clickable.FirstOrDefault(c => Flat(c.Text).StartsWith(line, StringComparison.OrdinalIgnoreCase));
	}

	static bool Clickable(GuiControl control)
	{
		return control.Kind == "Button" || control.Kind == "Toggle";
	}

	static string Flat(string text)
	{
		return text.Replace("\n", " | ");
	}
}
