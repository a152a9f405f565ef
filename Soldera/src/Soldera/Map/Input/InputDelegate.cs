/*
 * Delegate that takes a Map and returns nothing.
 */
namespace SOLDERA.Map.Input
{
	public delegate void InputDelegate( Map map );
}
