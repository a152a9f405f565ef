/*
 * Logs 15 from a default node (3 × 5), then feeds it into a second node with a = 2, logging 30.
 */
using UnityEngine;

using NodeGraphTest;

public class NodeEditor02 : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
		Debug.Log ("GO");
		
		Node a = new Node();
		
		a.Process();
		
		Debug.Log (a.c.Value);
		
		Node b = new Node();
		
		b.a.Set (2);
		b.b.Set (a.c.Value);
		
		b.Process ();
		
		Debug.Log (b.c.Value);
	}
	
}
