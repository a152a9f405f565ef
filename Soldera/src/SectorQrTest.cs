using UnityEngine;

using SOLDERA.Map.Utils;

/// <summary>
/// Inspector fields for a sector-coordinate test; the Awake, Update and gizmo methods have empty
/// bodies.
/// </summary>
public class SectorQrTest : MonoBehaviour {

	public Transform origin;
	public Transform oddR;
	public Transform oddQ;
	
	public Vector2 QR;
	public Vector2 intQR;
	
	public Vector2 oddrToSectorOddq;

	// Use this for initialization
	void Awake () {	
    }
	
	// Update is called once per frame
	void Update () {	
	}
	
	void OnDrawGizmos() {
    }
}
