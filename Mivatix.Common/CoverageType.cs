/*
 * Coverage layer kind, implicitly numbered 0 to 7 from Height to Humidity.
 */
namespace Mivatix.Common
{
    public enum CoverageType : int
    {
        Height = 0,
        Speed,
        DiffAge,
        Autosteer,
        OpMode,
        GpsMode,
        Temperature,
        Humidity
    }
}
