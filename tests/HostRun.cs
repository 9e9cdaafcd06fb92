using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

/// <summary>Runs the host as a player would: a new process, commands on its standard input.</summary>
public static class HostRun
{
	public static string newPrefs()
	{
		string dir = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>A saved game: each pair is a PlayerPrefs key and value.</summary>
	public static string savedPrefs(params string[] pairs)
	{
		string dir = newPrefs();
		using (StreamWriter w = new StreamWriter(Path.Combine(dir, "PlayerPrefs.txt")))
			for (int i = 0; i < pairs.Length; i += 2) w.WriteLine(pairs[i] + "\t" + pairs[i + 1]);
		return dir;
	}

	public static string run(string prefs, params string[] commands) { return runWith("", prefs, commands); }

	/// <summary>With an environment setting NAME=VALUE for the stand-ins.</summary>
	public static string runWith(string setting, string prefs, params string[] commands)
	{
		ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
		{
			RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false,
		};
		start.Environment["PLAYERPREFS_DIR"] = prefs;
		start.Environment["RANDOM_SEED"] = "1";
		if (setting.Contains("=")) start.Environment[setting.Split('=')[0]] = setting.Split('=')[1];
		using (Process p = Process.Start(start))
		{
			foreach (string c in commands) p.StandardInput.WriteLine(c);
			p.StandardInput.Close();
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			return output;
		}
	}

	/// <summary>A named player past every tutorial step, with the given saved values.</summary>
	public static string player(params string[] more)
	{
		string[] passed = Enumerable.Range(0, 8).SelectMany(i => new[] { "haspasstutorial" + i, "1" }).ToArray();
		return savedPrefs(passed.Concat(new[] { "hascreatename", "1" }).Concat(more).ToArray());
	}

	public static string saved(string dir) { return File.ReadAllText(Path.Combine(dir, "PlayerPrefs.txt")); }

	/// <summary>What each command with the given start printed, up to the next command.</summary>
	public static string[] after(string output, string command)
	{
		return output.Split("\n> ").Where(c => c.StartsWith(command)).Select(c => c.Substring(c.IndexOf('\n') + 1)).ToArray();
	}

	public static string[] screens(string output) { return after(output, "screen"); }
}
