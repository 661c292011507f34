/*
 * Turns strings such as "Ctrl+Alt+Z" into a modifier set, a virtual key code and a normalized
 * display string. TryParse walks the '+'-separated segments, collecting modifiers and handing the
 * single final key segment to ResolveKey. It then rebuilds the display text with Format and
 * KeyName, so the stored form is the same regardless of the input's case or modifier order.
 */
namespace DuzYaz.Core.Models;

/// <summary>
/// A concrete key combination (modifiers + virtual key), parsed from strings like
/// "Ctrl+Alt+Z". Pure data.
/// </summary>
public sealed record HotkeyGesture(HotkeyModifiers Modifiers, uint VirtualKey, string Display)
{
    /// <summary>
    /// Names match case-insensitively; KeyName also searches this table in reverse to turn a code
    /// back into a name.
    /// </summary>
    private static readonly Dictionary<string, uint> NamedKeys =
        new(StringComparer.OrdinalIgnoreCase)
        {
            ["Backspace"] = 0x08, ["Back"] = 0x08, ["Tab"] = 0x09, ["Enter"] = 0x0D,
            ["Space"] = 0x20, ["Insert"] = 0x2D, ["Delete"] = 0x2E, ["Home"] = 0x24,
            ["End"] = 0x23, ["PageUp"] = 0x21, ["PageDown"] = 0x22, ["Left"] = 0x25,
            ["Up"] = 0x26, ["Right"] = 0x27, ["Down"] = 0x28, ["Pause"] = 0x13,
            ["`"] = 0xC0, ["-"] = 0xBD, ["="] = 0xBB, ["["] = 0xDB,
            ["]"] = 0xDD, [";"] = 0xBA, ["'"] = 0xDE, [","] = 0xBC,
            ["."] = 0xBE, ["/"] = 0xBF, ["\\"] = 0xDC
        };

    /// <summary>
    /// Parses "Ctrl+Alt+F10" style strings. The last segment is the key.
    /// Returns false if the combination is malformed or lacks a modifier.
    /// </summary>
    public static bool TryParse(string? value, out HotkeyGesture? gesture)
    {
        gesture = null;
        if (string.IsNullOrWhiteSpace(value)) return false;

        var modifiers = HotkeyModifiers.None;
        uint key = 0;

        // Empty segments are dropped and spaces trimmed, so "Ctrl + Alt + Z" parses but
        // "Ctrl+Alt++" has no key segment and fails.
        var segments = value.Split('+', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        if (segments.Length == 0) return false;

        for (var i = 0; i < segments.Length; i++)
        {
            var segment = segments[i];
            var isLast = i == segments.Length - 1;

            switch (segment.ToUpperInvariant())
            {
                case "CTRL" or "CONTROL":
                    modifiers |= HotkeyModifiers.Control;
                    break;
                case "ALT":
                    modifiers |= HotkeyModifiers.Alt;
                    break;
                case "SHIFT":
                    modifiers |= HotkeyModifiers.Shift;
                    break;
                case "WIN" or "WINDOWS":
                    modifiers |= HotkeyModifiers.Win;
                    break;
                default:
                    // A key name must be the last segment and appear only once; a modifier may
                    // repeat, since ORing it in twice changes nothing.
                    if (!isLast || key != 0) return false;
                    key = ResolveKey(segment);
                    if (key == 0) return false;
                    break;
            }
        }

        // A bare key such as "Z" is rejected because at least one modifier is required; a string
        // of only modifiers fails because key stays 0.
        if (key == 0 || modifiers == HotkeyModifiers.None) return false;
        // Display is rebuilt rather than copied from the input, e.g. "alt+ctrl+z" yields
        // "Ctrl+Alt+Z".
        gesture = new HotkeyGesture(modifiers, key, Format(modifiers, key));
        return true;
    }

    private static uint ResolveKey(string token)
    {
        // Single letters or digits map to their uppercase character code, e.g. "z" gives 'Z'
        // (0x5A).
        if (token.Length == 1)
        {
            var ch = char.ToUpperInvariant(token[0]);
            if (ch is >= 'A' and <= 'Z' or >= '0' and <= '9')
                return ch;
        }

        // F1 to F24 map to consecutive codes from 0x70, e.g. F10 gives 0x79; F0 or F25 fall
        // through to the table, which has no such entry, so they return 0.
        if (token.Length is >= 2 and <= 3 && (token[0] == 'F' || token[0] == 'f'))
        {
            if (int.TryParse(token[1..], out var n) && n is >= 1 and <= 24)
                return 0x70 + (uint)(n - 1); // VK_F1..
        }

        return NamedKeys.TryGetValue(token, out var vk) ? vk : 0;
    }

    private static string Format(HotkeyModifiers modifiers, uint key)
    {
        var parts = new List<string>(4);
        if (modifiers.HasFlag(HotkeyModifiers.Control)) parts.Add("Ctrl");
        if (modifiers.HasFlag(HotkeyModifiers.Alt)) parts.Add("Alt");
        if (modifiers.HasFlag(HotkeyModifiers.Shift)) parts.Add("Shift");
        if (modifiers.HasFlag(HotkeyModifiers.Win)) parts.Add("Win");
        parts.Add(KeyName(key));
        return string.Join("+", parts);
    }

    private static string KeyName(uint key)
    {
        // Reverses ResolveKey; codes that match no letter, digit, function key or table name print
        // as hex, e.g. 0x07 gives "0x07".
        if (key is >= 0x41 and <= 0x5A or >= 0x30 and <= 0x39)
            return ((char)key).ToString();
        if (key is >= 0x70 and <= 0x87)
            return $"F{key - 0x70 + 1}";
        foreach (var kv in NamedKeys)
            if (kv.Value == key) return kv.Key;
        return $"0x{key:X2}";
    }
}
