// The start: plays the host's part (the Unity player). It loads Boot, runs frames of 1/60 s of game
// time, and reads one command a line: tap NAME, swipe left|right, wait S, show, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	public static void Start()
	{
		// Must come before LoadScene, which looks the scene name up in the builder table and
		// throws KeyNotFoundException for a name that was never registered.
		Scenes.Register();
		Engine.LoadScene("Boot");
		// Runs 90 frames (1.5 × 60) of Start, Update and coroutines for Boot's scripts before
		// Main's first listing; any scene load they request takes effect at the end of a frame.
		Wait(1.5f);
	}

	/// <summary>
	/// Runs whole 1/60 s frames only: 0.5 s gives 30 frames, and 0.005 s rounds to 0 frames and
	/// does nothing.
	/// </summary>
	public static void Wait(float seconds) { Engine.Run(seconds); }

	/// <summary>
	/// Matches the exact name over every undestroyed object in creation order, so Tap's
	/// LastOrDefault picks the one made most recently.
	/// </summary>
	static List<GameObject> Named(string name) { return Engine.Live().Where(g => g.name == name).ToList(); }

	// Presses the active button NAME, the topmost (last made) where a panel is open over another;
	// returns why not when it is missing, hidden or disabled.
	public static string Tap(string name)
	{
		List<GameObject> buttons = Named(name).Where(g => g.GetComponent<NGUIButton>() != null).ToList();
		GameObject button = buttons.LastOrDefault(g => g.activeInHierarchy);
		if (button == null) return buttons.Count == 0 ? "no button " + name : name + " is hidden";
		// Every object that Scenes.Button makes has both an NGUIButton and a UIButton, and this
		// line relies on that.
		if (!button.GetComponent<UIButton>().isEnabled) return name + " is disabled";
		button.SendMessage("OnPress", true);
		// One frame after the press lets its effects happen before the next listing: Start for new
		// scripts, Update, and the destroys and scene load that Engine puts off until the end of a
		// frame.
		Engine.Frame(1f / 60f);
		return null;
	}

	public static void Swipe(EasyTouch.SwipeType direction)
	{
		EasyTouch.Swipe(direction);
		Engine.Frame(1f / 60f);
	}

	public static List<string> Show()
	{
		var lines = new List<string> { "scene: " + Engine.loadedLevelName };
		// Only active objects are listed, so a closed panel adds no lines.
		List<GameObject> live = Engine.Live().Where(g => g.activeInHierarchy).ToList();
		lines.Add("buttons: " + string.Join(" ", live.Where(g => g.GetComponent<NGUIButton>() != null)
			.Select(g => g.name + (g.GetComponent<UIButton>().isEnabled ? "" : "(disabled)"))));
		foreach (GameObject g in live) {
			if (g.GetComponent<UILabel>() is UILabel label) lines.Add(g.name + ": " + label.text);
			if (g.GetComponent<UISlider>() is UISlider slider) lines.Add(g.name + ": " + slider.value.ToString("0.00", CultureInfo.InvariantCulture));
			if (g.GetComponent<UIToggle>() is UIToggle toggle) lines.Add(g.name + ": " + (toggle.value ? "on" : "off"));
			if (g.GetComponent<UISprite>() is UISprite sprite) lines.Add(g.name + ": " + sprite.color);
		}
		if (CashManager.instance != null) lines.Add("cash: " + CashManager.instance.GetCash().ToString("N0", CultureInfo.InvariantCulture));
		if (GameManager.instance != null && GameManager.instance.player1 != null) {
			Player p = GameManager.instance.player1;
			lines.Add(string.Format(CultureInfo.InvariantCulture, "race: {0}, {1}{2}, speed {3:0.0}, distance {4:0}, lane x {5:0.0}",
				GameMode.instance.title, GameManager.instance.gameState, GameManager.instance.isGamePaused ? " (paused)" : "",
				p.playerSpeed, p.currentDistance, p.GetPosition().x));
		}
		return lines;
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		Host.Start();
		List<string> before = Host.Show();
		before.ForEach(Console.WriteLine);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Splits into at most two parts, the command word and the rest of the line, so a NAME
			// keeps any spaces inside it.
			string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) continue;
			Console.WriteLine("> " + line.Trim());
			string refusal = null;
			// Trimmed so that extra spaces between the command and its argument do not become part
			// of the argument.
			string arg = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0]) {
				case "tap": refusal = Host.Tap(arg); break;
				case "swipe":
					if (arg == "left") Host.Swipe(EasyTouch.SwipeType.Left);
					else if (arg == "right") Host.Swipe(EasyTouch.SwipeType.Right);
					else refusal = "swipe left or swipe right";
					break;
				case "wait":
					if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float s)) Host.Wait(s);
					else refusal = "wait takes seconds";
					break;
				// Prints the whole listing and skips the diff, so before keeps its old value.
				case "show": Host.Show().ForEach(Console.WriteLine); continue;
				case "quit": return;
				default: refusal = "commands: tap NAME, swipe left|right, wait S, show, quit"; break;
			}
			// A refused command still reaches the diff, which then prints nothing, because no
			// frame has run.
			if (refusal != null) Console.WriteLine("refused: " + refusal);
			// What the command changed.
			List<string> after = Host.Show();
			// Only lines that are new or changed are printed. A line that disappeared, such as a
			// label on a panel that closed, is not reported.
			foreach (string changed in after.Except(before)) Console.WriteLine("  " + changed);
			before = after;
		}
	}
}
