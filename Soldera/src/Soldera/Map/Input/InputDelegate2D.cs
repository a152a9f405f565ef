/*
 * Has the same signature as InputDelegate but is a distinct delegate type, so the two are not
 * interchangeable.
 */
namespace SOLDERA.Map.Input
{
	public delegate void InputDelegate2D( Map map );
}
