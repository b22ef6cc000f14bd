/*
 * Lets an object copy itself into another ICopyable passed as the destination.
 */
namespace Engine.Settings
{
  public interface ICopyable
  {
    void CopyTo(ICopyable dest);
  }
}
