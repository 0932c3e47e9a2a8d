/*
 * Byte-backed travel direction: Neutral 0, Reverse 1, Forward 2.
 */
namespace Mivatix.Common
{
    public enum DirectionStatus : byte
    {
        Neutral = 0,
        Reverse,
        Forward
    }
}
