/*
 * Boss card view: Awake caches the sprite on the Sprite child and the frame sprite on its
 * IconContainer child; UIArmy sets the portrait by sprite name, and GetBoard exposes the frame for
 * tinting.
 */
using UnityEngine;

using SOLDERA.UI;
using SOLDERA.Utility;

public class UIBossUnit : MonoBehaviour
{
    private Transform root = null;
    
    private UISprite portraitSprite = null;
    private UISprite iconFrameSprite = null;
    
    #region . intializer .
    public void Awake() {
        root = this.gameObject.transform;
        Transform spriteTr = root.FindChild("Sprite");
        
        portraitSprite = spriteTr.GetComponent<UISprite>();
        iconFrameSprite = spriteTr.FindChild("IconContainer").GetComponent<UISprite>();
    }

    public void SetProtrait(string spriteName){
        portraitSprite.spriteName = spriteName;
    }
    
    public UISprite GetBoard() {
        return iconFrameSprite;
    }

    // destroy..
    public void OnDestroy() {

    }
    #endregion
}
