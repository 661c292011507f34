namespace DuzYaz.Core.Models;

/// <summary>A snapshot of the currently selected text and where it came from.</summary>
public sealed record SelectionCapture(string Text, nint WindowHandle, string? ApplicationName);
