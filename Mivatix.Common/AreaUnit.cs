/*
 * Area units as bit flags; each value is a distinct power of two, so units can be OR-ed, e.g.
 * Hectare | Acre is 17.
 */
using System;

namespace Mivatix.Common
{
    [Flags]
    public enum AreaUnit : int
    {
        Hectare = 1,
        Are = 2,
        SquareMeter = 4,
        Roe = 8,
        Acre = 16
    }
}
