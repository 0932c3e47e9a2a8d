/*
 * Country selector with explicit, non-consecutive int values, so a stored number maps back only to
 * these exact values and not to a position in the list.
 */
namespace Mivatix.Common
{
    public enum CountryCode : int
    {
        /// <summary>
        /// Zero is UNDEFINED, which is also what an unset CountryCode field holds by default.
        /// </summary>
        UNDEFINED = 0,
        US = 1,
        RU = 7,
        NL = 31,
        BE = 32,
        FR = 33,
        HU = 36,
        RO = 40,
        CH = 41,
        AT = 43,
        GB = 44,
        DK = 45,
        PL = 48,
        DE = 49,
        JP = 81,
        TR = 90,
        PT = 351,
        LU = 352,
        IE = 353,
        BG = 359,
        LT = 370,
        LV = 371,
        RS = 381,
        SI = 386,
        CZ = 420,
        SK = 421
    }
}
