/*
 * Runs the conversion orchestrator against a real layout registry, converter, detector and undo
 * service, with one FakeDesktop standing in for the selection service, secure-field detector and
 * notification sink, and FakeSettings holding the defaults. Each test sets the fake's selection
 * and switches, runs one or two commands, and checks the last message recorded, the text written
 * back and the undo count. xUnit builds a new instance for each test, so no state carries over
 * between tests.
 */
using DuzYaz.Core.Abstractions;
using DuzYaz.Core.Models;
using DuzYaz.Core.Services;
using DuzYaz.LayoutEngine;

namespace DuzYaz.Tests;

public sealed class ConversionOrchestratorTests
{
    private readonly FakeDesktop _desktop = new();
    private readonly UndoService _undo = new();
    private readonly AppState _state = new();
    private readonly ConversionOrchestrator _orchestrator;

    public ConversionOrchestratorTests()
    {
        var registry = new LayoutRegistry();
        var converter = new KeyboardLayoutConverter();
        var settings = new FakeSettings();
        var detector = new LanguageDirectionDetector(converter, registry, settings.Current.Languages);
        // The same fake fills three roles, so one object records both the text written back and
        // every message shown.
        _orchestrator = new ConversionOrchestrator(
            _desktop, _desktop, detector, converter, registry, _undo, _desktop, settings, _state);
    }

    /// <summary>
    /// A null selection keeps the previous Selected, which the undo tests rely on. The result is
    /// the last message, or null when the orchestrator showed nothing.
    /// </summary>
    private async Task<string?> RunAsync(FixCommandId command, string? selected = null)
    {
        if (selected is not null) _desktop.Selected = selected;
        await _orchestrator.ExecuteAsync(command);
        return _desktop.Messages.LastOrDefault();
    }

    [Fact]
    public async Task AutoFix_replaces_the_selection_and_remembers_it_for_undo()
    {
        // With the apostrophe key giving ə (see LayoutEngineTests), "nec's'n" becomes "necəsən",
        // and the fix leaves one undo entry behind.
        Assert.Equal("success: ✓ EN → AZ", await RunAsync(FixCommandId.AutoFix, "nec's'n"));
        Assert.Equal("necəsən", _desktop.Replaced);
        Assert.Equal(1, _undo.Count);
    }

    [Fact]
    public async Task ForceAzToEn_converts_without_detection()
    {
        // Forcing the direction skips detection: the AZ key ü sits where EN has w, so "ühat"
        // becomes "what".
        Assert.Equal("success: ✓ AZ → EN", await RunAsync(FixCommandId.ForceAzToEn, "ühat"));
        Assert.Equal("what", _desktop.Replaced);
    }

    [Theory]
    [InlineData(FixCommandId.AutoFix)]
    [InlineData(FixCommandId.ForceEnToAz)]
    public async Task Text_that_is_already_right_is_left_alone(FixCommandId command)
    {
        // Both the detecting command and a forced direction end in the same info message and write
        // nothing back.
        Assert.Equal("info: Mətn artıq düzgün görünür", await RunAsync(command, "salam"));
        Assert.Null(_desktop.Replaced);
    }

    [Fact]
    public async Task Undo_reselects_the_converted_text_and_writes_back_the_original()
    {
        // "ü\r\nü" is four characters, but undo asks to reselect 3, so a CR LF pair counts as one
        // character there.
        await RunAsync(FixCommandId.ForceEnToAz, "w\r\nw");

        Assert.Equal("success: ↩ Geri qaytarıldı", await RunAsync(FixCommandId.UndoLastFix));
        // Replaced holds the original, because the fake's reselect writes through
        // ReplaceSelectionAsync.
        Assert.Equal((3, "w\r\nw"), (_desktop.Reselected, _desktop.Replaced));
        Assert.Equal(0, _undo.Count);
    }

    [Fact]
    public async Task Undo_with_nothing_to_undo_or_a_failed_reselect_says_so()
    {
        Assert.Equal("info: Geri qaytarılacaq əməliyyat yoxdur", await RunAsync(FixCommandId.UndoLastFix));

        await RunAsync(FixCommandId.ForceEnToAz, "w");
        // When the reselect fails, the entry stays on the undo stack, so a later undo can still
        // use it.
        _desktop.ReselectSucceeds = false;
        Assert.Equal("error: Geri qaytarmaq alınmadı", await RunAsync(FixCommandId.UndoLastFix));
        Assert.Equal(1, _undo.Count);
    }

    [Fact]
    public async Task Paused_state_does_nothing()
    {
        // A paused orchestrator shows no message at all, so the last message is null.
        _state.IsPaused = true;
        Assert.Null(await RunAsync(FixCommandId.AutoFix, "nec's'n"));
        Assert.Null(_desktop.Replaced);
    }

    [Fact]
    public async Task Secure_field_is_refused()
    {
        _desktop.SecureField = true;
        Assert.Equal("info: DüzYaz gizli sahədə deaktivdir", await RunAsync(FixCommandId.AutoFix, "nec's'n"));
        Assert.Null(_desktop.Replaced);
    }

    [Theory]
    [InlineData("", "info: Seçilmiş mətn tapılmadı")]
    [InlineData(null, "info: Mətn çox uzundur")]
    public async Task Empty_or_too_long_selections_are_refused(string? selected, string expected)
    {
        // The null case stands for 20001 'w' characters, which is already too long. An empty
        // selection gets its own message.
        Assert.Equal(expected, await RunAsync(FixCommandId.AutoFix, selected ?? new string('w', 20001)));
        Assert.Null(_desktop.Replaced);
    }

    [Fact]
    public async Task Failed_replace_leaves_no_undo_entry()
    {
        // No undo entry is added when the write back fails.
        _desktop.ReplaceSucceeds = false;
        Assert.Equal("error: Bu mətn sahəsində DüzYaz hazırda işləyə bilmir", await RunAsync(FixCommandId.AutoFix, "nec's'n"));
        Assert.Equal(0, _undo.Count);
    }

    [Fact]
    public async Task Throwing_capture_is_reported_as_a_generic_error()
    {
        // An exception from capture does not escape ExecuteAsync; it turns into the generic error
        // message.
        _desktop.CaptureThrows = true;
        Assert.Equal("error: Əməliyyat alınmadı", await RunAsync(FixCommandId.AutoFix));
    }

    /// <summary>
    /// Records what the orchestrator asks for instead of touching any real field.
    /// </summary>
    private sealed class FakeDesktop : ITextSelectionService, ISecureFieldDetector, INotificationService
    {
        public string Selected = "";
        public bool SecureField, CaptureThrows, ReplaceSucceeds = true, ReselectSucceeds = true;
        public string? Replaced;
        public int? Reselected;
        public readonly List<string> Messages = [];

        public Task<SelectionCapture> CaptureSelectionAsync(CancellationToken cancellationToken = default) =>
            CaptureThrows
                ? throw new InvalidOperationException("capture")
                : Task.FromResult(new SelectionCapture(Selected, 0, "test"));

        public Task<bool> ReplaceSelectionAsync(string text, CancellationToken cancellationToken = default)
        {
            // Replaced stays null after a failed write, so tests can check that nothing was
            // written.
            if (ReplaceSucceeds) Replaced = text;
            return Task.FromResult(ReplaceSucceeds);
        }

        public Task<bool> ReselectAndReplaceAsync(int characterCount, string text, CancellationToken cancellationToken = default)
        {
            if (!ReselectSucceeds) return Task.FromResult(false);
            Reselected = characterCount;
            return ReplaceSelectionAsync(text, cancellationToken);
        }

        public bool IsSecureFieldFocused() => SecureField;
        public void ShowSuccess(string message) => Messages.Add($"success: {message}");
        public void ShowError(string message) => Messages.Add($"error: {message}");
        public void ShowInfo(string message) => Messages.Add($"info: {message}");
    }

    /// <summary>
    /// Any call to Save fails the test, and the event accessors ignore handlers.
    /// </summary>
    private sealed class FakeSettings : ISettingsService
    {
        public AppSettings Current { get; } = new();
        public void Save(AppSettings settings) => throw new NotSupportedException();
        public event EventHandler<AppSettings>? SettingsChanged { add { } remove { } }
    }
}
