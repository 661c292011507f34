namespace DuzYaz.Core.Abstractions;

/// <summary>
/// The opaque handle that IClipboardService.Backup returns and Restore takes back; only the
/// clipboard service that made it knows what it holds.
/// </summary>
public interface IClipboardBackup
{
}
