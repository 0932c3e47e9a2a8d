/*
 * Lists NTRIP caster options; NONE is first, so it is the enum's default value.
 */
namespace Mivatix.Common
{
    public enum NtripCaster
    {
        NONE,
        FLEPOS,
        QPOS,
        WALCORS,
        TOPNET,
        MOVERTK,
        USER_DEFINED
    }
}
