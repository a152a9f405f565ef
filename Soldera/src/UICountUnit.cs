/*
 * Caches the Count label and the Board and Icon sprites from its child objects during Awake. The
 * getters hand them out so callers can set the count text and sprites directly.
 */
using UnityEngine;

public class UICountUnit : MonoBehaviour
{
	private Transform root;
	private UILabel countLabel;
	private UISprite boardSprite;
	private UISprite iconSprite;
	
	//----------------------------------------------
	// Unity API
	//----------------------------------------------
	
	/// <summary>
	/// MonoBehavior Awake()
	/// </summary>
	public void Awake()
	{
		root = this.gameObject.transform;
		
		// The Count, Board and Icon children must each exist with the named component, because the
		// FindChild results are used directly.
		countLabel = root.FindChild("Count").GetComponent<UILabel>();
		boardSprite = root.FindChild("Board").GetComponent<UISprite>();
		iconSprite = root.FindChild("Icon").GetComponent<UISprite>();
	}
	
	/// <summary>
	/// MonoBehavior Start()
	/// </summary>
	public void Start()
	{
	}

	//----------------------------------------------
	// Getters
	//----------------------------------------------
	public UILabel GetCount()
	{
		return countLabel;
	}

	public UISprite GetBoard()
	{
		return boardSprite;
	}
	
	public UISprite GetIcon()
	{
		return iconSprite;
	}

	/// <summary>
	/// MonoBehavior Update()
	/// </summary>
	public void Update()
	{
	}
	
	//----------------------------------------------
	// Listeners
	//----------------------------------------------
	public void OnDestroy()
	{
	}
}
