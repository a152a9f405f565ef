/*
 * Output endpoint that holds default(T), for example 0f, until set.
 */
namespace NodeGraphTest
{	
	/// <summary>
	/// Node output.
	/// </summary>
	public class NodeOutput<T> : NodeEndPoint<T>
	{
		public NodeOutput (Node parent) : base (parent, default(T)) {
		}
		
		public void Reset () {
			
		}
	}

}
