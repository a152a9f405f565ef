// Stand-in for the NGUI kit: UIRoot gives the UI its virtual height and scales itself so that
// height fills an orthographic camera of size 1.
using UnityEngine;

public class UIRoot : MonoBehaviour
{
	public enum Scaling
	{
		Flexible,
		ConstrainedOnMobiles,
	}

	/// <summary>
	/// The height the UI is laid out for when it fits the height.
	/// </summary>
	private const int ManualHeight = 720;

	public Scaling scalingStyle = Scaling.Flexible;
	public bool fitHeight;

	public int activeHeight
	{
		get { return scalingStyle == Scaling.ConstrainedOnMobiles && fitHeight ? ManualHeight : Screen.height; }
	}

	public void Update()
	{
		float size = 2f / activeHeight;
		transform.localScale = new Vector3(size, size, size);
	}
}
