/*
 * Keyboard layouts; zero, and so any unset value, means Qwerty.
 */
namespace Mivatix.Common
{
  public enum KeyboardAlphabet
  {
    Qwerty = 0,
    Azerty = 1,
    Abc = 2,
    Russian = 3,
  }
}
