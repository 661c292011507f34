/*
 * Holds the user's settings as four mutable sections (general, appearance, hotkeys, languages)
 * under a version number. Each section starts with defaults from its initializers, so a freshly
 * created AppSettings is usable as is. Clone copies every property into new section objects,
 * giving a snapshot that can be edited without changing the original. HotkeySettings maps a
 * FixCommandId to and from its gesture string.
 */
using DuzYaz.LayoutEngine.Layouts;

namespace DuzYaz.Core.Models;

/// <summary>Persisted user settings. Versioned for forward compatibility.</summary>
public sealed class AppSettings
{
    public const int CurrentVersion = 1;

    /// <summary>
    /// Defaults to CurrentVersion on a new instance; a value assigned afterwards is kept as is.
    /// </summary>
    public int Version { get; set; } = CurrentVersion;

    public GeneralSettings General { get; set; } = new();
    public AppearanceSettings Appearance { get; set; } = new();
    public HotkeySettings Hotkeys { get; set; } = new();
    public LanguageSettings Languages { get; set; } = new();

    /// <summary>
    /// Builds new section objects rather than sharing the existing ones, so setting a property on
    /// the clone's sections never affects this instance.
    /// </summary>
    public AppSettings Clone() => new()
    {
        Version = Version,
        General = new GeneralSettings
        {
            StartWithWindows = General.StartWithWindows,
            StartMinimized = General.StartMinimized,
            ShowNotifications = General.ShowNotifications,
            StartPaused = General.StartPaused
        },
        Appearance = new AppearanceSettings { Theme = Appearance.Theme },
        Hotkeys = new HotkeySettings
        {
            AutoFix = Hotkeys.AutoFix,
            ForceEnToAz = Hotkeys.ForceEnToAz,
            ForceAzToEn = Hotkeys.ForceAzToEn,
            UndoLastFix = Hotkeys.UndoLastFix
        },
        Languages = new LanguageSettings
        {
            EnglishLayoutId = Languages.EnglishLayoutId,
            AzerbaijaniLayoutId = Languages.AzerbaijaniLayoutId
        }
    };
}

public sealed class GeneralSettings
{
    public bool StartWithWindows { get; set; }
    public bool StartMinimized { get; set; }
    /// <summary>
    /// Notifications are on by default; the other general flags default to false.
    /// </summary>
    public bool ShowNotifications { get; set; } = true;
    public bool StartPaused { get; set; }
}

public sealed class AppearanceSettings
{
    public AppTheme Theme { get; set; }
}

public sealed class HotkeySettings
{
    public string AutoFix { get; set; } = "Ctrl+Alt+Z";
    public string ForceEnToAz { get; set; } = "Ctrl+Alt+A";
    public string ForceAzToEn { get; set; } = "Ctrl+Alt+E";
    public string UndoLastFix { get; set; } = "Ctrl+Alt+Backspace";

    /// <summary>
    /// Unknown command values fall back to the AutoFix gesture instead of throwing.
    /// </summary>
    public string For(FixCommandId command) => command switch
    {
        FixCommandId.AutoFix => AutoFix,
        FixCommandId.ForceEnToAz => ForceEnToAz,
        FixCommandId.ForceAzToEn => ForceAzToEn,
        FixCommandId.UndoLastFix => UndoLastFix,
        _ => AutoFix
    };

    /// <summary>
    /// Unknown command values are ignored, so nothing changes for them.
    /// </summary>
    public void Set(FixCommandId command, string value)
    {
        switch (command)
        {
            case FixCommandId.AutoFix: AutoFix = value; break;
            case FixCommandId.ForceEnToAz: ForceEnToAz = value; break;
            case FixCommandId.ForceAzToEn: ForceAzToEn = value; break;
            case FixCommandId.UndoLastFix: UndoLastFix = value; break;
        }
    }
}

public sealed class LanguageSettings
{
    public string EnglishLayoutId { get; set; } = EnglishUsLayout.Id;
    public string AzerbaijaniLayoutId { get; set; } = AzerbaijaniLatinLayout.Id;
}
