/*
 * Two task modes; zero, the default value, is Default.
 */
namespace Mivatix.Common
{
  public enum TaskMode
  {
    Default = 0,
    OnEvent = 1,
  }
}
