/*
 * Key code plus modifiers, compared by value so KeyboardLayout can key dictionaries on it.
 */
namespace DuzYaz.LayoutEngine;

public readonly record struct KeyStroke(byte ScanCode, KeyModifiers Modifiers);
