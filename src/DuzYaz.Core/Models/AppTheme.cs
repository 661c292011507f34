/*
 * Theme choice: System, Light or Dark, with System as the zero default.
 */
namespace DuzYaz.Core.Models;

public enum AppTheme
{
    System = 0,
    Light = 1,
    Dark = 2,
}
