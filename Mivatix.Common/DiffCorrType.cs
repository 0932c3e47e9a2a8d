/*
 * Byte-backed correction stream format, with NONE as 0 and three formats as 1 to 3.
 */
namespace Mivatix.Common
{
    public enum DiffCorrType : byte
    {
        NONE = 0,
        RTCM2_x,
        RTCM3_x,
        CMR
    }
}
