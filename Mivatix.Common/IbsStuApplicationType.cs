/*
 * Application kind with Unknown as 0 and Tractor explicitly 1; the rest count on implicitly,
 * ending with OnlandPlough at 11.
 */
namespace Mivatix.Common
{
    public enum IbsStuApplicationType : int
    {
        Unknown = 0,
        Tractor = 1,
        SideShift,
        Plough,
        Disk,
        JohnDeere6x20,
        JohnDeere6R,
        Plough_Lemken,
        IoController,
        FastSteer,
        FourWheel,
        OnlandPlough
    }
}
