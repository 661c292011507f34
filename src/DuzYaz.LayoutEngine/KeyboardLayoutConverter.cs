/*
 * Retypes text as if the keys pressed on the source layout had been pressed on the target. Each
 * UTF-16 char is turned into its stroke through the source, then back into a character through the
 * target, and is counted as changed, unchanged or unmapped.
 */
using System.Text;

namespace DuzYaz.LayoutEngine;

public interface IKeyboardLayoutConverter
{
    ConversionResult Convert(string text, KeyboardLayout source, KeyboardLayout target);
}

public sealed class KeyboardLayoutConverter : IKeyboardLayoutConverter
{
    public ConversionResult Convert(string text, KeyboardLayout source, KeyboardLayout target)
    {
        ArgumentNullException.ThrowIfNull(text);
        ArgumentNullException.ThrowIfNull(source);
        ArgumentNullException.ThrowIfNull(target);

        var builder = new StringBuilder(text.Length);
        var changedCount = 0;
        var unmappedCount = 0;

        foreach (var character in text)
        {
            // Line breaks and tabs pass through and count as neither changed nor unmapped.
            if (character is '\n' or '\r' or '\t')
            {
                builder.Append(character);
                continue;
            }

            // For example, from en-US to az-Latn-AZ, 'w' gives stroke (0x11, None), which yields
            // 'ü' and counts as changed, while 'a' maps to 'a' and counts nothing.
            if (source.TryGetStroke(character, out var stroke) &&
                target.TryGetChar(stroke, out var converted))
            {
                builder.Append(converted);
                if (converted != character)
                {
                    changedCount++;
                }

                continue;
            }

            // The character is kept as is if the source cannot produce it or the target has no
            // entry for its stroke. For example, az '@' sits on AltGr, for which en-US has no
            // entry.
            builder.Append(character);
            unmappedCount++;
        }

        return new ConversionResult(builder.ToString(), changedCount, unmappedCount);
    }
}
