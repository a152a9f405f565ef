/*
 * Card view for one army slot: Awake finds the Portrait, Count, Level, Board, Lock and Message
 * children by name and caches their components, and the getters hand them out so UIArmySlots can
 * show troop, empty or locked states. The getters return null until Awake has run.
 */
using UnityEngine;

using SOLDERA.UI;
using SOLDERA.Utility;

public class UIArmySlot : MonoBehaviour
{

    // root..
    private Transform root = null;

    private UISprite portraitSprite = null;
    private UILabel countLabel = null;
    private UIRatingBar levelRatingBar = null;
    private UISprite boardSprite = null;
	private UISprite lockSprite = null;
	private UILabel messageLabel = null;

    #region . intializer .
    public void Awake() {
        root = this.gameObject.transform;

        // Each named child must exist; FindChild returns null for a missing one and Awake then
        // throws.
        portraitSprite = root.FindChild("Portrait").GetComponent<UISprite>();
        countLabel = root.FindChild("Count").GetComponent<UILabel>();
        levelRatingBar = root.FindChild("Level").GetComponent<UIRatingBar>();
        boardSprite = root.FindChild("Board").GetComponent<UISprite>();
        lockSprite = root.FindChild("Lock").GetComponent<UISprite>();
		messageLabel = root.FindChild("Message").GetComponent<UILabel>();
    }

    public void Start() {

    }

    public UISprite GetPortrait() {
        return portraitSprite;
    }

    public UILabel GetCount() {
        return countLabel;
    }

    public UIRatingBar GetLevel() {
        return levelRatingBar;
    }

    public UISprite GetBoard() {
        return boardSprite;
    }

    public UISprite GetLock() {
        return lockSprite;
    }

	public UILabel GetMessage() {
		return messageLabel;
	}

    public void Update() {
    }

    // destroy..
    public void OnDestroy() {
    }
    #endregion
}
