/*
 * Failure kind, implicitly numbered 0 to 2 from ActPwr to SensorPwr.
 */
namespace Mivatix.Common
{
    public enum FailureType : int
    {
        ActPwr = 0,
        EcuPwr,
        SensorPwr
    }
}
