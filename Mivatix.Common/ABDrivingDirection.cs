/*
 * Byte-backed direction value: AtoB is 0, and BtoA, Error and NotAvailable follow as 1 to 3.
 */
namespace Mivatix.Common
{
    public enum ABDrivingDirection : byte
    {
        AtoB = 0,
        BtoA,
        Error,
        NotAvailable
    }
}
