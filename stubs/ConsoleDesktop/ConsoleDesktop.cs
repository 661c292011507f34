// Stand-in for the Windows desktop, which these machines lack: global hotkeys, the focused text
// field of another program, toasts and the start-at-login entry, played out on the console.
// Each input line is either a key press (a gesture such as "Ctrl+Alt+Z") or the focus of a new
// field holding the line, all of it selected; a line that begins "password:" focuses a password
// field holding the rest.
using DuzYaz.Core.Abstractions;
using DuzYaz.Core.Models;

namespace DuzYaz.Stubs;

public sealed class ConsoleDesktop :
    ITextSelectionService, ISecureFieldDetector, IGlobalHotkeyService, INotificationService, IStartupService
{
    private const string PasswordPrefix = "password:";

    private readonly Dictionary<(HotkeyModifiers, uint), FixCommandId> _hotkeys = [];
    private string _field = "";
    private bool _isPassword;
    private int _selectionStart;
    private int _selectionLength;
    private bool _startup;

    public event Action<FixCommandId>? HotkeyPressed;

    /// <summary>Reads Console.In a line at a time until the input ends.</summary>
    public void Run()
    {
        while (Console.In.ReadLine() is { } line)
        {
            if (HotkeyGesture.TryParse(line, out var gesture))
            {
                if (_hotkeys.TryGetValue((gesture!.Modifiers, gesture.VirtualKey), out var command))
                    HotkeyPressed?.Invoke(command);
                continue;
            }

            _isPassword = line.StartsWith(PasswordPrefix, StringComparison.Ordinal);
            _field = _isPassword ? line[PasswordPrefix.Length..] : line;
            _selectionStart = 0;
            _selectionLength = _field.Length;
        }
    }

    public Task<SelectionCapture> CaptureSelectionAsync(CancellationToken cancellationToken = default) =>
        Task.FromResult(new SelectionCapture(
            _field.Substring(_selectionStart, _selectionLength), 0, "console"));

    public Task<bool> ReplaceSelectionAsync(string text, CancellationToken cancellationToken = default)
    {
        _field = _field[.._selectionStart] + text + _field[(_selectionStart + _selectionLength)..];
        _selectionStart += text.Length;
        _selectionLength = 0;
        Console.Out.WriteLine($"field: {_field}");
        return Task.FromResult(true);
    }

    /// <summary>The caret stands at the end of the selection; the characters before it are selected.</summary>
    public Task<bool> ReselectAndReplaceAsync(int characterCount, string text, CancellationToken cancellationToken = default)
    {
        var caret = _selectionStart + _selectionLength;
        if (characterCount > caret) return Task.FromResult(false);
        _selectionStart = caret - characterCount;
        _selectionLength = characterCount;
        return ReplaceSelectionAsync(text, cancellationToken);
    }

    public bool IsSecureFieldFocused() => _isPassword;

    /// <summary>A combination that another command holds is refused, as the desktop refuses it.</summary>
    public HotkeyRegistrationResult RegisterAll(IReadOnlyDictionary<FixCommandId, HotkeyGesture> gestures)
    {
        var failed = new List<FixCommandId>();
        foreach (var (command, gesture) in gestures)
        {
            var key = (gesture.Modifiers, gesture.VirtualKey);
            if (_hotkeys.TryGetValue(key, out var holder) && holder != command) failed.Add(command);
            else _hotkeys[key] = command;
        }
        return new HotkeyRegistrationResult(failed);
    }

    public void UnregisterAll() => _hotkeys.Clear();

    public void Dispose() => UnregisterAll();

    public void ShowSuccess(string message) => Console.Out.WriteLine($"success: {message}");

    public void ShowError(string message) => Console.Out.WriteLine($"error: {message}");

    public void ShowInfo(string message) => Console.Out.WriteLine($"info: {message}");

    public bool IsEnabled() => _startup;

    public bool SetEnabled(bool enabled)
    {
        if (_startup != enabled) Console.Out.WriteLine(enabled ? "startup: on" : "startup: off");
        _startup = enabled;
        return true;
    }
}
