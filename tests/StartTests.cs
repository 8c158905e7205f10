/*
 * Runs the example as a separate dotnet process with its own throwaway prefs file, types a
 * scripted command sequence into its standard input, and checks the printed screens. Closing
 * standard input ends the script, so the process can exit and both output streams can be read to
 * the end. Each "show" command leaves an echoed "> show" marker in the output, and the test cuts
 * the output at these markers to check each snapshot in order.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class StartTests
{
    [Fact]
    public void The_example_plays_typed_input_from_the_home_screen_to_a_race()
    {
        // A new GUID per run gives each test run its own prefs file, which is deleted after the
        // process exits.
        var prefs = Path.Combine(Path.GetTempPath(), "racing-start-" + System.Guid.NewGuid() + ".txt");
        var start = new ProcessStartInfo("dotnet", $"Example.dll --prefs \"{prefs}\"")
        {
            WorkingDirectory = System.AppContext.BaseDirectory,
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        using var example = Process.Start(start);
        example.StandardInput.Write("wait 1\nshow\nAction_Start_Play_Button\nAction_Car_Selection_Button\nAction_Game_Play_Button\nwait 0.7\nshow\nwait 4\npress UpArrow\nwait 5\nshow\n");
        example.StandardInput.Close();
        string output = example.StandardOutput.ReadToEnd(), errors = example.StandardError.ReadToEnd();
        example.WaitForExit();
        File.Delete(prefs);
        Assert.Equal("", errors);
        // Index 0 holds the text before the first show, so shows[1] to shows[3] are the three show
        // snapshots.
        var shows = output.Split("> show");
        Assert.Contains("Screen: 0", shows[1]);
        Assert.Contains("Play_Label: Play", shows[1]);
        Assert.Contains("Active Screen : 1", shows[1]);
        Assert.Contains("Digit_Text_3: 3", shows[2]);
        Assert.Contains("Screen: 8", shows[3]);
        var score = System.Text.RegularExpressions.Regex.Match(shows[3], @"Game_Score_Counter_Text: (\d+)");
        // This is checked after five seconds of driving with UpArrow pressed.
        Assert.True(int.Parse(score.Groups[1].Value) > 100);
    }
}
