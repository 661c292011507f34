/*
 * One key's characters: Normal is always mapped, while Shifted and AltGr are mapped only when
 * non-null.
 */
namespace DuzYaz.LayoutEngine;

public readonly record struct KeyRow(
    byte ScanCode,
    char Normal,
    char? Shifted,
    char? AltGr = null);
