/*
 * Shows either the Check or the Uncheck child to match the check flag. SetCheck only marks a
 * refresh, and the next Update swaps the visible child and brings the box forward. After the first
 * refresh, assigning the public field directly is not picked up.
 */
using UnityEngine;

public class UICheckBox : MonoBehaviour
{
	public bool check;
	
	private Transform root;
	private Transform checkTransform;
	private Transform uncheckTransform;
	private bool shouldRefresh;
	
	#region MonoBehaviour
	
	public void Awake()
	{
		root = gameObject.transform;
		checkTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Check");
		uncheckTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(root, "Uncheck");
		
		shouldRefresh = true;
	}
	
	#endregion
	
	#region Main Function
	
	public bool IsChecked()
	{
		return this.check;
	}
	
	public void SetCheck(bool check)
	{
		this.check = check;
		
		shouldRefresh = true;
	}
	
	private void OnCheck()
	{
		checkTransform.gameObject.SetActive(check);
		uncheckTransform.gameObject.SetActive(!check);
		
		NGUITools.BringForward(gameObject);
	}
	
	#endregion
	
	#region State Update
	
	public void Start()
	{
	}
	
	public void Update()
	{
		if (shouldRefresh)
		{
			this.OnCheck();
			
			shouldRefresh = false;
		}
	}
	
	#endregion
	
	#region Disposable
	
	public void OnDestroy()
	{
	}
	
	#endregion
}
