using UnityEngine;

public class FrustumViewer : MonoBehaviour
{
	/// <summary>
	/// Start and Update are empty, so this component does nothing.
	/// </summary>
	void Start(){
	}
	// Update is called once per frame
	void Update(){
	}
	
	
}
