using UnityEngine;

namespace SOLDERA.Graphics
{
	/// <summary>
	/// Main camera controller.
	/// </summary>
	public class CameraController : MonoBehaviour
	{
		/// <summary>
		/// Empty constructor; MonoBehaviour instances are created by Unity.
		/// </summary>
		public CameraController ()
		{
		}
		
	}
}
