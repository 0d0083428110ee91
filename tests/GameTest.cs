using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test: a fresh engine through the host, its own PlayerPrefs file, the output captured.</summary>
public abstract class GameTest : IDisposable
{
	private readonly string prefsFile = Path.GetTempFileName();
	private readonly TextWriter console = Console.Out;
	private readonly CultureInfo culture = CultureInfo.CurrentUICulture;
	protected StringWriter output = new StringWriter();

	protected GameTest()
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS", prefsFile);
		Console.SetOut(output);
		Host.Start();
	}

	/// <summary>Runs host commands, as typed.</summary>
	protected void Do(params string[] commands)
	{
		foreach (string command in commands) Host.Run(command);
	}

	/// <summary>A restart: a fresh engine reading the same saved data.</summary>
	protected void Restart()
	{
		output = new StringWriter();
		Console.SetOut(output);
		Host.Start();
	}

	protected static GameObject Find(string name) { return Host.Find(name); }
	protected static string TextOf(string name) { return Find(name).GetComponent<Text>().text; }
	protected string Output { get { return output.ToString(); } }

	public void Dispose()
	{
		Console.SetOut(console);
		CultureInfo.CurrentUICulture = culture;
		File.Delete(prefsFile);
		Assert.Empty(Engine.errors);
	}
}
