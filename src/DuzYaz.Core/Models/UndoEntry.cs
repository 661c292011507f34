/*
 * One undo record: text before and after a fix, its time, and the application name.
 */
namespace DuzYaz.Core.Models;

public sealed record UndoEntry(
    string OriginalText,
    string ConvertedText,
    DateTimeOffset Timestamp,
    string ApplicationName);
