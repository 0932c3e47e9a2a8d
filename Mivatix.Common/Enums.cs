/*
 * Enumerations for implement attachment, navigation controllers and steering systems.
 */
namespace Mivatix.Common
{
    public enum ConnectionType : byte { FrontHitch, RearHitch, Pulled }
    public enum IbsNavigationControllerType { None, Agrifac }
    public enum IbsSteeringType { None, ObroRix, MTxxxC, MTxxxB, Agrifac, AutoGuide, MF }
}
