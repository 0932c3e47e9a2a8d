/*
 * Automation kind: Autosteer is 0 and OpMode is 1.
 */
namespace Mivatix.Common
{
    public enum AutomationType : int
    {
        Autosteer = 0,
        OpMode
    }
}
