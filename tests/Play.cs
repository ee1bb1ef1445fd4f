using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the example does and hands it the user's commands.
/// </summary>
static class Play
{
	static bool registered;

	/// <summary>No scene: the prefabs are registered and every object is gone.</summary>
	public static void Empty()
	{
		if (!registered) {
			Scenes.Register();
			registered = true;
		}
		Engine.Reset();
	}

	public static void Start(string scene)
	{
		Empty();
		Program.Start(scene);
	}

	public static string Run(params string[] lines)
	{
		StringWriter output = new StringWriter();
		foreach (string line in lines) Program.Run(line, output);
		return output.ToString();
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

	public static string Text(string name) { return Get<UILabel>(name).text; }

	/// <summary>From the main menu, Island level n picked as its button does, and the loading fade over.</summary>
	public static SinglePlayer Level(int n)
	{
		Start("main-menu-ngui");
		return Load(n);
	}

	/// <summary>As Level, with the item owned and in the first item slot.</summary>
	public static SinglePlayer Level(int n, string item)
	{
		Start("main-menu-ngui");
		Session.mInst.saveEntity(item, 1);
		Session.mInst.SelectedItem1 = item;
		return Load(n);
	}

	public static SinglePlayer Load(int n)
	{
		Run("click Play", "click Island");
		Get<NGUIController>("UI Root").LoadLevelClick(n.ToString());
		Engine.Frames(55);
		return Get<SinglePlayer>("UI Root (2D)");
	}

	/// <summary>What the scripts log while the action runs.</summary>
	public static string Log(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try {
			action();
		} finally {
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
