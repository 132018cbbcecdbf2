/*
 * Tests reach the non-public static methods of Program by reflection. One test starts a child
 * process from a folder whose name holds a comma and a quote, captures what Main writes to the
 * console, and looks for that process as a CSV line.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Xunit;

public class ProgramTests
{
    /// <summary>
    /// Passing true makes a missing type throw here instead of returning null.
    /// </summary>
    static readonly Type Program = Type.GetType("getProcessProperties.Program, getProcessProperties", true);

    static object Call(string name, object argument) =>
        Program.GetMethod(name, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new[] { argument });

    [Fact]
    public void MainListsAProcessAsThreeCsvFields()
    {
        // The comma and quote in the folder name force the path to need CSV quoting.
        var folder = Directory.CreateTempSubdirectory("a,b\"");
        var path = Path.Combine(folder.FullName, "sleep");
        File.Copy("/bin/sleep", path);
        using var child = Process.Start(path, "60");
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            Call("Main", new string[0]);
        }
        finally
        {
            Console.SetOut(console);
            child.Kill();
            // Passing true deletes the copied executable along with the folder.
            folder.Delete(true);
        }
        // Expected CSV field: the path with each quote doubled, wrapped in quotes.
        var quoted = "\"" + path.Replace("\"", "\"\"") + "\"";
        Assert.Contains($"{child.Id},{quoted},{quoted}", output.ToString().Split('\n'));
    }

    [Fact]
    public void DescriptionIsProductNameElseLastBackslashSegment()
    {
        Assert.Equal("getProcessProperties", Call("getFileDescription", Program.Assembly.Location));
        Assert.Equal("notepad.exe", Call("getFileDescription", @"C:\Windows\notepad.exe"));
    }
}
