/*
 * Modifier keys as bit flags, so combinations add up, e.g. Control|Shift is 6.
 */
namespace DuzYaz.Core.Models;

[Flags]
public enum HotkeyModifiers
{
    None = 0,
    Alt = 1,
    Control = 2,
    Shift = 4,
    Win = 8,
}
