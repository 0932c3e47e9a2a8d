/*
 * Lists a fixed set of country values, numbered from zero in declaration order, so reordering
 * members changes their numbers.
 */
namespace Mivatix.Common
{
    public enum Country
    {
        NL,
        BE,
        FR,
        UK,
        DE,
        DA,
        RU
    }
}
