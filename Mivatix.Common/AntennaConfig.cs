/*
 * Antenna setup choice with explicit int values 0 to 2, from SingleAntenna to FixedFrame.
 */
namespace Mivatix.Common
{
    public enum AntennaConfig : int
    {
        SingleAntenna = 0,
        DualAntenna = 1,
        FixedFrame = 2
    }
}
