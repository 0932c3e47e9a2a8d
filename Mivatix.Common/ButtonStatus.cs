/*
 * Byte-backed button state, with Released as 0 and Pressed as 1.
 */
namespace Mivatix.Common
{
    public enum ButtonStatus : byte
    {
        Released,
        Pressed
    }
}
