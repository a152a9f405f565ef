/*
 * Destroys its own GameObject during Update once it has no child without a Camera component.
 */
using UnityEngine;
using SOLDERA.Utility;

public class UIDieAlone : MonoBehaviour
{
	private Transform root;
	
	//----------------------------------------------
	// Unity API
	//----------------------------------------------
	
	/// <summary>
	/// MonoBehavior Awake()
	/// </summary>
	public void Awake()
	{
		root = this.gameObject.transform;
	}
	
	/// <summary>
	/// MonoBehavior Start()
	/// </summary>
	public void Start()
	{
	}

	public void Update()
	{
		if (IsAlone())
		{
			Destroy(this.gameObject);
		}
	}

	private bool IsAlone()
	{
		bool isAlone = true;

		// A single child without a Camera keeps the object alive. With no children at all, the
		// result stays true and the object is destroyed.
		foreach(Transform child in root)
		{
			if (null == child.GetComponent<Camera>())
			{
				isAlone = false;
			}
		}

		return isAlone;
	}

	//----------------------------------------------
	// Listeners
	//----------------------------------------------
	public void OnDestroy()
	{
	}
}
