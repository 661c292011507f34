/*
 * Maps a piece of text to a conversion direction, which may be None.
 */
namespace DuzYaz.Core.Abstractions;

using DuzYaz.Core.Models;

public interface ILanguageDirectionDetector
{
    ConversionDirection Detect(string text);
}
