/*
 * Holds the shared pause flag and raises PausedChanged with the new value only when the flag
 * actually changes.
 */
using DuzYaz.Core.Abstractions;

namespace DuzYaz.Core.Services;

public sealed class AppState : IAppState
{
    private bool _isPaused;
    public bool IsPaused
    {
        get => _isPaused;
        set
        {
            if (_isPaused == value) return;
            _isPaused = value;
            PausedChanged?.Invoke(this, value);
        }
    }
    public event EventHandler<bool>? PausedChanged;
}
