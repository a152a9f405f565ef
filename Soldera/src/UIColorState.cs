/*
 * Greys out or restores the colour of every sprite and button on this object and its children,
 * inactive ones included, according to a Lock or Unlock state. SetState records the new value and
 * raises a flag. Update applies the colours when the flag is set or when state differs from
 * lastState, which also catches direct edits of the public field. Lock uses the grayscale colour
 * from ColorUtility and Unlock uses white.
 */
using UnityEngine;

public class UIColorState : MonoBehaviour
{
    public enum State
	{
        Lock,
        Unlock
    }
	
	private Transform root;

    public State state = State.Unlock;
    private State lastState = State.Unlock;
	
	private bool isShouldUpdate;
	
	#region MonoBehaviour
	
	public void Awake()
	{
		root = gameObject.transform;
	}
	
	#endregion
	
	public void Start()
	{
	}
	
	public State GetState()
	{
		return state;
	}
	
	public void SetState(State state)	
	{
        lastState = this.state;
		this.state = state;

		isShouldUpdate = true;
	}

    #region Main Function

	private void OnApplyState()
	{
		Color color = Color.white;
		
		if (GetState() == State.Lock) 
		{
			color = ColorUtility.GetInstance().Grayscale();
		}
		
		UISprite[] sprites = root.GetComponents<UISprite>();
		foreach (UISprite sprite in sprites) 
		{
			sprite.color = color;
		}
		
		UISprite[] cSprites = root.GetComponentsInChildren<UISprite>(true);
		foreach (UISprite sprite in cSprites) 
		{
			sprite.color = color;
		}
		
		UIButton[] buttons = root.GetComponents<UIButton>();
		foreach (UIButton button in buttons) 
		{
			// All four button states get the same colour, so a locked button shows no hover or
			// press tint.
			button.defaultColor = color;
			button.hover = color;
			button.pressed = color;
			button.disabledColor = color;
		}
		
		UIButton[] cButtons = root.GetComponentsInChildren<UIButton>(true);
		foreach (UIButton button in cButtons) 
		{
			button.defaultColor = color;
			button.hover = color;
			button.pressed = color;
			button.disabledColor = color;
		}
		
		// Syncing lastState here stops Update from reapplying the colours every frame.
		lastState = state;
	}

    #endregion

    #region State Update

    public void Update()
    {
		if (state != lastState || isShouldUpdate)
		{
            OnApplyState();
			
			isShouldUpdate = false;
		}
    }

    #endregion

    #region Disposable

    public void OnDestroy()
    {
    }

    #endregion
}
