/*
 * External device kind with explicit int values 0 to 16, Unknown being 0. Because every number is
 * explicit, reordering the lines does not change any stored value.
 */
namespace Mivatix.Common
{
    public enum ExtDevType : int
    {
        Unknown = 0,
        Teejet844 = 1,
        LH5000v2 = 2,
        BulbPlanter = 3,
        RavenSCS4000 = 4,
        AmatronPlusSprayer = 5,
        Miedema = 6,
        Kuhn_Rauch = 7,
        Kverneland = 8,
        Startec = 9,
        AgrifacCondor = 10,
        AmatronPlusSpreader = 11,
        AmatronPlusSeeder = 12,
        GrimmeSC_Distance = 13,
        GrimmeSC_Rate = 14,
        LFI = 15,
        RCU = 16
    }
}
