/*
 * External sensor kind: None is 0 and Aviosys8871 is 1.
 */
namespace Mivatix.Common
{
    public enum ExtSensorType : int
    {
        None = 0,
        Aviosys8871 = 1
    }
}
