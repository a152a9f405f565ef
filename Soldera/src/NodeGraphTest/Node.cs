namespace NodeGraphTest
{
	/// <summary>
	/// The power of a Node is to make a value dependent on something
	///
	/// Ex: health = healthmax * (max(0, life));
	/// </summary>
	public class Node
	{
		/// <summary>
		/// Fixed demo node: c = a * b with inputs 3 and 5.
		/// </summary>
		public Node () {
			// By default, for now: multiply 2 values
			a = new NodeInput<float>(this, 3.0f);
			b = new NodeInput<float>(this, 5.0f);
			c = new NodeOutput<float>(this);

			// Starts dirty so the first Process computes the output.
			IsDirty = true;
		}
		
		public NodeInput<float> a { get; private set; }
		public NodeInput<float> b { get; private set; }
		
		public NodeOutput<float> c { get; private set; }
		
		public bool IsDirty { get; private set; }
		
		/// <summary>
		/// Does nothing while clean; changing an input does not invalidate, so Invalidate must be
		/// called first.
		/// </summary>
		public void Process () {
			if (!IsDirty) {
				return;
			}
			
			// Example with the defaults: 3 * 5 = 15.
			c.Set(a.Value * b.Value);
			IsDirty = false;
		}
		
		public void Invalidate () {
			IsDirty = true;
		}
	}

}
