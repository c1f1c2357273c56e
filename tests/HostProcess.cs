using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Runs the host example as a child process, with its own data folder and a command script
/// whose commands are separated by "; ", and reads what it prints.
/// </summary>
static class HostProcess
{
    static readonly string root = Path.Combine(Path.GetTempPath(), "asteroids-tests-" + Environment.ProcessId);

    static HostProcess()
    {
        AppDomain.CurrentDomain.ProcessExit += (sender, args) =>
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        };
    }

    public static string NewData(string prefs = null)
    {
        string data = Path.Combine(root, Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(data);
        if (prefs != null)
            File.WriteAllText(Path.Combine(data, "playerprefs.txt"), prefs.Replace(" ", "\n"));
        return data;
    }

    /// <summary>
    /// Fails when the game reports an exception.
    /// </summary>
    public static string Run(string data, string script, params string[] options)
    {
        var start = new ProcessStartInfo("dotnet") { RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        foreach (string argument in new[] { Path.Combine(AppContext.BaseDirectory, "Host.dll"), "--data", data }.Concat(options))
            start.ArgumentList.Add(argument);
        using (Process process = Process.Start(start))
        {
            var errors = process.StandardError.ReadToEndAsync();
            process.StandardInput.Write(script.Replace("; ", "\n") + "\n");
            process.StandardInput.Close();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            Assert.Equal("", errors.Result);
            return output;
        }
    }

    /// <summary>
    /// A save of nine levels: level n is open when n is at most opened, with stars[n - 1] stars.
    /// </summary>
    public static void Save(string data, int opened, params int[] stars)
    {
        var levels = new ArrayList(9);
        for (int i = 0; i < 9; i++)
            levels.Add(new Level { name = "Level " + (i + 1), number = i + 1, opened = i < opened, stars = i < stars.Length ? stars[i] : 0 });
        using (FileStream file = File.Create(Path.Combine(data, "g_astr.dat")))
            new BinaryFormatter().Serialize(file, new Game { levels = levels, version = 1, scores = new int[9] });
    }

    /// <summary>
    /// The last capture of the pattern's first group, or null.
    /// </summary>
    public static string Last(string output, string pattern)
    {
        MatchCollection matches = Regex.Matches(output, pattern, RegexOptions.Multiline);
        return matches.Count == 0 ? null : matches[matches.Count - 1].Groups[1].Value;
    }

    /// <summary>
    /// The text of the object's last line in a show.
    /// </summary>
    public static string Text(string output, string name) { return Last(output, "^" + Regex.Escape(name) + @" \[.*text ""(.*)""$"); }

    /// <summary>
    /// What a show printed for the first object whose line begins with the header, up to the next
    /// object.
    /// </summary>
    public static string Section(string output, string header)
    {
        string rest = output.Substring(output.IndexOf(header));
        Match next = Regex.Match(rest, "\n(?! )");
        return next.Success ? rest.Substring(0, next.Index) : rest;
    }

    /// <summary>
    /// The value of the last field of that name that a show OBJECT printed.
    /// </summary>
    public static string Field(string output, string field) { return Last(output, "^    " + field + " = (.*)$"); }

    public static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>
    /// x, y and z of a printed vector, "(x, y, z)".
    /// </summary>
    public static float[] Vector(string text) { return text.Trim('(', ')').Split(", ").Select(Number).ToArray(); }

    /// <summary>
    /// The positions, in a show, of the objects of that name.
    /// </summary>
    public static float[][] Positions(string show, string name)
    {
        return Regex.Matches(show, "^" + Regex.Escape(name) + @" \[\w+\] (\([^)]*\))$", RegexOptions.Multiline).Select(m => Vector(m.Groups[1].Value)).ToArray();
    }
}
