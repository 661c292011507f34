/*
 * Text conversion direction, EnToAz or AzToEn, with None as the zero default.
 */
namespace DuzYaz.Core.Models;

public enum ConversionDirection
{
    None = 0,
    EnToAz = 1,
    AzToEn = 2,
}
