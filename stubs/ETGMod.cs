// Stand-in for the ETGMod API: a small working replacement, written from the plug-in's calls, for the
// members it uses. The game's console is standard output here.
using System;

public static class ETGModMainBehaviour
{
	/// <summary>Runs the callback once the game's GameManager has started, at once if it already has.</summary>
	public static void WaitForGameManagerStart(Action<GameManager> callback)
	{
		if (GameManager.Instance != null)
			callback(GameManager.Instance);
		else
			GameManager.Started += callback;
	}
}

public static class ETGModConsole
{
	public static void Log(string text) { Console.WriteLine(text); }
}

public static class ETGMod
{
	public static int IndexOf<T>(T[] array, T item) => Array.IndexOf(array, item);
}
