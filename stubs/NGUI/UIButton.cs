// Stand-in for the NGUI kit: UIButton. Clicks reach the game only through onClick, run by
// EventDelegate.Execute(button.onClick).
using System.Collections.Generic;

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;

	private string mNormalSprite;
	private bool mSpriteInit;
	private bool mIsEnabled = true;

	/// <summary>
	/// The sprite for the normal state; it starts as the sprite's own name.
	/// </summary>
	public string normalSprite
	{
		get { InitSprite(); return mNormalSprite; }
		set { InitSprite(); mNormalSprite = value; ApplySprite(); }
	}

	/// <summary>
	/// A disabled button shows its disabled state.
	/// </summary>
	public bool isEnabled
	{
		get { return enabled && mIsEnabled; }
		set
		{
			mIsEnabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public void SetState(State state, bool immediate)
	{
		mState = state;
		ApplyColor();
		ApplySprite();
	}

	private void InitSprite()
	{
		if (mSpriteInit) return;
		mSpriteInit = true;
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null) mNormalSprite = sprite.spriteName;
	}

	private void ApplySprite()
	{
		InitSprite();
		UISprite sprite = GetComponent<UISprite>();
		if (sprite == null) return;
		string name = mState == State.Pressed ? pressedSprite : mState == State.Disabled ? disabledSprite : null;
		sprite.spriteName = string.IsNullOrEmpty(name) ? mNormalSprite : name;
	}
}
