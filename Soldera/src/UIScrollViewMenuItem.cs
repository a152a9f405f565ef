/*
 * Animates one item of a horizontal scroll menu by its distance from the panel's clip offset.
 * OnGUI scales the container down as the item moves away, pushes it sideways quadratically, slides
 * the character, and selects the item when it sits within one unit. When the item rests within 50
 * units with little momentum it raises a popup flag, and Update then fires OnShowPopup or
 * OnHidePopup once per change. Start must run before OnGUI, since it caches the parent components
 * those steps use.
 */
using UnityEngine;

public class UIScrollViewMenuItem : MonoBehaviour {
	
	public Transform	container	= null;
	public Transform	character	= null;
	
	// scale
	public float		minimumSize	= 0.7f;
	public float		maximumSize	= 1.0f;
	
	public float		offset		= 25.0f;

	// Private variables
	/**
	 * @brief caching variable
	 */
	private UIScrollView		scrollView	= null;
	
	/**
	 * @brief The root of this widget.
	 */
	private Transform			root		= null;
	
	/**
	 * @brief Masks the children of this widget.
	 */
	private UIPanel				scrollViewPanel	= null;
		
	/**
	 * @brief caching variable
	 */
	private UIAlignContent		alignContent	= null;
	
	/**
	 * @brief caching variable
	 */
	private UIScrollViewMenu	scrollViewMenu	= null;
	
	/**
	 * @brief the scale down distant
	 */
	private float scaleDownPerUnit = 0.0f;
	
	private bool isShowPopup = false;
	private bool isInvokeCallbacks = false;

	// Public callbacks
	public delegate void PopupCallback();
	public PopupCallback OnShowPopup;
	public PopupCallback OnHidePopup;

	private float CHARACTER_DISPLACEMENT = 150.0f;
	
	public void Awake() {	
		
	}

	public void Start() {
		root = gameObject.transform;
		scrollView 		= root.GetComponentInParent<UIScrollView>();
		alignContent 	= root.GetComponentInParent<UIAlignContent>();
		scrollViewMenu 	= root.GetComponentInParent<UIScrollViewMenu>();
		scrollViewPanel = root.GetComponentInParent<UIPanel>();
		
		// Sizes are clamped so that 0 <= minimumSize <= maximumSize.
		if (maximumSize < 0.0f) {
			maximumSize = 0.0f;
		}
		
		if (minimumSize < 0.0f) {
			minimumSize = 0.0f;
		} else if (minimumSize > maximumSize) {
			minimumSize = maximumSize;
		}
		
		// Scale falls from maximum to minimum over half the panel width: max 1, min 0.7 and width
		// 600 give 0.3 / 300 = 0.001 per unit.
		scaleDownPerUnit = (maximumSize - minimumSize) / (scrollViewPanel.width / 2.0f);
	}

	public float GetScrollPosition() {
		return scrollViewPanel.clipOffset.x;
	}
	
	float GetScrollDistance() {
		return root.localPosition.x - GetScrollPosition();
	}
		
	public float GetScrollScale() {
		// At that rate a distance of 300 yields 0.7, and the scale keeps shrinking past the
		// minimum until it clamps at 0.
		float p = maximumSize - (scaleDownPerUnit * System.Math.Abs(GetScrollDistance()));
		
		if (p < 0.0f) {
			return 0.0f;
		}
		
		return p;
	}

	public void Update () {
        // Callbacks are deferred from OnGUI to here and fire once per flag change.
        if (isInvokeCallbacks)
        {
            if (isShowPopup && OnShowPopup != null)
            {
                OnShowPopup();
            } 
            else if (!isShowPopup && OnHidePopup != null)
            {
                OnHidePopup();
            }

            isInvokeCallbacks = false;
        }
	}

    public bool IsCenter() 
    {
        return isShowPopup;
    }

	public void OnGUI() {
		
		
		SOLDERA.Primitive.Size widgetSize = SOLDERA.Utility.NGUIUtility.GetInstance().GetWidgetSize(root);
		
		
		/**
		 * @brief Scale
		 */
		float s = GetScrollScale();
		Vector3 vtmp = Vector3.zero;
		vtmp.x = s;
		vtmp.y = s;
		container.localScale = vtmp;
		
		/**
		 * @brief Position
		 */
	
		if (System.Math.Abs(GetScrollDistance()) <= 1.0f) {
			vtmp = container.localPosition;
			vtmp.x = 0;
			container.localPosition = vtmp;
			
			scrollViewMenu.Select(root);
			
		} else {
			// Distance is measured in widget widths and clamped to ±3. The container moves
			// opposite to its sign by offset times p squared, so 2 widths with offset 25 gives x =
			// -100.
			float p = (GetScrollDistance() / widgetSize.width);

			if (p > 3.0f) {
				p = 3.0f;
			} else if (p < -3.0f) {
				p = -3.0f;
			}
			
			float e 		= -p / System.Math.Abs(p);
			float exp 		= Mathf.Pow(Mathf.Abs(p), 2);

			vtmp 			= container.localPosition;
			vtmp.x 			= e * offset * exp;
			container.localPosition = vtmp;
		}
		
		
		/**
		 * @brief Character
		 */
		vtmp = character.localPosition;
		// At distance 0 the character sits at -150. It slides linearly toward 0 as the distance
		// reaches widget width plus the align offset, and is clamped there.
		float cd = CHARACTER_DISPLACEMENT - (Mathf.Abs(GetScrollDistance()) * (CHARACTER_DISPLACEMENT / (widgetSize.width + alignContent.offset)));
		vtmp.x = -cd;

		if (vtmp.x > 0.0f) {
			vtmp.x = 0.0f;
		} else if (vtmp.x < -CHARACTER_DISPLACEMENT) {
			vtmp.x = -CHARACTER_DISPLACEMENT;
		}
		
		character.localPosition = vtmp;	

        if (Mathf.Abs(GetScrollDistance()) <= 50.0f) 
        {
            if (Mathf.Abs(scrollView.currentMomentum.x) <= 0.25f)
            {
                if (!isShowPopup)
                {
                    isShowPopup = true;
                    isInvokeCallbacks = true;
                }
            
			    return;
            }
		}

        if (isShowPopup)
        {
            isShowPopup = false;
            isInvokeCallbacks = true;
        }
		
		return;
	}
	
	public void OnTouch(Transform transform) {

		scrollViewMenu.Select(root);
	}
	
	public void OnDestroy() {

	}
}
