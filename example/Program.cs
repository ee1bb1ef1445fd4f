using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game on "main-menu-ngui", or on the scene named as the argument, then reads the user's
/// input from standard input, one command a line, each followed by one frame (two when a scene loads).
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Scenes.Register();
		Start(args.Length > 0 ? args[0] : "main-menu-ngui");
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Run(line, Console.Out);
		}
		return 0;
	}

	/// <summary>Loads the scene and runs its first frame.</summary>
	public static void Start(string scene)
	{
		Application.LoadLevel(scene);
		Engine.Frames(2);
	}

	public static void Run(string line, TextWriter output)
	{
		string[] words = line.Trim().Split(new[] { ' ' }, 2);
		string rest = words.Length > 1 ? words[1].Trim() : string.Empty;
		string[] two = rest.Split(new[] { ' ' }, 2);
		try {
			switch (words[0]) {
				case "":
					return;
				case "show":
					Show(output);
					return;
				case "frames":
					Engine.Frames(int.Parse(rest));
					return;
				case "click":
					GameObject go = GameObject.Find(rest);
					if (go == null || go.collider == null || !go.collider.enabled) {
						output.WriteLine(rest + " takes no click");
						return;
					}
					UICamera.hoveredObject = go;
					go.SendMessage("OnClick");
					break;
				case "key":
					Engine.keysDown.Add((KeyCode)Enum.Parse(typeof(KeyCode), rest, true));
					break;
				case "axis":
					Engine.axes["Horizontal"] = Number(two[0]);
					Engine.axes["Vertical"] = Number(two[1]);
					break;
				case "scroll":
					Engine.axes["Mouse ScrollWheel"] = Number(rest);
					break;
				case "touch":
					Engine.mousePosition = new Vector3(Number(two[0]), Number(two[1]), 0f);
					Engine.keysDown.Add(KeyCode.Mouse0);
					Engine.buttons.Add("Fire1");
					EasyTouch.Touch(new Vector2(Engine.mousePosition.x, Engine.mousePosition.y));
					break;
				case "joystick":
					EasyJoystick joystick = null;
					foreach (GameObject o in Engine.Objects) joystick = joystick ?? o.GetComponent<EasyJoystick>();
					if (joystick != null) joystick.Push(rest == "end" ? Vector2.zero : new Vector2(Number(two[0]), Number(two[1])), rest == "end");
					break;
				case "enter":
				case "exit":
					GameObject a = GameObject.Find(two[0]), b = GameObject.Find(two[1]);
					if (a == null || b == null) {
						output.WriteLine("no active object " + (a == null ? two[0] : two[1]));
						return;
					}
					Engine.Trigger(a, b, words[0] == "enter");
					break;
				case "type":
					Engine.typed = rest;
					break;
				default:
					output.WriteLine("unknown command: " + words[0]);
					return;
			}
			string scene = Application.loadedLevelName;
			Engine.Frame();
			// A scene that loads gets its first frame too, so its scripts have started.
			if (Application.loadedLevelName != scene) Engine.Frame();
		} catch (Exception e) {
			output.WriteLine(e.Message);
		}
		UICamera.hoveredObject = null;
		if (Engine.quit) output.WriteLine("quit");
	}

	static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

	/// <summary>The scene, each active label's text and each shown sprite by parent and object name, the text field and the clipboard.</summary>
	static void Show(TextWriter output)
	{
		output.WriteLine("scene: " + Application.loadedLevelName);
		foreach (GameObject go in Engine.Objects) {
			UILabel label = go.GetComponent<UILabel>();
			UISprite sprite = go.GetComponent<UISprite>();
			string name = (go.transform.parent != null ? go.transform.parent.name + "/" : "") + go.name;
			if (label != null && label.enabled) output.WriteLine("label " + name + ": " + label.text);
			if (sprite != null && sprite.enabled) output.WriteLine("sprite " + name + ": " + sprite.spriteName);
		}
		if (Engine.textField != null) output.WriteLine("field: " + Engine.textField);
		output.WriteLine("clipboard: " + GUIUtility.systemCopyBuffer);
	}
}
