// The player's input, typed: one command a line, run against the running game through the engine
// stand-in's input, with a line for each scene load and each screen UIController changes to.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public class Commands
{
	static readonly string[] sceneNames = { "menu", "match", "loading" };
	public static readonly Vector3 ScreenCentre = new Vector3(480f, 320f, 0f);

	readonly TextWriter output;
	readonly List<string> said = new List<string>();
	string screen;

	/// <summary>True after the quit command.</summary>
	public bool Done;

	public Commands(TextWriter output)
	{
		this.output = output;
		Host.onLevelLoaded += level => Say("[scene] " + level + " " + (level < sceneNames.Length ? sceneNames[level] : ""));
	}

	/// <summary>Frames until the launch wait (StartUIConfig's Invoke) is over, at most ten seconds.</summary>
	public void Launch()
	{
		for (int i = 0; i < 10f / Host.frameTime && !GameController.hasWaitFakeLoadingOver && !Host.quitRequested; i++) Step();
		Step();
	}

	/// <summary>Runs one command line and returns the lines it printed.</summary>
	public string Run(string line)
	{
		said.Clear();
		string[] w = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float a = 0f, b = 0f;
		bool one = w.Length > 1 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out a);
		bool two = one && w.Length > 2 && float.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out b);
		KeyCode key;
		if (w.Length == 0) { }
		else if (w[0] == "tap" && w.Length == 2) Tap(w[1]);
		else if (w[0] == "click" && two) Click(new Vector3(a, b, 0f));
		else if (w[0] == "flick" && two) Flick(a, b);
		else if (w[0] == "key" && w.Length == 2 && Enum.TryParse(w[1], true, out key))
		{
			Host.PressKey(key);
			Step();
		}
		else if (w[0] == "axis" && one) Host.SetAxis("Horizontal", a);
		else if (w[0] == "wait" && one) Wait(a);
		else if (w[0] == "quit") Done = true;
		else Say("unknown command: " + line + " (tap NAME, click X Y, flick DX DY, key NAME, axis V, wait SECONDS, quit)");
		return string.Join("\n", said);
	}

	/// <summary>Mouse down and up on the centre of the named GUI element (the active one first);
	/// "owner/name" picks the one under an object named owner.</summary>
	public void Tap(string name)
	{
		GameObject go = Host.Find(name);
		int slash = name.IndexOf('/');
		if (slash > 0)
		{
			go = null;
			foreach (GameObject g in Host.objects)
				if (g.name == name.Substring(slash + 1) && (go == null || !go.activeInHierarchy))
					for (Transform t = g.transform.parent; t != null; t = t.parent)
						if (t.name == name.Substring(0, slash)) { go = g; break; }
		}
		GUIElement e = go == null ? null : (GUIElement)go.guiTexture ?? go.guiText;
		if (e == null)
		{
			Say("no GUI element named " + name);
			return;
		}
		if (!go.activeInHierarchy) Say(name + " is not active");
		Click(e.GetScreenRect().center);
	}

	/// <summary>Down, a frame held, up, and a frame after.</summary>
	public void Click(Vector3 at)
	{
		Host.mousePosition = at;
		Host.SetMouseButton(0, true);
		Step();
		Step();
		Host.SetMouseButton(0, false);
		Step();
		Step();
	}

	/// <summary>A quick drag from the screen centre, over five frames.</summary>
	public void Flick(float dx, float dy)
	{
		Host.mousePosition = ScreenCentre;
		Host.SetMouseButton(0, true);
		Step();
		for (int i = 1; i <= 5; i++)
		{
			Host.mousePosition = ScreenCentre + new Vector3(dx, dy, 0f) * (i / 5f);
			Step();
		}
		Host.SetMouseButton(0, false);
		Step();
		Step();
	}

	public void Wait(float seconds)
	{
		for (int i = (int)Math.Ceiling(seconds / Host.frameTime - 1e-4); i > 0 && !Host.quitRequested; i--) Step();
	}

	/// <summary>One frame, then a line if UIController now shows another screen or popup.</summary>
	public void Step()
	{
		if (Host.quitRequested) return;
		Host.Frame();
		UIController ui = UIController.instance;
		if (ui == null) return;
		UIBase shown = ui.isShowingPopUp && ui.uiPopUp != null ? ui.uiPopUp : ui.currentUI;
		string now = shown == null ? null : shown.GetType().Name;
		if (now != screen && now != null) Say("[screen] " + now + Head(ui.uiHeadVS));
		screen = now;
	}

	/// <summary>What the match's head shows: score, down and distance, quarter and time.</summary>
	static string Head(UIHeadVS head)
	{
		if (head == null || !head.gameObject.activeInHierarchy || Stadium.instance == null) return "";
		return "  (score " + head.txtUserScore.guiText.text + ":" + head.txtOpponentScore.guiText.text + ", " + head.txtDown.guiText.text
			+ ", quarter " + head.txtQuarter.guiText.text + ", time " + head.txtTime.guiText.text + ")";
	}

	void Say(string line)
	{
		said.Add(line);
		output.WriteLine(line);
	}
}
