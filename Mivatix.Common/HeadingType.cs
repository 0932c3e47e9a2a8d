/*
 * Heading source, with explicit int values 0 to 5 and UNKNOWN as 0.
 */
namespace Mivatix.Common
{
    public enum HeadingType : int
    {
        UNKNOWN = 0,
        GpsReceiverHeading = 1,
        VehicleHeading = 2,
        FixedFrameAttitude = 3,
        TrailedHeading = 4,
        AntennaHeading = 5
    }
}
