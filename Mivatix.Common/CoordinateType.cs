/*
 * Coordinate system selector with explicit int values; NONE is 0 and the named systems run 1 to 7.
 */
namespace Mivatix.Common
{
    public enum CoordinateType : int
    {
        // Coordinate type
        NONE = 0,
        NL_RD = 1,
        BE_LM72 = 2,
        DE_LM72 = 3,
        DE_GK = 4,
        UTM = 5,
        ECEF = 6,
        LOCAL = 7
    }
}
