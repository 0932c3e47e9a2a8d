/*
 * Byte-backed detection target: Tractor 0, FrontImplement 1, RearImplement 2.
 */
namespace Mivatix.Common
{
    public enum DetectionDeviceType : byte
    {
        Tractor = 0,
        FrontImplement,
        RearImplement
    }
}
