namespace Mivatix.Common
{
  /// <summary>
  /// Zero selects MIVATIX, the theme an unset value falls back to.
  /// </summary>
  public enum InterfaceTheme
  {
    MIVATIX = 0,
    Agrifac = 1,
    Raven = 2,
    JohnDeere = 3,
  }
}
