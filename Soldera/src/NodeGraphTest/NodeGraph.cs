/*
 * Holds nodes in a list; Add ignores a node already present, compared by reference.
 */
using System;
using System.Collections.Generic;

namespace NodeGraphTest
{

	public class NodeGraph
	{
		private List<Node> nodes = new List<Node>();
		
		public void Add(Node node) {
			if (!nodes.Contains(node)) {
				nodes.Add(node);
			}
		}
		
	}

}
