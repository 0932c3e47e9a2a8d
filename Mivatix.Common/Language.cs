/*
 * Two-letter language codes numbered 0 to 18 in sequence; an unset value means EN.
 */
namespace Mivatix.Common
{
  public enum Language
  {
    EN = 0,
    DE = 1,
    FR = 2,
    NL = 3,
    DA = 4,
    RU = 5,
    SK = 6,
    LT = 7,
    JA = 8,
    PL = 9,
    RO = 10,
    HU = 11,
    TR = 12,
    SR = 13,
    BG = 14,
    ES = 15,
    CS = 16,
    LV = 17,
    PT = 18,
  }
}
