/*
 * Lists the fix commands whose hotkeys failed to register; an empty list means all succeeded.
 */
namespace DuzYaz.Core.Abstractions;

using DuzYaz.Core.Models;

public sealed record HotkeyRegistrationResult(IReadOnlyList<FixCommandId> Failed)
{
    public bool AllSucceeded => Failed.Count == 0;
}
