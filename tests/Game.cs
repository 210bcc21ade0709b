// Runs the built start (host/) as a separate process in a fresh temporary folder, its current folder and
// UNITY_PERSISTENT_DATA_PATH, and talks to it over standard input and output as a player would.
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

sealed class Game
{
	public readonly string folder;
	private readonly Process process;
	private readonly StringBuilder output = new StringBuilder(), errors = new StringBuilder();
	private int asked;

	// settings: extra environment variables, such as UNITY_PLATFORM=Android.
	public Game(string folder = null, params string[] settings)
	{
		this.folder = folder ?? Directory.CreateTempSubdirectory("tractor").FullName;
		var start = new ProcessStartInfo("dotnet", hostPath()) {
			WorkingDirectory = this.folder,
			RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
		};
		start.Environment.Remove("UNITY_PLATFORM");
		start.Environment.Remove("UNITY_IPHONE_GENERATION");
		start.Environment["UNITY_PERSISTENT_DATA_PATH"] = this.folder;
		foreach (string s in settings) start.Environment[s.Split('=')[0]] = s.Split('=')[1];
		process = Process.Start(start);
		process.ErrorDataReceived += (sender, e) => { lock (errors) errors.AppendLine(e.Data); };
		process.BeginErrorReadLine();
	}

	private static string hostPath()
	{
		DirectoryInfo dir = new DirectoryInfo(System.AppContext.BaseDirectory);
		while (!File.Exists(Path.Combine(dir.FullName, "host", "Host.csproj"))) dir = dir.Parent;
#if DEBUG
		return Path.Combine(dir.FullName, "host", "bin", "Debug", "net10.0", "Host.dll");
#else
		return Path.Combine(dir.FullName, "host", "bin", "Release", "net10.0", "Host.dll");
#endif
	}

	// Sends the commands and returns what they printed, read up to a mistyped marker command's answer.
	public List<string> Ask(params string[] commands)
	{
		string marker = "unknown command: asked" + ++asked;
		foreach (string c in commands.Append(marker.Substring(17))) process.StandardInput.WriteLine(c);
		var lines = new List<string>();
		for (string line; (line = process.StandardOutput.ReadLine()) != marker; lines.Add(line)) output.AppendLine(line);
		return lines;
	}

	// A value from an `inspect` line "field = value".
	public string Value(string name, string component, string field)
	{
		return Ask("inspect " + name + " " + component).First(l => l.StartsWith(field + " = ")).Substring(field.Length + 3);
	}

	// A label's text on the screen that `show` prints.
	public string Label(string name)
	{
		return Ask("show").First(l => l.StartsWith(name + ": ")).Substring(name.Length + 2);
	}

	// A number in an `inspect` value, such as the x of "(1.5, 0, 2)".
	public static float Number(string value, int index = 0)
	{
		return float.Parse(value.Trim('(', ')').Split(',')[index], System.Globalization.CultureInfo.InvariantCulture);
	}

	// Sends the last commands, ends the input and returns all that was printed on standard output and error.
	public (string output, string errors) End(params string[] commands)
	{
		foreach (string c in commands) process.StandardInput.WriteLine(c);
		process.StandardInput.Close();
		output.Append(process.StandardOutput.ReadToEnd());
		process.WaitForExit();
		lock (errors) return (output.ToString(), errors.ToString());
	}

	public static (string output, string errors) Run(params string[] commands)
	{
		return new Game().End(commands);
	}
}
