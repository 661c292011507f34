using DuzYaz.Core.Models;
using DuzYaz.Core.Services;
using DuzYaz.LayoutEngine;
using DuzYaz.Stubs;

namespace DuzYaz.App;

/// <summary>
/// Creates the real services over the desktop, registers the gestures from the settings and hands
/// each pressed hotkey to the orchestrator until the desktop's input ends.
/// </summary>
public static class Program
{
    public static void Main()
    {
        var settings = new SettingsService(Path.Combine(
            Environment.GetFolderPath(
                Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.DoNotVerify),
            "DuzYaz",
            "settings.json"));
        var current = settings.Current;
        var state = new AppState { IsPaused = current.General.StartPaused };
        var registry = new LayoutRegistry();
        var converter = new KeyboardLayoutConverter();
        var detector = new LanguageDirectionDetector(converter, registry, current.Languages);
        using var desktop = new ConsoleDesktop();
        var notifications = new NotificationService(desktop, settings);
        var orchestrator = new ConversionOrchestrator(
            desktop, desktop, detector, converter, registry, new UndoService(), notifications, settings, state);

        desktop.SetEnabled(current.General.StartWithWindows);

        var gestures = new Dictionary<FixCommandId, HotkeyGesture>();
        var failed = new List<FixCommandId>();
        foreach (var command in Enum.GetValues<FixCommandId>())
        {
            if (HotkeyGesture.TryParse(current.Hotkeys.For(command), out var gesture)) gestures[command] = gesture!;
            else failed.Add(command);
        }

        failed.AddRange(desktop.RegisterAll(gestures).Failed);
        if (failed.Count > 0)
            notifications.ShowError($"Qısayol qeydiyyatdan keçmədi: {string.Join(", ", failed)}");

        // Each command runs to its end before the desktop reads its next input line.
        desktop.HotkeyPressed += command => orchestrator.ExecuteAsync(command).GetAwaiter().GetResult();
        desktop.Run();
    }
}
