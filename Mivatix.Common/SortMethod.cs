/*
 * Sort keys; zero, the default value, selects Name.
 */
namespace Mivatix.Common
{
  public enum SortMethod
  {
    Name = 0,
    Distance = 1,
    CreationDate = 2,
    LastTimeUsed = 3,
  }
}
