using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test is a new run of the game: no saved values, the scripts' statics cleared, and what the
/// scripts print caught. Scenes load and run their steps through the example, as the start does.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter printed = new StringWriter();

	protected GameTest ()
	{
		PlayerPrefs.DeleteAll();
		foreach (FieldInfo field in typeof(AdsManager).Assembly.GetTypes().Where(t => t.Namespace == null && !t.Name.Contains("<"))
			.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
		{
			if (!field.IsLiteral && !field.IsInitOnly)
				field.SetValue(null, null);
		}
		Console.SetOut(printed);
	}

	protected static Scene Play (string name, params string[] steps)
	{
		Scene scene = Scene.Load(name);
		Run(scene, steps);
		return scene;
	}

	protected static void Run (Scene scene, params string[] steps)
	{
		foreach (string step in steps)
			scene.Run(step);
	}

	protected static string[] Times (int count, string step) => Enumerable.Repeat(step, count).ToArray();

	protected static void Shown (Scene scene, bool shown, params string[] names)
	{
		foreach (string name in names)
			Assert.True(scene.Find(name).activeSelf == shown, name + (shown ? " hidden" : " shown"));
	}

	protected static T Get<T> (Scene scene, string name) where T : Component => scene.Find(name).GetComponent<T>();

	protected static string Text (Scene scene, string name) => Get<UnityEngine.UI.Text>(scene, name).text;

	protected static AdsManager Ads => AdsManager.SharedObject();

	protected static string[] Loads => Application.loads.Select(l => l.level).ToArray();
}
