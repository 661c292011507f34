/*
 * Converted text plus counts; HasChanges ignores unmapped characters and reflects ChangedCount
 * only.
 */
namespace DuzYaz.LayoutEngine;

public sealed record ConversionResult(string Text, int ChangedCount, int UnmappedCount)
{
    public bool HasChanges => ChangedCount > 0;
}
