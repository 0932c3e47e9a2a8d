/*
 * Byte-backed switch state with Off 0 and On 1, plus Error and NotAvailable as 2 and 3.
 */
namespace Mivatix.Common
{
    public enum FlagStatus : byte
    {
        Off = 0,
        On,
        Error,
        NotAvailable
    }
}
