/*
 * Runs Program.Main end to end, with the console swapped for in-memory text and the settings
 * placed under a temporary folder through XDG_CONFIG_HOME, which the application-data folder
 * follows on Unix.
 */
using DuzYaz.App;

namespace DuzYaz.Tests;

public sealed class ProgramTests : IDisposable
{
    /// <summary>
    /// Focuses a field holding "nec's'n", then presses the default AutoFix gesture.
    /// </summary>
    private const string FixInput = "nec's'n\nCtrl+Alt+Z\n";

    private readonly string _config = Directory.CreateTempSubdirectory("duzyaz-").FullName;

    public void Dispose() => Directory.Delete(_config, recursive: true);

    private string Run(string input, string? settingsJson = null)
    {
        if (settingsJson is not null)
        {
            Directory.CreateDirectory(Path.Combine(_config, "DuzYaz"));
            File.WriteAllText(Path.Combine(_config, "DuzYaz", "settings.json"), settingsJson);
        }

        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", _config);
        var (stdin, stdout) = (Console.In, Console.Out);
        // A fixed "\n" line ending lets the expected output match on every platform.
        var output = new StringWriter { NewLine = "\n" };
        Console.SetIn(new StringReader(input));
        Console.SetOut(output);
        try { Program.Main(); }
        finally { Console.SetIn(stdin); Console.SetOut(stdout); }
        return output.ToString();
    }

    [Fact]
    public void Fixes_and_undoes_a_selection_from_the_console()
    {
        var output = Run(FixInput + "Ctrl+Alt+Backspace\n");

        var fixedAt = output.IndexOf("field: necəsən", StringComparison.Ordinal);
        // The fixed text must be printed before the restored original, so undo wrote the original
        // back after the fix.
        Assert.InRange(fixedAt, 0, output.IndexOf("field: nec's'n", StringComparison.Ordinal));
    }

    [Fact]
    public void Gestures_that_do_not_parse_or_register_are_named_in_one_error()
    {
        // "Foo" does not parse, and ForceAzToEn's Ctrl+Alt+Z is the same combination as the
        // AutoFix default. Both commands are named in a single error line.
        var output = Run("", """{"Hotkeys":{"ForceEnToAz":"Foo","ForceAzToEn":"Ctrl+Alt+Z"}}""");

        Assert.Equal("error: Qısayol qeydiyyatdan keçmədi: ForceEnToAz, ForceAzToEn\n", output);
    }

    [Theory]
    [InlineData("""{"General":{"ShowNotifications":false}}""", "field: necəsən\n")]
    [InlineData("""{"General":{"StartPaused":true}}""", "")]
    [InlineData("""{"General":{"StartWithWindows":true}}""", "startup: on\nfield: necəsən\nsuccess: ✓ EN → AZ\n")]
    public void General_settings_shape_the_run(string settingsJson, string expected)
    {
        // Hidden notifications leave only the field line, starting paused prints nothing, and the
        // start-at-login switch prints its line before the run starts.
        Assert.Equal(expected, Run(FixInput, settingsJson));
    }
}
