/*
 * Key rows for the Azerbaijani Latin layout. Each Create call builds a new KeyboardLayout from the
 * one shared row array, and the registry loads it under the Id "az-Latn-AZ".
 */
namespace DuzYaz.LayoutEngine.Layouts;

public static class AzerbaijaniLatinLayout
{
    public const string Id = "az-Latn-AZ";

    /// <summary>
    /// Shifted 'I' sits on the same key as dotless 'ı', while 'İ' is the shifted form of the 'i'
    /// key. So en-US 'I' converts to 'İ', and az 'I' converts to en-US ':'. Only the '2' and '4'
    /// keys carry AltGr characters.
    /// </summary>
    private static readonly KeyRow[] Rows =
    [
        new(0x02, '1', '!'), new(0x03, '2', '"', '@'), new(0x04, '3', '№'), new(0x05, '4', ';', '₼'),
        new(0x06, '5', '%'), new(0x07, '6', ':'), new(0x08, '7', '?'), new(0x09, '8', '*'),
        new(0x0A, '9', '('), new(0x0B, '0', ')'), new(0x0C, '-', '_'), new(0x0D, '=', '+'),
        new(0x10, 'q', 'Q'), new(0x11, 'ü', 'Ü'), new(0x12, 'e', 'E'), new(0x13, 'r', 'R'),
        new(0x14, 't', 'T'), new(0x15, 'y', 'Y'), new(0x16, 'u', 'U'), new(0x17, 'i', 'İ'),
        new(0x18, 'o', 'O'), new(0x19, 'p', 'P'), new(0x1A, 'ö', 'Ö'), new(0x1B, 'ğ', 'Ğ'),
        new(0x1E, 'a', 'A'), new(0x1F, 's', 'S'), new(0x20, 'd', 'D'), new(0x21, 'f', 'F'),
        new(0x22, 'g', 'G'), new(0x23, 'h', 'H'), new(0x24, 'j', 'J'), new(0x25, 'k', 'K'),
        new(0x26, 'l', 'L'), new(0x27, 'ı', 'I'), new(0x28, 'ə', 'Ə'), new(0x29, '`', '~'),
        new(0x2B, '\\', '/'), new(0x2C, 'z', 'Z'), new(0x2D, 'x', 'X'), new(0x2E, 'c', 'C'),
        new(0x2F, 'v', 'V'), new(0x30, 'b', 'B'), new(0x31, 'n', 'N'), new(0x32, 'm', 'M'),
        new(0x33, 'ç', 'Ç'), new(0x34, 'ş', 'Ş'), new(0x35, '.', ','), new(0x39, ' ', ' ')
    ];

    public static KeyboardLayout Create() => new(Id, "Azerbaijani Latin", Rows);
}
