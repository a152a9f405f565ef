/*
 * Builds contextual buttons from the ContextualButtonTwoLabel prefab, which adds a SecondLabel
 * text beside the main label. Only ACCELERATE is styled: a green background, the sc icon, and a
 * second label of "50" at local (-9, 38). It overrides the second-label members that BaseButton
 * leaves empty.
 */
using UnityEngine;

public class ButtonTwoLabel : BaseButton {
	
	//***************************************************************************************//
	// Methods
	//***************************************************************************************//
	public override void Init(ContextualMenu.eButtonType type) {
		base.Init(type);
		// Looked up after base.Init, because the transform only exists once LoadPrefab has run
		// inside base.Init.
		secondLabelButton			= transformButton.Find("SecondLabel").GetComponent<UILabel>();
		
		switch(type) {
			case ContextualMenu.eButtonType.ACCELERATE:
				BackgroundButton		= "button_green";
				LabelButton				= "ACCELERATE";

				SetSecondLabelButton("50", -9, 38);
			
				SetPictoButton("icon_sc", 52, 52, 0, 13, firstPicto);
			break;
			default:
			break;
		}
		
	}
	
	protected override ContextualMenuButton LoadPrefab() {
		GameObject button				= GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/UI/ContextualMenu/ContextualButtonTwoLabel")) as GameObject;
		ContextualMenuButton btn		= button.GetComponent<ContextualMenuButton>();
		
		transformButton					= button.transform ;
		
		return btn;
	}
	
	/// <summary>
	/// Moves the label only in x and y, keeping its z.
	/// </summary>
	public override void SetSecondLabelButton(string text, int x, int y) {
		secondLabelButton.text			= text;
        Transform t = secondLabelButton.gameObject.transform;
        t.localPosition = new Vector3(x, y, t.localPosition.z);
	}
	
	public override string SecondLabelButton {
		get {
			return secondLabelButton.text;
		}
		set {
			secondLabelButton.text		= value;
		}
	}
}
