/*
 * Declares an empty internal class in the Engine.Storage namespace.
 */
namespace Engine.Storage
{
	internal class TagNames
	{
	}
}
