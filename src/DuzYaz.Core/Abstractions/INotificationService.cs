/*
 * Shows a text message at one of three levels: success, error or info.
 */
namespace DuzYaz.Core.Abstractions;

public interface INotificationService
{
    void ShowSuccess(string message);

    void ShowError(string message);

    void ShowInfo(string message);
}
