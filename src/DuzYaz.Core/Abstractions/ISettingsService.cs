/*
 * Exposes the current settings, saves new settings, and has an event carrying the settings.
 */
namespace DuzYaz.Core.Abstractions;

using DuzYaz.Core.Models;

public interface ISettingsService
{
    AppSettings Current { get; }

    void Save(AppSettings settings);

    event EventHandler<AppSettings> SettingsChanged;
}
