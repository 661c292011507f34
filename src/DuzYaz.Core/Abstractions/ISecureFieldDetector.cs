namespace DuzYaz.Core.Abstractions;

/// <summary>
/// Decides whether the focused input element is a secure (password) field.
/// </summary>
public interface ISecureFieldDetector
{
    /// <summary>
    /// Reports only on the element focused at the moment of the call.
    /// </summary>
    bool IsSecureFieldFocused();
}
