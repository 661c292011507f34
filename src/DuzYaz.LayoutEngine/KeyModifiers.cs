/*
 * Modifier flags; layouts store strokes under None, Shift or AltGr alone, never combined.
 */
namespace DuzYaz.LayoutEngine;

[Flags]
public enum KeyModifiers
{
    None = 0,
    Shift = 1,
    AltGr = 2
}
