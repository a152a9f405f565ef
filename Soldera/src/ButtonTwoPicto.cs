/*
 * Builds contextual buttons from the ContextualButtonTwoPicto prefab, which holds a SecondPicto
 * icon next to the first. RECRUIT and RECRUIT_SECTOR share the same troop and plus icons, but only
 * RECRUIT_SECTOR adds its own click handler, which loads the troops scene. MOVE pairs a building
 * icon with a right arrow.
 */
using UnityEngine;
using SOLDERA.Map.UI;

public class ButtonTwoPicto : BaseButton {
	
	//***************************************************************************************//
	// Methods
	//***************************************************************************************//
	public override void Init(ContextualMenu.eButtonType type) {
		base.Init(type);
		// Requires a SecondPicto child in the prefab. It is found after base.Init, because
		// base.Init creates the transform.
		secondPicto					= transformButton.Find("SecondPicto").GetComponent<UISprite>();
		
		switch(type) {
			case ContextualMenu.eButtonType.RECRUIT:
				BackgroundButton		= "button_green";
				LabelButton				= "RECRUIT";

				SetPictoButton("icon_troop", 52, 52, 2, 12, firstPicto);
				// The 24x24 plus icon sits at (-17, 24), up and to the left of the 52x52 troop
				// icon at (2, 12).
				SetPictoButton("icon_plus", 24, 24, -17, 24, secondPicto);
			break;
			
			case ContextualMenu.eButtonType.RECRUIT_SECTOR:
				BackgroundButton		= "button_green";
				LabelButton				= "RECRUIT";

				SetPictoButton("icon_troop", 52, 52, 2, 12, firstPicto);
				SetPictoButton("icon_plus", 24, 24, -17, 24, secondPicto);
				
				// Added before the factory's OnClick, so the scene load starts before the click
				// event is relayed.
				UIbutton.onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickRecruitSector)));
			break;
			
			case ContextualMenu.eButtonType.MOVE:
				BackgroundButton		= "button_green";
				LabelButton				= "MOVE";

				SetPictoButton("icon_building", 52, 52, -8, 12, firstPicto);
				SetPictoButton("arrow_right", 34, 34, 22, 12, secondPicto);
			break;
			default:
			break;
		}
		
	}
	
	protected override ContextualMenuButton LoadPrefab() {
		GameObject button				= GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/ContextualMenu/ContextualButtonTwoPicto")) as GameObject;
		ContextualMenuButton btn		= button.GetComponent<ContextualMenuButton>();
		
		transformButton					= button.transform ;
		
		return btn;
	}
	
	
	// Private
	private void	OnClickRecruitSector() {
		SceneManager.GetInstance().LoadScene(SceneType.SceneTypeTroops, false);
	}
	
}
