/*
 * Answers the tutorial panel's queries for the troops scene. For each tutorial id and step type,
 * the hint, focus, highlight, arrow and condition queries return a value for the pairs handled
 * here and null for every other pair. The main linear tutorial's troop planting and reinforcement
 * steps point first at the tutorial helper, then at the send or confirm button, and are met once
 * slot 0 is full. Each of the four troop unlock tutorials gets a right-aligned, full-width hint
 * and a highlight on the unlocked troop's character. Step changes and tutorial completion lock or
 * unlock the panel buttons, using GetTroopsCount to lock them while no soldier is placed.
 */
using UnityEngine;

using SOLDERA.Utility;
using SOLDERA.Sound;
using SOLDERA.Tutorial;
using SOLDERA.UI;
using SOLDERA.Map.Utils;
using SOLDERA.Primitive;
using Com.NordeVo.Calls.Dto;
using Troops;
using TutorialId = SOLDERA.Tutorial.TutorialId;
using TroopType = Troops.TroopType;

/// <summary>
/// Troops UI class.
/// </summary>
public partial class TroopsUI
{
    /// <summary>
    /// Raises the tutorial button event.
    /// </summary>
    public void OnTouchTutorialButton()
    {
        // Check tutorial.
        if (!TutorialPanel.IsTutorial(TutorialId.TUT_LINEAR_MAIN))
        {
            return;
        }

        // Plays the sound.
        SoundFxManager.Instance.PlaySound(SoundIds.TAP_BUTTON_DEFAULT);

        // Gets the selected item.
        Transform selectedItem = scrollViewMenu.GetSelectedItem();
        // Acts on whichever troop widget is currently selected in the menu; the selected item must
        // contain a TroopUI.
        TroopUI troopUI = selectedItem.GetComponentInChildren<TroopUI>();

        // Fills with max troops.
        troopUI.OnTouchRecruit(null);
    }
    
    /// <summary>
    /// Gets the count of troops.
    /// </summary>
    /// <returns>The troops count.</returns>
    public int GetTroopsCount()
    {
        // Sums the soldiers over one slot per slot widget index, skipping missing slots and empty
        // units. It returns 0 without a configurator or slots panel. In sector mode the single
        // slot is read at every index.
        if (troopConfigurationManager == null && sectorTroopConfigurationManager == null)
        {
            return 0;
        }
        if (slotsPanel == null)
        {
            return 0;
        }
        
        int result = 0;
        for (int i = 0; i < slotsPanel.childCount; i++)
        {
            ITroopConfigSlot slot = null;
            if (troopConfigurationManager != null)
            {
                slot = troopConfigurationManager.GetSlotWithIndex(i);
            }
            else
            {
                slot = sectorTroopConfigurationManager.Slot;
            }
            if (slot == null)
            {
                continue;
            }
            
            if (slot.Unit == null)
            {
                continue;
            }
            
            result += slot.Unit.SoldiersCount;
        }
        
        return result;
    }
    
    /// <summary>
    /// Gets the hints visibility.
    /// </summary>
    public bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step)
    {
			// Hints are shown for the four main tutorial troop steps and for step
			// TUTO_STEP_EVT_TROOP_UNLOCK_2_1 of each unlock tutorial.
			if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_1_1)
			{
					return true;
			}
			else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_2_1)
			{
					return true;
			}
			else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_1)
			{
					return true;
			}
			else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_2)
			{
					return true;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return true;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return true;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return true;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return true;
			}
			return null;
    }
    
    /// <summary>
    /// Gets the hints anchor point.
    /// </summary>
    public Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step)
    {
			if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					// For all four unlock tutorials the x component is float.MaxValue and the y
					// component evaluates to -64 - 6 = -70.
					return new Vector3(float.MaxValue, -64 - 6);
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return new Vector3(float.MaxValue, -64 - 6);
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return new Vector3(float.MaxValue, -64 - 6);
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return new Vector3(float.MaxValue, -64 - 6);
			}
			return null;
    }
    
    /// <summary>
    /// Gets a value indicating whether the button is visible or not.
    /// </summary>
    public bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step)
    {
			// The hint button is shown only for the unlock tutorials' step, the same pairs that
			// GetHintsButtonDelay gives 0.3 seconds.
			if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return true;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return true;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return true;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return true;
			}
        return null;
    }
    
    /// <summary>
    /// Gets the button delay before appeal.
    /// </summary>
    public float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step)
    {
			if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return 0.3f;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return 0.3f;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return 0.3f;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return 0.3f;
			}
        return null;
    }
    
    /// <summary>
    /// Gets the width for text.
    /// </summary>
    public int? GetHintsMaxWidth(TutorialId id, ITutorialLinearStep step)
    {
 			if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					// The hint text may span the full screen width, truncated to an int.
					return (int)NGUIUtility.GetInstance().GetScreenSize().width;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return (int)NGUIUtility.GetInstance().GetScreenSize().width;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return (int)NGUIUtility.GetInstance().GetScreenSize().width;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return (int)NGUIUtility.GetInstance().GetScreenSize().width;
			}
        return null;
    }
    
    /// <summary>
    /// Gets the hints alignment.
    /// </summary>
    public UIContextualHints.Alignment? GetHintsAlignment(TutorialId id, ITutorialLinearStep step)
    {
			if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					// The unlock tutorial hints are aligned to the right.
					return UIContextualHints.Alignment.Right;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return UIContextualHints.Alignment.Right;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return UIContextualHints.Alignment.Right;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return UIContextualHints.Alignment.Right;
			}
        return null;
    }

    /// <summary>
    /// Gets the focus transform which conditions the scenario
    /// </summary>
    public Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step)
    {
        // The first planting and reinforcement steps focus the tutorial helper found under the
        // root; the second steps focus the attack send button or the reinforcement confirm button.
        if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_1_1)
        {
            return NGUIUtility.GetInstance().Find(root, "Tutorial");
        }
        else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_2_1)
        {
            return attackPanel.GetSendButton();
        }
        else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_1)
        {
            return NGUIUtility.GetInstance().Find(root, "Tutorial");
        }
        else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_2)
        {
            return reinforcePanel.GetConfirmButton();
        }
        return null;
    }
    
    /// <summary>
    /// No tile coordinate, position, size or focus delay is supplied for any step.
    /// </summary>
    public ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step)
    {
        return null;
    }
    
    public Vector3? GetFocusPosition(TutorialId id, ITutorialLinearStep step)
    {
        return null;
    }
    
    public Size? GetFocusSize(TutorialId id, ITutorialLinearStep step)
    {
        return null;
    }
    
    public float? GetFocusDelay(TutorialId id, ITutorialLinearStep step)
    {
        return null;
    }
    
    /// <summary>
    /// Gets the highlight.
    /// </summary>
    /// <returns>The highlight.</returns>
    public Transform GetHighlightTransform(TutorialId id, ITutorialLinearStep step)
    {
        // For an unlock tutorial step, the highlight is the Character child of the first unlocked
        // troop widget whose type matches the tutorial. It is null when no such widget exists or
        // the matching troop is still locked.
        if ((id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1) ||
            (id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1) ||
            (id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1) ||
            (id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1))
        {
            TroopUI[] troopUIs = scrollView.transform.GetComponentsInChildren<TroopUI>();
            if (troopUIs != null)
            {
                for (int i = 0; i < troopUIs.Length; i++)
                {
                    TroopUI troopUI = troopUIs[i];
                    if (troopUI.IsLocked())
                    {
                        continue;
                    }
                    
                    if ((id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && troopUI.GetTroop().TroopType == TroopType.HUNTER) ||
                        (id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && troopUI.GetTroop().TroopType == TroopType.LUMBERJACK) ||
                        (id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && troopUI.GetTroop().TroopType == TroopType.BLACKSMITH) ||
                        (id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && troopUI.GetTroop().TroopType == TroopType.ENGINEER))
                    {
                        return NGUIUtility.GetInstance().Find(troopUI.transform, "Character");
                    }
                }
            }
        }
        return null;
    }
    
    /// <summary>
    /// Gets the arrow rotation, between 180 degrees for left, 225 degrees for bottom/left (by default), 
    /// and 270 degrees for bottom.
    /// </summary>
    public float? GetArrowRotation(TutorialId id, ITutorialLinearStep step)
    {
        // The angles pair with GetFocusTransform: 180 for the two steps focusing the tutorial
        // helper, 225 for the two steps focusing the send or confirm button.
        if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_1_1)
        {
            return 180;
        }
        else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_2_1)
        {
            return 225;
        }
        else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_1)
        {
            return 180;
        }
        else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_2)
        {
            return 225;
        }
        return null;
    }
    
    public string GetArrowText(TutorialId id, ITutorialLinearStep step)
    {
        if (id == TutorialId.TUT_LINEAR_MAIN)
        {
            if (step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_1_1 ||
                step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_1)
            {
                // Requires a territory configurator with a unit in slot 0; for example, 3 soldiers
                // against a maximum of 10 give the text 3/10.
                int maxTroopCount = troopConfigurationManager.TroopsMaxCount;
                return troopConfigurationManager.GetSlotWithIndex(0).Unit.SoldiersCount + "/" + maxTroopCount;
            }
        }
        return null;
    }
    
    /// <summary>
    /// Gets the visibility of progression.
    /// </summary>
    public bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step)
    {
			// The progression display is hidden for every step that this scene gives hints for.
			if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_1_1)
			{
					return false;
			}
			else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_2_1)
			{
					return false;
			}
			else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_1)
			{
					return false;
			}
			else if (id == TutorialId.TUT_LINEAR_MAIN && step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_2)
			{
					return false;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return false;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return false;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return false;
			}
			else if (id == TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER && step.Type == TutorialsLinearStepType.TUTO_STEP_EVT_TROOP_UNLOCK_2_1)
			{
					return false;
			}
			return null;
    }

    public bool? GetMeetConditions(TutorialId id, ITutorialLinearStep step)
    {
        if (id == TutorialId.TUT_LINEAR_MAIN)
        {
            if (step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_1_1 ||
                step.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_1)
            {
                // The step's condition is met only when slot 0 holds exactly the maximum: 10 of 10
                // gives true, and 9 of 10 gives false.
                int maxTroopCount = troopConfigurationManager.TroopsMaxCount;
                int troopCount = troopConfigurationManager.GetSlotWithIndex(0).Unit.SoldiersCount;
                return troopCount == maxTroopCount;
            }
        }
        return null;
    }

    /// <summary>
    /// Gets if action button should call action or be only visible.
    /// </summary>
    public bool? GetActionCallback(TutorialId id, ITutorialLinearStep step)
    {
        return null;
    }

    /// <summary>
    /// Raises the load tutorial event.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void OnLoadTutorial(TutorialId id, ITutorialLinearStep step)
    {
        // Loading a tutorial applies the same button state as entering its step, with no previous
        // step.
        OnChangeTutorialStep(id, step, null);
    }

    /// <summary>
    /// Raises the change tutorial step event.
    /// </summary>
    /// <param name="id">Identifier.</param>
    /// <param name="currentStep">Current step.</param>
    public void OnChangeTutorialStep(TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep)
    {
        // Main tutorial steps hide the cancel button and both scroll arrows. The send or confirm
        // button is locked on the first planting or reinforcement step and unlocked on the second.
        // Main tutorial steps not listed here leave the buttons unchanged.
        if (id == TutorialId.TUT_LINEAR_MAIN)
        {
            if (currentStep.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_1_1)
            {
                // Hides.
                attackPanel.GetCancelButton().gameObject.SetActive(false);
                attackPanel.GetSendButtonColorState().SetState(UIColorState.State.Lock);
                nextItemButtonTransform.gameObject.SetActive(false);
                previousItemButtonTransform.gameObject.SetActive(false);
            }
            else if (currentStep.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_PLANTING_2_1)
            {
                // Hides.
                attackPanel.GetCancelButton().gameObject.SetActive(false);
                attackPanel.GetSendButtonColorState().SetState(UIColorState.State.Unlock);
                nextItemButtonTransform.gameObject.SetActive(false);
                previousItemButtonTransform.gameObject.SetActive(false);
            }
            else if (currentStep.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_1)
            {
                // Hides.
                reinforcePanel.GetCancelButton().gameObject.SetActive(false);
                reinforcePanel.GetConfirmButtonColorState().SetState(UIColorState.State.Lock);
                nextItemButtonTransform.gameObject.SetActive(false);
                previousItemButtonTransform.gameObject.SetActive(false);
            }
            else if (currentStep.Type == TutorialsLinearStepType.TUTO_STEP_TROOP_REINFORCEMENT_2_2)
            {
                // Hides.
                reinforcePanel.GetCancelButton().gameObject.SetActive(false);
                reinforcePanel.GetConfirmButtonColorState().SetState(UIColorState.State.Unlock);
                nextItemButtonTransform.gameObject.SetActive(false);
                previousItemButtonTransform.gameObject.SetActive(false);
            }
        }
        else 
        {
            // Shows.
            attackPanel.GetCancelButton().gameObject.SetActive(true);
            // Steps of any other tutorial restore the cancel buttons and scroll arrows and bring
            // them forward. Send and confirm stay locked while no soldier is placed.
            NGUITools.BringForward(attackPanel.GetCancelButton().gameObject);
            attackPanel.GetSendButtonColorState().SetState(GetTroopsCount() == 0 ? UIColorState.State.Lock : UIColorState.State.Unlock);

            // Shows.
            reinforcePanel.GetCancelButton().gameObject.SetActive(true);
            NGUITools.BringForward(reinforcePanel.GetCancelButton().gameObject);
            reinforcePanel.GetConfirmButtonColorState().SetState(GetTroopsCount() == 0 ? UIColorState.State.Lock : UIColorState.State.Unlock);

            nextItemButtonTransform.gameObject.SetActive(true);
            NGUITools.BringForward(nextItemButtonTransform.gameObject);
            previousItemButtonTransform.gameObject.SetActive(true);
            NGUITools.BringForward(previousItemButtonTransform.gameObject);
        }
    }
    
    /// <summary>
    /// Raises the complete tutorial event.
    /// </summary>
    /// <param name="id">Identifier.</param>
    public void OnCompleteTutorial(TutorialId id)
    {
        // Shows.
        attackPanel.GetCancelButton().gameObject.SetActive(true);
        NGUITools.BringForward(attackPanel.GetCancelButton().gameObject);
        // Same restoration as a step of another tutorial: send and confirm are locked while
        // GetTroopsCount returns 0 and unlocked otherwise.
        attackPanel.GetSendButtonColorState().SetState(GetTroopsCount() == 0 ? UIColorState.State.Lock : UIColorState.State.Unlock);
        
        // Shows.
        reinforcePanel.GetCancelButton().gameObject.SetActive(true);
        NGUITools.BringForward(reinforcePanel.GetCancelButton().gameObject);
        reinforcePanel.GetConfirmButtonColorState().SetState(GetTroopsCount() == 0 ? UIColorState.State.Lock : UIColorState.State.Unlock);
        
        nextItemButtonTransform.gameObject.SetActive(true);
        NGUITools.BringForward(nextItemButtonTransform.gameObject);
        previousItemButtonTransform.gameObject.SetActive(true);
        NGUITools.BringForward(previousItemButtonTransform.gameObject);
    }
}
