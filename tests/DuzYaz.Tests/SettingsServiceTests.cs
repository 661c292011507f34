/*
 * Builds SettingsService over a file in a temporary folder, covering a missing file, a save
 * followed by a fresh read, and a file that sets only one property.
 */
using DuzYaz.Core.Models;
using DuzYaz.Core.Services;

namespace DuzYaz.Tests;

public sealed class SettingsServiceTests : IDisposable
{
    private readonly string _folder = Directory.CreateTempSubdirectory("duzyaz-").FullName;
    /// <summary>
    /// The DuzYaz subfolder does not exist yet, so Save has to create it.
    /// </summary>
    private string SettingsPath => Path.Combine(_folder, "DuzYaz", "settings.json");

    public void Dispose() => Directory.Delete(_folder, recursive: true);

    [Fact]
    public void Missing_file_gives_the_defaults()
    {
        var current = new SettingsService(SettingsPath).Current;

        Assert.Equal("Ctrl+Alt+Z", current.Hotkeys.AutoFix);
        Assert.True(current.General.ShowNotifications);
    }

    [Fact]
    public void Saved_settings_are_read_back_and_announced()
    {
        var service = new SettingsService(SettingsPath);
        AppSettings? announced = null;
        service.SettingsChanged += (_, settings) => announced = settings;
        // The changes go on a clone, so Current stays as it was until Save runs.
        var changed = service.Current.Clone();
        changed.Hotkeys.AutoFix = "Ctrl+Shift+F9";
        changed.Appearance.Theme = AppTheme.Dark;

        service.Save(changed);

        // The handler receives the very object that was saved, not a copy.
        Assert.Same(changed, announced);
        // A second service reads the file again, which shows the values were written to disk.
        var reread = new SettingsService(SettingsPath).Current;
        Assert.Equal(("Ctrl+Shift+F9", AppTheme.Dark), (reread.Hotkeys.AutoFix, reread.Appearance.Theme));
    }

    [Fact]
    public void A_partial_file_keeps_the_defaults_it_lacks()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SettingsPath)!);
        // Only StartPaused is given; every other value must fall back to its AppSettings default.
        File.WriteAllText(SettingsPath, """{"General":{"StartPaused":true}}""");

        var current = new SettingsService(SettingsPath).Current;

        Assert.True(current.General.StartPaused);
        Assert.True(current.General.ShowNotifications);
        Assert.Equal("Ctrl+Alt+Backspace", current.Hotkeys.UndoLastFix);
        Assert.Equal(("en-US", "az-Latn-AZ"), (current.Languages.EnglishLayoutId, current.Languages.AzerbaijaniLayoutId));
    }
}
