/*
 * Card view for one army unit: Awake caches the Portrait, Count, Level and Board child components
 * by name, and UIArmy reads them through the getters to set portrait, soldier count, level rating
 * and board tint.
 */
using UnityEngine;

using SOLDERA.UI;
using SOLDERA.Utility;

public class UIArmyUnit : MonoBehaviour
{
    // root..
    private Transform root = null;

    private UISprite portraitSprite = null;
    private UILabel countLabel = null;
    private UIRatingBar levelRatingBar = null;
    private UISprite boardSprite = null;

    #region . intializer .
    public void Awake() {
        root = this.gameObject.transform;

        // All four children must exist or Awake throws.
        portraitSprite = root.FindChild("Portrait").GetComponent<UISprite>();
        countLabel = root.FindChild("Count").GetComponent<UILabel>();
        levelRatingBar = root.FindChild("Level").GetComponent<UIRatingBar>();
        boardSprite = root.FindChild("Board").GetComponent<UISprite>();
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

    public void Update() {
    }

    // destroy..
    public void OnDestroy() {

    }
    #endregion
}
