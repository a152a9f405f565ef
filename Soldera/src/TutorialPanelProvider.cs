/*
 * Per-step data source for the tutorial panel: every query takes a TutorialId and the current
 * ITutorialLinearStep, and the three On methods report load, step change and completion. Two
 * delegate types hand a UIWidget to a tutorial script or to the highlighter.
 */
using UnityEngine;
using SOLDERA.Tutorial;

/// <summary>
/// Intercepts a widget for a tutorial script.
/// </summary>
public delegate void TutorialScriptInterceptorFunction(UIWidget widget);

/// <summary>
/// Intercepts a widget for the highlighter.
/// </summary>
public delegate void UI_HighlighterInterceptorFunction(UIWidget widget);

/// <summary>
/// Provides the tutorial panel with hints, focus, highlight and arrow values for each tutorial step.
/// </summary>
public interface TutorialPanelProvider
{
	/// <summary>
	/// Nullable returns let an implementer supply nothing for a step instead of a value such as
	/// false or 0.
	/// </summary>
	bool? GetHintsVisibility(TutorialId id, ITutorialLinearStep step);
	Vector3? GetHintsPoisition(TutorialId id, ITutorialLinearStep step);
	bool? GetHintsButtonVisibility(TutorialId id, ITutorialLinearStep step);
	float? GetHintsButtonDelay(TutorialId id, ITutorialLinearStep step);
	int? GetHintsMaxWidth(TutorialId id, ITutorialLinearStep step);
	UIContextualHints.Alignment? GetHintsAlignment(TutorialId id, ITutorialLinearStep step);

	/// <summary>
	/// Focus can be given as a transform, a tile coordinate or a position, with an optional size
	/// and delay.
	/// </summary>
	Transform GetFocusTransform(TutorialId id, ITutorialLinearStep step);
	SOLDERA.Map.Utils.ITileCoordQr GetFocusTileCoordinate(TutorialId id, ITutorialLinearStep step);
	Vector3? GetFocusPosition(TutorialId id, ITutorialLinearStep step);
	SOLDERA.Primitive.Size? GetFocusSize(TutorialId id, ITutorialLinearStep step);
	float? GetFocusDelay(TutorialId id, ITutorialLinearStep step);

	Transform GetHighlightTransform(TutorialId id, ITutorialLinearStep step);

	float? GetArrowRotation(TutorialId id, ITutorialLinearStep step);
	string GetArrowText(TutorialId id, ITutorialLinearStep step);

	bool? GetProgressionVisibility(TutorialId id, ITutorialLinearStep step);
	bool? GetMeetConditions(TutorialId id, ITutorialLinearStep step);
	bool? GetActionCallback(TutorialId id, ITutorialLinearStep step);

	void OnLoadTutorial(TutorialId id, ITutorialLinearStep step);
	/// <summary>
	/// Receives the previous step alongside the current one.
	/// </summary>
	void OnChangeTutorialStep(TutorialId id, ITutorialLinearStep currentStep, ITutorialLinearStep previousStep);
	void OnCompleteTutorial(TutorialId id);
}
