using System.Text.Json;
using DuzYaz.Core.Abstractions;
using DuzYaz.Core.Models;

namespace DuzYaz.Core.Services;

/// <summary>
/// Keeps AppSettings in one JSON file. The file is read once, when the service is built; a missing
/// file, section or property leaves the defaults that AppSettings gives.
/// </summary>
public sealed class SettingsService : ISettingsService
{
    private static readonly JsonSerializerOptions Options = new() { WriteIndented = true };

    private readonly string _path;

    public SettingsService(string path)
    {
        _path = path;
        Current = File.Exists(path)
            ? JsonSerializer.Deserialize<AppSettings>(File.ReadAllText(path), Options) ?? new AppSettings()
            : new AppSettings();
    }

    public AppSettings Current { get; private set; }

    public event EventHandler<AppSettings>? SettingsChanged;

    /// <summary>
    /// The file is written before Current changes, so subscribers never see settings that a failed
    /// write did not keep.
    /// </summary>
    public void Save(AppSettings settings)
    {
        ArgumentNullException.ThrowIfNull(settings);
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(_path))!);
        File.WriteAllText(_path, JsonSerializer.Serialize(settings, Options));
        Current = settings;
        SettingsChanged?.Invoke(this, settings);
    }
}
