/*
 * Shows a pointer bubble with a message next to a scene object, placed in NGUI screen space.
 * CreateContextualText instantiates the prefab and records it in a static list. Awake reparents
 * the bubble under the NGUI root and keeps it hidden until a Show overload runs. The Show
 * overloads funnel down to the position-based one. Hide, Dispose and OnDestroy take the instance
 * out of the static list, which HideAllContextualTexts relies on to empty it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SOLDERA.Utility;
using SOLDERA.Sound;

namespace SOLDERA.UI
{
	public class UIContextualText : MonoBehaviour
	{
		/// <summary>
		/// Every instance created by CreateContextualText that has not yet been disposed or
		/// destroyed.
		/// </summary>
		private static IList<UIContextualText> contextualTexts = new List<UIContextualText>();

		public static UIContextualText CreateContextualText()
		{
			GameObject prefab = Instantiate(Resources.Load ("Prefabs/UI/ContextualTextUI")) as GameObject;
			UIContextualText contextualText = prefab.GetComponent<UIContextualText>();
			contextualTexts.Add(contextualText);
			return contextualText;
		}

		public static void HideAllContextualTexts()
		{
			// Each Hide removes index 0 through Dispose, so the loop ends only when the list is
			// empty.
			while(contextualTexts.Count > 0)
			{
				UIContextualText contextualText = contextualTexts[0];
				contextualText.Hide ();
			}
		}

		private Transform root;
		private Transform pointerTransform;
		private UISprite pointerSprite;
		private UISprite pointerRightSprite;
		private Transform containerTransform;
		private UISprite containerSprite;
		private UILabel messageContainerLabel;

		public CallbackBackground OnBackground;

		// Callback signature
		public delegate void CallbackBackground(UIContextualText bubble);

		//----------------------------------------------
		// Unity API
		//----------------------------------------------

		/// <summary>
		/// MonoBehavior Awake()
		/// </summary>
		public void Awake()
		{
			root = this.gameObject.transform;			
			
			// After parenting under the NGUI root, local position and scale are reset so the
			// bubble starts at the root's origin at unit size.
			NGUIUtility.GetInstance().RelateParentChild(NGUIUtility.GetInstance().GetRoot().transform, root);
			root.transform.localPosition = Vector3.zero;
			root.transform.localScale = Vector3.one;
			
			pointerTransform = root.FindChild("Pointer");
			pointerSprite = pointerTransform.FindChild("Sprite").GetComponent<UISprite>();
			pointerRightSprite = pointerTransform.FindChild("RightSprite").GetComponent<UISprite>();
			containerTransform = pointerTransform.FindChild("Container");
			containerSprite = containerTransform.GetComponent<UISprite>();
			messageContainerLabel = containerTransform.GetComponentInChildren<UILabel>();
			
			// Stays inactive until Show activates it.
			root.gameObject.SetActive(false);
		}

		private object data;
		public virtual object GetData()
		{
			return data;
		}

		public virtual void SetData(object data)
		{
			this.data = data;
		}

		/// <summary>
		/// MonoBehavior Start()
		/// </summary>
		public void Start()
		{
		}

		public Vector3 GetPosition()
		{
			return pointerTransform.localPosition;
		}

		public void SetPosition(Vector3 position)
		{
			pointerTransform.localPosition = position;
		}

		/// <summary>
		/// MonoBehavior Update()
		/// </summary>
		public void Update()
		{
		}


		//----------------------------------------------
		// Setters
		//----------------------------------------------

		public void SetMessage(string message)
		{
			messageContainerLabel.text = message;
		}

		public void Show(Transform transform)
		{
			Show (transform, Vector3.zero);
		}

		public void Show(Transform transform, Vector3 offset)
		{
			Show (transform, offset, NGUIUtility.GetInstance().GetCamera());
		}

		public void Show(Transform transform, Vector3 offset, Camera camera, bool isFlipHorizontally = false)
		{
			// Converts the target's world position into NGUI coordinates through the given camera,
			// then adds the offset. The final overload places the bubble using only the resulting
			// position.
			Vector3 position = NGUIUtility.GetInstance().GetWorldToNGUIPoint(transform.position, camera);
			position.x += offset.x;
			position.y += offset.y;
			position.z += offset.z;
			
			Show (position, offset, isFlipHorizontally);
		}

		public void Show(Vector3 position, Vector3 offset, bool isFlipHorizontally)
		{
			root.gameObject.SetActive(true);
			pointerRightSprite.gameObject.SetActive(isFlipHorizontally);
			pointerSprite.gameObject.SetActive(!isFlipHorizontally);
			// A flipped bubble uses the right-hand pointer sprite and re-anchors the container and
			// label to the pointer. It then moves left by twice the pointer width, so a width of
			// 30 lowers x by 60.
			if (isFlipHorizontally)
			{
				containerSprite.leftAnchor.target = messageContainerLabel.transform;
				containerSprite.rightAnchor.target = pointerTransform;
				containerSprite.leftAnchor.absolute = -190;
				containerSprite.rightAnchor.absolute = 122;
				
				messageContainerLabel.leftAnchor.target = null;
				messageContainerLabel.rightAnchor.target = pointerTransform;
				messageContainerLabel.rightAnchor.absolute = 101;
				
				position.x -= pointerRightSprite.width * 2;
			}
			pointerTransform.localPosition = position;
			
			// Raises the bubble's widgets above the others before playing the open sound.
			NGUITools.BringForward(root.gameObject);
			SoundFxManager.Instance.PlaySound(SoundIds.OPEN_PANEL_DEFAULT);
		}
		
		public void Hide()
		{
			Dispose();
		}
		
		public int GetWidth()
		{
			return containerSprite.width;
		}

		/// <summary>
		/// The background callback runs before Hide destroys the bubble, so the handler still gets
		/// a live instance.
		/// </summary>
		public void OnTouchBackground(Transform transform)
		{
			if (OnBackground != null)
			{
				OnBackground(this);
			}
			Hide();
		}

		/// <summary>
		/// The registry entry is removed here as well as in OnDestroy; removing an item a List no
		/// longer holds does nothing.
		/// </summary>
		public void Dispose()
		{
			contextualTexts.Remove(this);
			Destroy (gameObject);
		}

		public void OnDestroy()
		{
			contextualTexts.Remove(this);
			OnBackground = null;
		}
	}
}
