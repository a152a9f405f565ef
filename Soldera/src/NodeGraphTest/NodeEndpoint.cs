namespace NodeGraphTest
{
	/// <summary>
	/// For lists of heterogenous endpoints
	/// </summary>
	public abstract class NodeEndPoint {
		/// <summary>
		/// The node that owns this endpoint.
		/// </summary>
		protected Node parent;
		protected NodeEndPoint(Node parent) {
			this.parent = parent;
		}
	}

	/// <summary>
	/// An endpoint of a node, which may or may not be connected to another node
	/// </summary>
	public abstract class NodeEndPoint<T>: NodeEndPoint {
		/// <summary>
		/// When set, Value comes from this endpoint and the standalone value is ignored.
		/// </summary>
		protected NodeEndPoint<T> connectedNode;
		protected T standaloneValue;
		
		protected NodeEndPoint (Node parent, T value) : base(parent) {
			Set (value);
		}
		
		/// <summary>
		/// Gets a value indicating whether this instance is dirty.
		/// </summary>
		/// <value>
		/// True if the value is not yet computed
		/// </value>
		public bool IsDirty {
			get;
			private set;
		}
		
		public T Value {
			get {
				// A connected endpoint forwards its source's value, so chains resolve through
				// every link.
				if (connectedNode != null) {
					return connectedNode.Value;
				}
				
				return standaloneValue;
			}
		}
		
		/// <summary>
		/// Changes only the standalone value; a connected input keeps returning its source.
		/// </summary>
		public void Set (T value) {
			standaloneValue = value;
		}
	}
}
