/*
 * Checks the key mapping between the two registered layouts and the registry's lookup of layout
 * ids.
 */
using DuzYaz.LayoutEngine;
using DuzYaz.LayoutEngine.Layouts;

namespace DuzYaz.Tests;

public sealed class LayoutEngineTests
{
    private readonly LayoutRegistry _registry = new();
    private readonly KeyboardLayoutConverter _converter = new();

    [Fact]
    public void Converter_maps_keys_between_the_registered_layouts()
    {
        var english = _registry.Get(EnglishUsLayout.Id);
        var azerbaijani = _registry.Get(AzerbaijaniLatinLayout.Id);

        Assert.Equal("üöğıəçş", _converter.Convert("w[];',.", english, azerbaijani).Text);

        var manat = _converter.Convert("₼", azerbaijani, english);
        // The manat sign has no English key, so it stays as it is, counted as unmapped and not as
        // changed.
        Assert.Equal(("₼", 0, 1), (manat.Text, manat.ChangedCount, manat.UnmappedCount));

        var lineBreak = _converter.Convert("w\nw", english, azerbaijani);
        // The line break passes through unchanged; only the two w keys count as changed.
        Assert.Equal(("ü\nü", 2, 0), (lineBreak.Text, lineBreak.ChangedCount, lineBreak.UnmappedCount));
    }

    [Fact]
    public void Registry_matches_ids_without_case_and_refuses_unknown_ones()
    {
        Assert.Equal(EnglishUsLayout.Id, _registry.Get("EN-us").Id);
        Assert.Throws<KeyNotFoundException>(() => _registry.Get("fr-FR"));
    }
}
