/*
 * Map input contract: init takes an event callback, InitCurve takes a curve and a speed, and
 * processInputs takes a Map.
 */
namespace SOLDERA.Map.Input
{
	public interface IMapInputProvider
	{
		void init( EventDispatchCallback eventDispatchCallback );

		void InitCurve( UnityEngine.AnimationCurve curve, float speed);

		void update();

		void processInputs( Map map );
	}
}
