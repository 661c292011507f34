/*
 * Holds layouts by Id, compared ignoring case, and is preloaded with the English US and
 * Azerbaijani Latin layouts.
 */
using DuzYaz.LayoutEngine.Layouts;

namespace DuzYaz.LayoutEngine;

public sealed class LayoutRegistry
{
    private readonly Dictionary<string, KeyboardLayout> _layouts;

    public LayoutRegistry()
    {
        _layouts = new Dictionary<string, KeyboardLayout>(StringComparer.OrdinalIgnoreCase);
        Register(EnglishUsLayout.Create());
        Register(AzerbaijaniLatinLayout.Create());
    }

    public void Register(KeyboardLayout layout)
    {
        // Registering an Id that already exists, in any letter case, replaces the earlier layout.
        _layouts[layout.Id] = layout;
    }

    public KeyboardLayout Get(string id)
    {
        if (!_layouts.TryGetValue(id, out var layout))
        {
            // An unknown Id throws here rather than returning null.
            throw new KeyNotFoundException($"Keyboard layout '{id}' is not registered.");
        }

        return layout;
    }

    public IReadOnlyCollection<KeyboardLayout> All => _layouts.Values;
}
