/*
 * Queries and sets a startup on/off flag; setting it returns a boolean result.
 */
namespace DuzYaz.Core.Abstractions;

public interface IStartupService
{
    bool IsEnabled();

    bool SetEnabled(bool enabled);
}
