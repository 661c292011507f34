/*
 * Builds two lookup tables from a list of key rows: stroke to character, and character back to
 * stroke. The converter chains them, reading the reverse table of the source layout and then the
 * forward table of the target. Rows are read in order, and within a row Normal is added before
 * Shifted and AltGr.
 */
namespace DuzYaz.LayoutEngine;

public sealed class KeyboardLayout
{
    private readonly Dictionary<KeyStroke, char> _strokeToChar;
    private readonly Dictionary<char, KeyStroke> _charToStroke;

    public string Id { get; }

    public string DisplayName { get; }

    public KeyboardLayout(string id, string displayName, IReadOnlyList<KeyRow> rows)
    {
        Id = id;
        DisplayName = displayName;
        _strokeToChar = [];
        _charToStroke = [];

        foreach (var row in rows)
        {
            AddMapping(new KeyStroke(row.ScanCode, KeyModifiers.None), row.Normal);

            if (row.Shifted is { } shifted)
            {
                AddMapping(new KeyStroke(row.ScanCode, KeyModifiers.Shift), shifted);
            }

            if (row.AltGr is { } altGr)
            {
                AddMapping(new KeyStroke(row.ScanCode, KeyModifiers.AltGr), altGr);
            }
        }
    }

    private void AddMapping(KeyStroke stroke, char value)
    {
        _strokeToChar[stroke] = value;
        // On repeats the forward entry is overwritten, but the reverse table keeps the first
        // stroke seen. For example, both the Azerbaijani and the English space keys list ' ' for
        // None and Shift, so ' ' maps back to the unshifted stroke.
        _charToStroke.TryAdd(value, stroke);
    }

    public bool TryGetStroke(char value, out KeyStroke stroke) =>
        _charToStroke.TryGetValue(value, out stroke);

    public bool TryGetChar(KeyStroke stroke, out char value) =>
        _strokeToChar.TryGetValue(stroke, out value);

    public bool CanProduce(char value) => _charToStroke.ContainsKey(value);
}
