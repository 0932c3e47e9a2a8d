/*
 * Two int enums listing actuator box setups and protocols, both numbered implicitly from 0 in
 * declaration order. ActuatorBoxConfiguration has 29 members running from 0 to 28, so inserting a
 * member anywhere but the end renumbers every later one.
 */
namespace Mivatix.Common
{
    public enum ActuatorBoxConfiguration
    {
        Agrifac_Teejet840 = 0,
        Agrifac_Velleman,
        CHD_SprayControlS,
        Dubex_SprayControlS,
        Sulky_VisionX,
        Monosem,
        Amazone_Amatron3,
        Hardi_UniControlS,
        Muller_ISO,
        Delvano_Commander2,
        Rogator_UniControlS,
        Kuhn,
        Amazone_UniControlS,
        Hardi_HC5500,
        Bogballe_Zurf,
        Wifo,
        Hardi_HC2500,
        SiegerHD,
        Delvano_Spraymatic,
        Grimme,
        Joskin,
        Monosem_CR4200,
        GarantKotte,
        Bateman,
        Roelema,
        Hardi_HC6500,
        Agrifac_Milan,
        AVR_Ceres,
        JohnDeere_EL4
    }
    /// <summary>
    /// A separate list: None is 0 and the nine protocols follow as 1 to 9.
    /// </summary>
    public enum ActuatorBoxProtocol
    {
        None = 0,
        AmazoneAmaClick,
        MuellerSBox,
        TeejetMatrix,
        DelvanoCommanderUnitII,
        HardiController5500,
        BogballeZurf,
        GrimmeSC,
        MonosemCR4200,
        HardiController6500
    }

}
