/*
 * Holds a settable pause flag plus a change event that carries a boolean value.
 */
namespace DuzYaz.Core.Abstractions;

public interface IAppState
{
    bool IsPaused { get; set; }

    event EventHandler<bool> PausedChanged;
}
