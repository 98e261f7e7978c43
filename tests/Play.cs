using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the start does, from fresh saves; a script that throws fails the test.
/// </summary>
public abstract class Play : IDisposable
{
	readonly StringWriter log = new StringWriter();
	readonly StringWriter errors = new StringWriter();

	protected Play()
	{
		PlayerPrefs.DeleteAll();
		Console.SetOut(log);
		Console.SetError(errors);
	}

	public void Dispose()
	{
		Assert.Equal("", errors.ToString());
	}

	protected static GuiManager Gui
	{
		get
		{
			return GuiManager.instance;
		}
	}

	protected static void Start(string scene, params string[] commands)
	{
		Example.Load(scene);
		Do(commands);
	}

	/// <summary>Starts the level and plays until its animals are out.</summary>
	protected static void Begin(string scene, params string[] commands)
	{
		Start(scene, "GuiManager.OnBegin", "wait 0.6");
		Do(commands);
	}

	protected static void Do(params string[] commands)
	{
		foreach (string command in commands)
		{
			Example.Command(command);
		}
	}

	protected static T Get<T>(string name)
	{
		return Engine.objects.Find(o => o.name == name).GetComponent<T>();
	}

	protected static string Scene()
	{
		return SceneManager.GetActiveScene().name;
	}

	/// <summary>Only that panel shows.</summary>
	protected static void Shown(int panel)
	{
		Assert.Equal(new[] { panel }, Enumerable.Range(0, Gui.uiPanels.Length).Where(i => Gui.uiPanels[i].activeSelf));
	}

	protected int Count(string line)
	{
		return log.ToString().Split('\n').Count(l => l.Trim() == line);
	}
}
