/*
 * Cancellable asynchronous operations on the current text selection: capture it, replace it with
 * text, or reselect a given number of characters and replace those.
 */
namespace DuzYaz.Core.Abstractions;

using DuzYaz.Core.Models;

public interface ITextSelectionService
{
    Task<SelectionCapture> CaptureSelectionAsync(CancellationToken cancellationToken = default);

    Task<bool> ReplaceSelectionAsync(string text, CancellationToken cancellationToken = default);

    Task<bool> ReselectAndReplaceAsync(int characterCount, string text, CancellationToken cancellationToken = default);
}
