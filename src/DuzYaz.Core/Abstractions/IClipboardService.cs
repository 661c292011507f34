/*
 * Reads, writes, clears, snapshots and restores the clipboard, and exposes a sequence number.
 */
namespace DuzYaz.Core.Abstractions;

public interface IClipboardService
{
    uint SequenceNumber { get; }

    IClipboardBackup Backup();

    bool Restore(IClipboardBackup backup);

    bool SetText(string text);

    string? GetText();

    bool Clear();
}
