/*
 * Field layout kind: Unknown is 0, then four layouts as 1 to 4.
 */
namespace Mivatix.Common
{
    public enum FieldType : int
    {
        Unknown = 0,
        Straight,
        Curved,
        Fan,
        Contour
    }
}
