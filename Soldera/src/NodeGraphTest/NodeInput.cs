namespace NodeGraphTest
{
	/// <summary>
	/// Input Node.
	/// </summary>
	public class NodeInput<T> : NodeEndPoint<T>
	{
		/// <summary>
		/// Without a given value the input starts at default(T), which for float is 0.
		/// </summary>
		public NodeInput (Node parent, T value = default(T)) : base (parent, value) {
		}
		
		/// <summary>
		/// Connects the specified NodeOutput.
		/// </summary>
		/// <param name="nodeOutput">Node output.</param>
		public void Connect (NodeOutput<T> nodeOutput) {
			// Replaces any earlier connection; an input has at most one source.
			connectedNode = nodeOutput;
		}
		
		/// <summary>
		/// Discards the NodeOutput, sets to constant default value.
		/// </summary>
		public void Disconnect () {
			// Afterwards Value returns the last standalone value set.
			connectedNode = null;
		}
	}

}
