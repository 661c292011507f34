/*
 * Checks the detector's choice of direction, hotkey gesture parsing and the undo stack's capacity,
 * each against objects built for that test.
 */
using DuzYaz.Core.Models;
using DuzYaz.Core.Services;
using DuzYaz.LayoutEngine;

namespace DuzYaz.Tests;

public sealed class CoreTests
{
    [Theory]
    [InlineData("nec's'n", ConversionDirection.EnToAz)]
    [InlineData("ühat", ConversionDirection.AzToEn)]
    [InlineData("salam", ConversionDirection.None)]
    [InlineData("hello", ConversionDirection.None)]
    public void Detector_picks_the_direction_that_gives_real_words(string text, ConversionDirection expected)
    {
        var detector = new LanguageDirectionDetector(
            new KeyboardLayoutConverter(), new LayoutRegistry(), new LanguageSettings());

        // Words that are already right in either layout, "salam" or "hello", give None.
        Assert.Equal(expected, detector.Detect(text));
    }

    [Fact]
    public void Gesture_parses_modifiers_and_a_final_key()
    {
        Assert.True(HotkeyGesture.TryParse("ctrl+alt+z", out var gesture));
        // Lowercase input still gives the display text "Ctrl+Alt+Z", and 0x5A is the virtual-key
        // code of Z.
        Assert.Equal(new HotkeyGesture(HotkeyModifiers.Control | HotkeyModifiers.Alt, 0x5A, "Ctrl+Alt+Z"), gesture);
        Assert.True(HotkeyGesture.TryParse("Ctrl+Alt+Backspace", out _));
        Assert.True(HotkeyGesture.TryParse("Shift+F24", out _));
    }

    [Theory]
    [InlineData("Z")]
    [InlineData("Ctrl+Z+Alt")]
    [InlineData("")]
    [InlineData("Ctrl+Foo")]
    public void Gesture_refuses_malformed_combinations(string value)
    {
        Assert.False(HotkeyGesture.TryParse(value, out _));
    }

    [Fact]
    public void Undo_drops_the_oldest_entry_past_capacity_and_pops_null_when_empty()
    {
        // With capacity 2, pushing a third entry drops "a". Pops come newest first, then null once
        // the stack is empty.
        var undo = new UndoService(capacity: 2);
        foreach (var text in new[] { "a", "b", "c" })
            undo.Push(new UndoEntry(text, text, DateTimeOffset.Now, "test"));

        Assert.Equal("c", undo.PopLast()?.OriginalText);
        Assert.Equal("b", undo.PopLast()?.OriginalText);
        Assert.Null(undo.PopLast());
    }
}
