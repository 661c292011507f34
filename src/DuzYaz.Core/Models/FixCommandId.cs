/*
 * Identifies the fix commands; the hotkey service uses these values as gesture map keys.
 */
namespace DuzYaz.Core.Models;

public enum FixCommandId
{
    AutoFix = 0,
    ForceEnToAz = 1,
    ForceAzToEn = 2,
    UndoLastFix = 3,
}
