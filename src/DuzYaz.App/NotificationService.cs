using DuzYaz.Core.Abstractions;

namespace DuzYaz.App;

/// <summary>
/// Hands messages to the desktop only while General.ShowNotifications is on; the setting is read at
/// each message, so a saved change takes effect at once.
/// </summary>
public sealed class NotificationService : INotificationService
{
    private readonly INotificationService _desktop;
    private readonly ISettingsService _settings;

    public NotificationService(INotificationService desktop, ISettingsService settings)
    {
        _desktop = desktop;
        _settings = settings;
    }

    private bool Enabled => _settings.Current.General.ShowNotifications;

    public void ShowSuccess(string message)
    {
        if (Enabled) _desktop.ShowSuccess(message);
    }

    public void ShowError(string message)
    {
        if (Enabled) _desktop.ShowError(message);
    }

    public void ShowInfo(string message)
    {
        if (Enabled) _desktop.ShowInfo(message);
    }
}
