/*
 * Default is an alias for Wait and shares its underlying value, 0.
 */
namespace Zenlavo.AsyncCore.ManagedWrapper.Utils
{
  public enum QueuePolicy
  {
    Wait,
    SkipIfBusy,
    Default = Wait,
  }
}
