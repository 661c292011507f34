/*
 * Runs one hotkey command at a time: undo requests replay the last undo entry, and every other
 * command captures the selected text, picks a conversion direction (forced or detected), converts
 * it between the configured layouts, writes it back and records an undo entry. Each outcome ends
 * in a user notification, and exceptions are logged and reported instead of escaping. The _busy
 * flag spans the whole operation, so overlapping hotkey presses are dropped rather than queued.
 */
using System.Diagnostics;
using DuzYaz.Core.Abstractions;
using DuzYaz.Core.Models;
using DuzYaz.LayoutEngine;

namespace DuzYaz.Core.Services;

/// <summary>
/// Orchestrates Ctrl+Alt+Z flow:
/// 1. capture selection, 2. detect direction, 3. convert, 4. paste,
/// 5. push undo entry, 6. notify.
/// </summary>
public sealed class ConversionOrchestrator
{
    /// <summary>
    /// Selections longer than this are refused before any detection or conversion.
    /// </summary>
    private const int MaxSelectionLength = 20000;
    /// <summary>
    /// Undo entries whose converted text exceeds this length are discarded instead of replayed.
    /// </summary>
    private const int MaxUndoReselectLength = 2000;

    private readonly ITextSelectionService _selection;
    private readonly ISecureFieldDetector _secureFields;
    private readonly ILanguageDirectionDetector _detector;
    private readonly IKeyboardLayoutConverter _converter;
    private readonly LayoutRegistry _layouts;
    private readonly IUndoService _undo;
    private readonly INotificationService _notifications;
    private readonly ISettingsService _settings;
    private readonly IAppState _state;

    private int _busy; // 0 free, 1 busy

    public ConversionOrchestrator(
        ITextSelectionService selection,
        ISecureFieldDetector secureFields,
        ILanguageDirectionDetector detector,
        IKeyboardLayoutConverter converter,
        LayoutRegistry layouts,
        IUndoService undo,
        INotificationService notifications,
        ISettingsService settings,
        IAppState state)
    {
        _selection = selection;
        _secureFields = secureFields;
        _detector = detector;
        _converter = converter;
        _layouts = layouts;
        _undo = undo;
        _notifications = notifications;
        _settings = settings;
        _state = state;
    }

    public async Task ExecuteAsync(FixCommandId command)
    {
        // Exchange returns the previous value: 1 means another command is still running, so this
        // call returns without doing anything; the finally block resets the flag on every other
        // path, including early returns and exceptions.
        if (Interlocked.Exchange(ref _busy, 1) == 1) return;
        try
        {
            // The pause and secure-field checks run after the flag is taken, so they apply to undo
            // as well as conversion.
            if (_state.IsPaused) return;

            if (_secureFields.IsSecureFieldFocused())
            {
                _notifications.ShowInfo("DüzYaz gizli sahədə deaktivdir");
                return;
            }

            if (command == FixCommandId.UndoLastFix)
            {
                await UndoAsync().ConfigureAwait(false);
                return;
            }

            await ConvertAsync(command).ConfigureAwait(false);
        }
        catch (Exception ex)
        {
            Trace.WriteLine($"[{DateTime.Now:HH:mm:ss.fff}] {command} failed: {ex}");
            _notifications.ShowError("Əməliyyat alınmadı");
        }
        finally
        {
            Interlocked.Exchange(ref _busy, 0);
        }
    }

    private async Task ConvertAsync(FixCommandId command)
    {
        var sw = Stopwatch.StartNew();
        var capture = await _selection.CaptureSelectionAsync().ConfigureAwait(false);
        // A length of -1 in the trace means nothing was captured.
        Trace.WriteLine($"[{DateTime.Now:HH:mm:ss.fff}] {command}: capture len={capture?.Text.Length ?? -1} app={capture?.ApplicationName} in {sw.ElapsedMilliseconds}ms");
        if (capture is null || string.IsNullOrEmpty(capture.Text))
        {
            _notifications.ShowInfo("Seçilmiş mətn tapılmadı");
            return;
        }

        if (capture.Text.Length > MaxSelectionLength)
        {
            _notifications.ShowInfo("Mətn çox uzundur");
            return;
        }

        // Forced commands skip detection; AutoFix and any other value go through the detector.
        var direction = command switch
        {
            FixCommandId.ForceEnToAz => ConversionDirection.EnToAz,
            FixCommandId.ForceAzToEn => ConversionDirection.AzToEn,
            _ => _detector.Detect(capture.Text)
        };

        if (direction == ConversionDirection.None)
        {
            _notifications.ShowInfo("Mətn artıq düzgün görünür");
            return;
        }

        // Layouts are read from the current settings on every run, so a changed layout choice
        // applies to the next conversion.
        var languages = _settings.Current.Languages;
        var english = _layouts.Get(languages.EnglishLayoutId);
        var azerbaijani = _layouts.Get(languages.AzerbaijaniLayoutId);

        var (from, to) = direction == ConversionDirection.EnToAz
            ? (english, azerbaijani)
            : (azerbaijani, english);

        var result = _converter.Convert(capture.Text, from, to);
        // An unchanged conversion gets the same notice as a None direction, and nothing is pasted.
        if (!result.HasChanges)
        {
            _notifications.ShowInfo("Mətn artıq düzgün görünür");
            return;
        }

        var replaced = await _selection.ReplaceSelectionAsync(result.Text).ConfigureAwait(false);
        Trace.WriteLine($"[{DateTime.Now:HH:mm:ss.fff}] {command}: direction={direction} changed={result.ChangedCount} replaced={replaced} total {sw.ElapsedMilliseconds}ms");
        if (!replaced)
        {
            _notifications.ShowError("Bu mətn sahəsində DüzYaz hazırda işləyə bilmir");
            return;
        }

        // The undo entry is recorded only after the paste succeeds, so a failed replace leaves the
        // undo history untouched.
        _undo.Push(new UndoEntry(
            OriginalText: capture.Text,
            ConvertedText: result.Text,
            Timestamp: DateTimeOffset.Now,
            ApplicationName: capture.ApplicationName));

        _notifications.ShowSuccess(direction == ConversionDirection.EnToAz ? "✓ EN → AZ" : "✓ AZ → EN");
    }

    private async Task UndoAsync()
    {
        var entry = _undo.PopLast();
        if (entry is null)
        {
            _notifications.ShowInfo("Geri qaytarılacaq əməliyyat yoxdur");
            return;
        }

        // The entry has already been popped at this point, so an over-long one is lost rather than
        // kept for later.
        if (entry.ConvertedText.Length > MaxUndoReselectLength)
        {
            _notifications.ShowInfo("Bu əməliyyat geri qaytarıla bilmir");
            return;
        }

        // Counts CRLF as one character, e.g. "a\r\nb" gives 3; this is the length passed for
        // reselecting the converted text.
        var charCount = entry.ConvertedText.Replace("\r\n", "\n").Length;
        var ok = await _selection.ReselectAndReplaceAsync(charCount, entry.OriginalText).ConfigureAwait(false);
        if (ok)
        {
            _notifications.ShowSuccess("↩ Geri qaytarıldı");
        }
        else
        {
            // On failure the entry goes back on top, so the next undo press retries it.
            _undo.Push(entry);
            _notifications.ShowError("Geri qaytarmaq alınmadı");
        }
    }
}
