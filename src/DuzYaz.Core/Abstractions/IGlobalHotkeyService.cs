/*
 * Registers gestures keyed by fix command in one batch and returns the commands that failed. It
 * also raises an event carrying a fix command.
 */
namespace DuzYaz.Core.Abstractions;

using DuzYaz.Core.Models;

public interface IGlobalHotkeyService : IDisposable
{
    event Action<FixCommandId>? HotkeyPressed;

    HotkeyRegistrationResult RegisterAll(
        IReadOnlyDictionary<FixCommandId, HotkeyGesture> gestures);

    void UnregisterAll();
}
