/*
 * MonoBehaviour for one toast popup built from Container, Background and Label children. Awake
 * finds those children, sets the panel depth, registers the toast with ToastManager, reparents it
 * under the NGUI root at unit scale and caches its TweenAlpha components. Show sets the label's
 * text and colour, toggles the background and brings the toast forward. Dispose, which
 * onTweenComplete also calls, unregisters the toast, stops the cached tweens' coroutines and
 * destroys the GameObject.
 */
using UnityEngine;
using SOLDERA.Primitive;
using SOLDERA.Utility;


public class Toast : MonoBehaviour
{
	private Transform root;
	private Transform container;
	private Transform background;
	private Transform label;

	private TweenAlpha[] tweenAlphas;

	public void Awake()
	{
		this.root = this.gameObject.transform;
		this.container = NGUIUtility.GetInstance().Find(this.root, "Container");
		this.background = NGUIUtility.GetInstance().Find(this.root, "Background");
		this.label = NGUIUtility.GetInstance().Find(this.root, "Label");

		UIPanel panel = this.GetComponent<UIPanel>();
		panel.depth = ZZConstants.DEPTH_TOAST;

		ToastManager.GetInstance().AddToast(this);

		this.gameObject.transform.parent = NGUIUtility.GetInstance().GetRoot().transform;
		this.gameObject.transform.localScale = Vector3.one;

		this.tweenAlphas = this.root.GetComponentsInChildren<TweenAlpha>();
	}

	public void Start()
	{
	}

	public void Update()
	{
	}

	/// <summary>
	/// When Container is missing, the accessors log an error and unregister the toast; GetPosition
	/// then returns zero and SetPosition does nothing.
	/// </summary>
	public Size GetSize()
	{
		if (null == this.container)
		{
			Debug.LogError("TOAST.GETSIZE => CONTAINER IS NULL!!");
			ToastManager.GetInstance().RemoveToast(this);
		}
		return NGUIUtility.GetInstance().GetWidgetSize(this.container);
	}

	public Vector3 GetPosition()
	{
		if (null == this.container)
		{
			Debug.LogError("TOAST.GETPOSITION => CONTAINER IS NULL!!");
			ToastManager.GetInstance().RemoveToast(this);
			return Vector3.zero;
		}
		return this.container.localPosition;
	}

	public void SetPosition(Vector3 position)
	{
		if (null == this.container)
		{
			Debug.LogError("TOAST.SETPOSITION => CONTAINER IS NULL!!");
			ToastManager.GetInstance().RemoveToast(this);
			return;
		}
		this.container.localPosition = position;
	}
        
	/// <summary>
	/// The shorter overloads default to white text and no background.
	/// </summary>
	public void Show(string message)
	{
		this.Show(message, Color.white);
	}

	public void Show(string message, Color color)
	{
		this.Show(message, color, false);
	}
        
	public void Show(string message, Color color, bool background)
	{
		this.label.GetComponent<UILabel>().text = message;
		this.label.GetComponent<UILabel>().color = color;
		this.background.gameObject.SetActive(background);

		NGUITools.BringForward(this.root.gameObject);
	}

	public void onTweenComplete()
	{
		this.Dispose();
	}

	public void Dispose()
	{
		// Unregistered first, so ToastManager no longer lists the toast once it is destroyed.
		ToastManager.GetInstance().RemoveToast(this);

		if (this.tweenAlphas != null)
		{
			for (int i = 0; i < this.tweenAlphas.Length; i++)
			{
				this.tweenAlphas[i].StopAllCoroutines();
			}
		}

		GameObject.Destroy(this.gameObject);
	}

	public void OnDestroy()
	{
	}
}
