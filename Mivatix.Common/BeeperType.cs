/*
 * Byte-backed beep reason, with None as 0 and two alert causes after it.
 */
namespace Mivatix.Common
{
    public enum BeeperType : byte
    {
        None = 0,
        PositionFixLoss,
        SteeringDisabled
    }
}
