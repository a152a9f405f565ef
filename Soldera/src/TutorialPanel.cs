#region Using



using UnityEngine;

using System;


using System.Collections.Generic;



using SOLDERA.UI;

using SOLDERA.Utility;

using SOLDERA.Map;

using SOLDERA.Map.UI;

using SOLDERA.Map.Sprite;

using SOLDERA.Map.Utils;

using SOLDERA.Map.Managers;

using SOLDERA.Primitive;

using SOLDERA.Tutorial;

using SOLDERA.Sound;



using Com.NordeVo.Calls.Dto;

using Com.NordeVo.Core;

using Com.NordeVo.Core.Event;
using TutorialId = SOLDERA.Tutorial.TutorialId;

#endregion



/// <summary>
/// Singleton MonoBehaviour that is also registered with BubbleManager and PopupManager in Awake, so
/// bubble and popup changes can re-raise the tutorial layer above them while a tutorial runs.
/// </summary>
public class TutorialPanel : MonoBehaviour, IBubbleListener, IPopupListener

{

    #region Callback

    /// <summary>
    /// Signature of the static OnRewards hook, which receives the panel that raised it.
    /// </summary>
    public delegate void Callback(TutorialPanel tutorialPanel);

    #endregion



    /// <summary>
    /// Static so the instance wiring in Awake and the static helpers share the same root transform;
    /// it is the prefab's own transform.
    /// </summary>
    private static Transform root = null;

    /// <summary>
    /// Set by GetInstance after Instantiate returns, so it is still null while the new object's
    /// Awake runs; cleared again by Dispose and OnDestroy.
    /// </summary>
    private static TutorialPanel instance = null;



    private Transform arrowPanelTransform;

    private Transform arrowTransform;

    private Transform arrowContent;

    /// <summary>
    /// Local position of the arrow content as authored in the prefab; LoadFocusArrowOn offsets from
    /// this baseline each time, so repeated focuses never accumulate offsets.
    /// </summary>
    private Vector3 arrowContentLocalPosition = Vector3.zero;

    private UISprite arrowSprite;

    /// <summary>
    /// Bounce tween on the arrow sprite; it is reset and stopped when the arrow hides and replayed
    /// only when the arrow becomes active again.
    /// </summary>
    private TweenPosition arrowSpriteTweenPosition;

    private UILabel arrowLabel;



    private Transform interactionTransform;

    private UIButton interactionButton;



    private Transform focusFakeTransform;

    private UIWidget focusFakeWidget;

    private Vector3 focusFakePositionDefault = Vector3.zero;



    /// <summary>
    /// Parent of the four blocker widgets; BlockExceptArea sizes them to cover everything except a
    /// rectangle around the focus point.
    /// </summary>
    private Transform blockers;

    private UIWidget blockerTopWidget;

    private UIWidget blockerBottomWidget;

    private UIWidget blockerLeftWidget;

    private UIWidget blockerRightWidget;



    /// <summary>
    /// Where the hint bubble was actually shown last; Update pins the hints there when a custom
    /// position is in use.
    /// </summary>
    private Transform hintsPositionTransform;

    /// <summary>
    /// Fallback hint position, computed once in Awake from this widget's anchor offsets against the
    /// screen boundary.
    /// </summary>
    private Transform hintsPositionDefaultTransform;

    private UIWidget hintsPositionDefaultWidget;

    /// <summary>
    /// Current hint bubble; a new one is created whenever the shown tutorial or step changes, and
    /// the old one is hidden.
    /// </summary>
    private UIContextualHints contextualHints;



    private Transform linearProgressionTransform;

    private TutorialLinearProgression linearProgression;



    /// <summary>
    /// Transform the arrow follows; when set, Update watches it and repositions the arrow if it
    /// moves. Cleared for tile and plain-position focus.
    /// </summary>
    private Transform delayTransform;

    /// <summary>
    /// Map tile the arrow points at; when set, the world-to-NGUI conversion uses the map's
    /// positioning camera and the fake focus widget is used for highlighting.
    /// </summary>
    private ITileCoordQr delayTileCoordinate;

    private float delayAngle;

    private string delayText;



    /// <summary>
    /// Last requested angle; together with the other last* fields it lets FocusArrowOn ignore a
    /// request identical to the previous one.
    /// </summary>
    private float lastDelayAngle;

    private string lastDelayText;

    /// <summary>
    /// Button currently wired to OnClickFocusButton; every place that changes focus removes the
    /// handler from it before replacing or clearing it, so one button never keeps a stale handler.
    /// </summary>
    private UIButton lastFocusButton;

    /// <summary>
    /// Gate read by OnClickFocusButton: clicks are ignored unless a focus button has been
    /// registered for the current step.
    /// </summary>
    private bool isLastFocusButton = false;

    /// <summary>
    /// Single shared EventDelegate, so the same object can be added to and removed from any
    /// button's onClick list without leaving duplicates.
    /// </summary>
    private EventDelegate onClickFocusButton;

    private I_UI_HighlighterProvider uiHighlighterProvider;

    /// <summary>
    /// Glow effect played when the linear progression reports rewards; it is reparented between the
    /// rewards node and the panel root during the animation.
    /// </summary>
    private AnimatedGlowComponent rewardsGlowAnimation;

    /// <summary>
    /// Drives the glow's local position after OnRewardsExpandEnough; Update copies its value while
    /// it is animating.
    /// </summary>
    private Vector3_Interpolator interpolatorPos;

    /// <summary>
    /// Tutorial whose hints are currently shown; with lastHintsTutorialStep it prevents recreating
    /// the hint bubble for the same tutorial and step.
    /// </summary>
    private TutorialId? lastHintsTutorialId;

    private TutorialsLinearStepType? lastHintsTutorialStep;



    /// <summary>
    /// Backing fields for the lazy static accessors below; setting one to null makes the next
    /// access fetch the service again.
    /// </summary>
    private static Plugin __plugin;

    private static ITutorialManager __tutorialManager;

    /// <summary>
    /// Set on application quit so GetInstance stops creating a new panel while the game is shutting
    /// down.
    /// </summary>
    private static bool isApplicationQuit = false;



    /// <summary>
    /// Static hook raised from the rewards flow; OnDestroy resets it to null, so it must be
    /// assigned again after a new panel is created.
    /// </summary>
    public static Callback OnRewards = null;

    /// <summary>
    /// Static and shared by every panel instance; providers are polled in registration order, so
    /// the earliest registered provider wins when several answer the same question.
    /// </summary>
    private static List<TutorialPanelProvider> providers = new List<TutorialPanelProvider>();



    private string FILENAME_TUTORIAL_ARROW_RIGHT = "tutorial_arrow_right";

    private string FILENAME_TUTORIAL_ARROW_UP = "tutorial_arrow_up";

    /// <summary>
    /// Angle ranges in degrees, checked in the order up, left, down, with any angle outside them
    /// using the right arrow; bounds are inclusive, so 135 picks up, not left.
    /// </summary>
    private MinMax MINMAX_TUTORIAL_ARROW_UP = MinMax.With(45f, 135f);

    private string FILENAME_TUTORIAL_ARROW_LEFT = "tutorial_arrow_left";

    private MinMax MINMAX_TUTORIAL_ARROW_LEFT = MinMax.With(135f, 225f);

    private string FILENAME_TUTORIAL_ARROW_DOWN = "tutorial_arrow_down";

    private MinMax MINMAX_TUTORIAL_ARROW_DOWN = MinMax.With(225f, 315f);



    /// <summary>
    /// Negative value that pulls each blocker edge two units into the focus rectangle, making the
    /// uncovered hole slightly smaller than the target on every side.
    /// </summary>
    private float OFFSET_COLLIDER = -2f;



    private IMapLogicProvider __mapProvider;

    private static IEventDispatcher __frontDispatcher;



    /// <summary>
    /// True when the hints follow the default position; false when a provider supplied a custom
    /// position, in which case Update pins them to hintsPositionTransform.
    /// </summary>
    private bool isUseDefaultHintsPosition = true;



    /// <summary>
    /// Lazy static accessors: each returns the cached service or fetches it from the plugin on
    /// first use and caches it.
    /// </summary>
    private static Plugin _plugin { get { return __plugin == null ? __plugin = Plugin.Instance : __plugin; } }

    private static ITutorialManager _tutorialManager { get { return __tutorialManager == null ? __tutorialManager = _plugin.GetGameActor<ITutorialManager>() : __tutorialManager; } }

    private IMapLogicProvider _mapProvider { get { return __mapProvider == null ? __mapProvider = _plugin.GetGameActor<IMapLogicProvider>() : __mapProvider; } }

    private static IEventDispatcher _frontDispatcher { get { return __frontDispatcher == null ? __frontDispatcher = _plugin.FrontDispatcher : __frontDispatcher; } }



    /// <summary>
    /// Default delay in seconds, used for arrow focus when no provider gives one and for the
    /// delayed bring-forward re-runs.
    /// </summary>
    private float DELAY_FOCUS = 0.25f;

    /// <summary>
    /// Delay of the latest focus request, passed to Invoke for LoadDelayFocusArrowOn.
    /// </summary>
    private float focusDelay = 0.25f;

    /// <summary>
    /// Position the arrow was last placed from; Update compares the followed transform against it
    /// to detect movement.
    /// </summary>
    private Vector3 delayTrackPosition = Vector3.zero;

    private Vector3 delayPosition = Vector3.zero;

    private Size delaySize = Size.Zero();

    /// <summary>
    /// Last applied position; only x and y take part in the duplicate check in FocusArrowOn.
    /// </summary>
    private Vector3 lastDelayPosition = Vector3.zero;

    private Size lastDelaySize = Size.Zero();



    /// <summary>
    /// Target local position of the glow under the panel root; it stays at zero in this class, so
    /// the glow travels to the panel origin.
    /// </summary>
    private Vector3 finalPosGlow = Vector3.zero;

    /// <summary>
    /// Seconds the glow takes to move to finalPosGlow.
    /// </summary>
    private float animationTime = 1f;

    /// <summary>
    /// One event object shared by every dispatch in this class; only the fields set before each
    /// dispatch are refreshed, and the others keep whatever the previous dispatch left in them.
    /// </summary>
    private static TutorialEvent _tutorialEvent = new TutorialEvent();



    /// <summary>
    /// Runs while GetInstance is still inside Instantiate; it wires every child reference from the
    /// prefab, puts the hints and arrow in their idle state and subscribes to map, tutorial, bubble
    /// and popup notifications.
    /// </summary>
    public void Awake()

    {

        // Clears the cached services so this instance fetches them fresh instead of reusing those
        // of a destroyed panel.
        __tutorialManager = null;

        __mapProvider = null;



        root = transform;

        

        // Reparents the panel under the NGUI root and resets its local position and scale so
        // prefab offsets do not leak into screen coordinates.
        NGUIUtility.GetInstance().RelateParentChild(NGUIUtility.GetInstance().GetRoot().transform, root);

        root.transform.localPosition = Vector3.zero;

        root.transform.localScale = Vector3.one;

        // Raises the whole panel above existing NGUI widgets at creation time.
        NGUITools.BringForward(root.gameObject);



        //arrow panel

        arrowPanelTransform = root.FindChild("ArrowPanel");

        

        //arrow

        arrowTransform = arrowPanelTransform.FindChild("Arrow");



        //arrow content

        arrowContent = arrowTransform.FindChild("Content");

        // Stored before any offset is applied, so LoadFocusArrowOn can always offset from the
        // authored position.
        arrowContentLocalPosition = arrowContent.transform.localPosition;



        //arrow sprite

        arrowSprite = arrowContent.GetComponentInChildren<UISprite>();

        arrowSpriteTweenPosition = arrowSprite.GetComponent<TweenPosition>();



        //arrow label

        arrowLabel = arrowContent.GetComponentInChildren<UILabel>();



        //interaction button

        interactionTransform = root.FindChild("Interaction");

        interactionButton = interactionTransform.GetComponent<UIButton>();

        // The full-screen interaction button stays hidden until hints with a next button are
        // shown.
        interactionButton.gameObject.SetActive(false);



        //meshrenderer

        if (QualityManager.IsLowQuality()) {

            // On low quality the interaction object's mesh renderer is turned off, if it has one;
            // the button itself is still used.
            MeshRenderer meshRenderer = interactionTransform.GetComponent<MeshRenderer>();



            if (meshRenderer != null) {

                meshRenderer.enabled = false;

            }

        }



        //focus fake

        focusFakeTransform = root.FindChild("FocusFake");

        focusFakeWidget = focusFakeTransform.GetComponent<UIWidget>();

        // Parks the fake focus widget at float.MaxValue so it is far outside the screen whenever
        // it is not in use.
        focusFakePositionDefault = new Vector3(float.MaxValue, float.MaxValue);

        focusFakeTransform.localPosition = focusFakePositionDefault;

        focusFakeTransform.gameObject.SetActive(false);

        

        //blockers

        blockers = root.FindChild("Blockers");

        // Each blocker is looked up by child name, so the prefab must contain Top, Bottom, Left
        // and Right children with UIWidget components.
        blockerTopWidget = blockers.FindChild("Top").GetComponent<UIWidget>();

        blockerBottomWidget = blockers.FindChild("Bottom").GetComponent<UIWidget>();

        blockerLeftWidget = blockers.FindChild("Left").GetComponent<UIWidget>();

        blockerRightWidget = blockers.FindChild("Right").GetComponent<UIWidget>();



        rewardsGlowAnimation = root.FindChild("AnimatedGlow").GetComponent<AnimatedGlowComponent>();

        // Glow starts with a two-second animation; OnRewardsExpandEnough later shortens it to one
        // second for the second expansion.
        rewardsGlowAnimation.animationTime = 2f;

        rewardsGlowAnimation.RenderQueue = AnimatedGlowComponent.QueueMode.EndOfTutorial;



        // Called before the hints setup so the arrow starts hidden and off-screen; during the main
        // linear tutorial this also blocks the whole screen.
        HideArrow();



        //hints position

        hintsPositionTransform = root.FindChild("HintsPosition");

        hintsPositionDefaultTransform = root.FindChild("HintsPositionDefault");

        hintsPositionDefaultWidget = hintsPositionDefaultTransform.GetComponent<UIWidget>();



        {

            // The anchor offsets are read before the anchors are detached below, because after
            // detaching they would no longer position the widget.
            float offsetLeft = hintsPositionDefaultWidget.leftAnchor.absolute;

            float offsetTop = hintsPositionDefaultWidget.topAnchor.absolute;



            // With the anchor targets cleared, NGUI no longer repositions the widget, so the
            // position computed next stays fixed.
            hintsPositionDefaultWidget.leftAnchor.target = null;

            hintsPositionDefaultWidget.rightAnchor.target = null;



            hintsPositionDefaultWidget.topAnchor.target = null;

            hintsPositionDefaultWidget.bottomAnchor.target = null;



            Boundary boundary = NGUIUtility.GetInstance().GetScreenBoundary();



            // Places the widget's centre by its top-left offsets; width and height are ints, so
            // the halving truncates. Example: boundary left -640 and top 360, offsets 20 and -20,
            // size 200x100 give (-640+20+100, 360-20-50) = (-520, 290).
            hintsPositionDefaultTransform.localPosition = new Vector3(

                boundary.left + offsetLeft + hintsPositionDefaultWidget.width / 2,

                boundary.top + offsetTop - hintsPositionDefaultWidget.height / 2, 0f);

        }



        // Hints start at the default position until a provider asks for another one.
        hintsPositionTransform.localPosition = hintsPositionDefaultTransform.localPosition;



        //linear progression

        linearProgressionTransform = root.FindChild("LinearProgression");

        linearProgression = linearProgressionTransform.GetComponent<TutorialLinearProgression>();

        // Rewards reported by the linear progression go to OnRewardsCallback, which starts the
        // glow animation.
        linearProgression.OnRewards = new TutorialLinearProgression.Callback(OnRewardsCallback);

        linearProgression.gameObject.SetActive(false);



        // Created once so every Add and Remove on button onClick lists refers to the same delegate
        // object.
        onClickFocusButton = new EventDelegate(OnClickFocusButton);



        // Territory selection can complete some main tutorial steps; OnDestroy removes both of
        // these listeners.
        _mapProvider.AddEventListener("EVT_MAP_TERRITORY_SELECTED_CHANGED", OnChangeSelectedTerritory);

        _tutorialManager.AddEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", OnChangeLinearTutorialStep);



        uiHighlighterProvider = Com.NordeVo.Core.Plugin.Instance.UiHighlighter;



        // Registering here means OnDestroy must remove both listeners, otherwise the managers
        // would keep calling a destroyed panel.
        BubbleManager.GetInstance().AddListener(this);

        PopupManager.GetInstance().AddListener(this);

    }



    public void Start()

    { 

    }



    /// <summary>
    /// Returns null after application quit; otherwise creates the panel from the Resources prefab
    /// on first use and returns the cached component afterwards.
    /// </summary>
    public static TutorialPanel GetInstance()

    {

        if (isApplicationQuit)

        {

            return null;

        }



        if (instance == null)

        {

            // The prefab root must carry a TutorialPanel component, or instance stays null and the
            // next call instantiates another copy.
            GameObject obj = Instantiate(Resources.Load("Prefabs/Tutorial/TutorialPanel")) as GameObject;

            instance = obj.GetComponent<TutorialPanel>();

        }



        return instance;

    }



    /// <summary>
    /// Full dispose: also clears the static provider list.
    /// </summary>
    public static void Dispose()

    {

        Dispose(true);

    }



    /// <summary>
    /// With clean false the registered providers survive, so a later panel keeps receiving their
    /// answers.
    /// </summary>
    public static void Dispose(bool clean)

    {

        if (clean)

        {

            GetProviders().Clear();

        }



        if (instance != null)

        {

            // Destroys the component alone if its GameObject is gone; otherwise the whole
            // GameObject, which also runs OnDestroy.
            if (instance.gameObject == null)

            {

                GameObject.Destroy(instance);

            }

            else

            {

                GameObject.Destroy(instance.gameObject);

            }

        }



        instance = null;

    }



    public TutorialLinearProgression GetProgession()

    {

        return linearProgression;

    }



    /// <summary>
    /// Marks quit before disposing so nothing triggered during teardown can recreate the panel
    /// through GetInstance.
    /// </summary>
    public void OnApplicationQuit()

    {

        isApplicationQuit = true;



        TutorialPanel.Dispose();

    }



    /// <summary>
    /// True when any listed tutorial is running: allowed to begin, started and not completed. The
    /// same id list appears in IsTutorialBegan() and IsTutorialEnded(), so a new tutorial id has to
    /// be added to all three to be seen.
    /// </summary>
    public static bool IsTutorial()

    {

        return IsTutorial(TutorialId.TUT_LINEAR_MAIN)

                || IsTutorial(TutorialId.TUT_EVT_QUESTS)

                || IsTutorial(TutorialId.TUT_EVT_QUESTS_DAILY)

                || IsTutorial(TutorialId.TUT_EVT_HQ_RV)

                || IsTutorial(TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN)

                || IsTutorial(TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE)

                || IsTutorial(TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER)

                || IsTutorial(TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK)

                || IsTutorial(TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH)

                || IsTutorial(TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER)

                || IsTutorial(TutorialId.TUT_EVT_BUILDING_INFO_PROD)

                || IsTutorial(TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER)

                || IsTutorial(TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED)

                || IsTutorial(TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK)

                || IsTutorial(TutorialId.TUT_EVT_LEAGUES_POPUP)

                || IsTutorial(TutorialId.TUT_EVT_DAILY_REWARD)

                || IsTutorial(TutorialId.TUT_EVT_ZNA)

                || IsTutorial(TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT)

                || IsTutorial(TutorialId.TUT_EVT_NEST)

                || IsTutorial(TutorialId.TUT_EVT_FACTION_VEHICLE)

                || IsTutorial(TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)

                || IsTutorial(TutorialId.TUT_EVT_CHAT)

                || IsTutorial(TutorialId.TUT_EVT_SECTORS_UNLOCK)

                || IsTutorial(TutorialId.TUT_EVT_SECTORS_VIEW)

                || IsTutorial(TutorialId.TUT_EVT_SECTORS_MANAGE)

                || IsTutorial(TutorialId.TUT_EVT_SECTOR_DETAILS)

                || IsTutorial(TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT)

                || IsTutorial(TutorialId.TUT_EVT_SECTOR_PANEL)

        ;

    }



    /// <summary>
    /// All three conditions must hold; while SetTutorialCanBegin has not been called with true,
    /// every tutorial reads as not running.
    /// </summary>
    public static bool IsTutorial(TutorialId id)

    {

        return IsTutorialCanBegin() && IsTutorialBegan(id) && !IsTutorialEnded(id);

    }

    

    /// <summary>
    /// Global switch, false until SetTutorialCanBegin is called; IsTutorial returns false while it
    /// is off.
    /// </summary>
    private static bool isTutorialCanBegin = false;

    public static bool IsTutorialCanBegin() {

        return isTutorialCanBegin;

    }



    /// <summary>
    /// Switching off, or switching on from off, drops the cached tutorial manager so the next
    /// access fetches it again; switching on while already on keeps the cache.
    /// </summary>
    public static void SetTutorialCanBegin(bool canBegin = true) {

        if (!canBegin || (canBegin && !isTutorialCanBegin)) {

            __tutorialManager = null;

        }



        isTutorialCanBegin = canBegin;

    }



    /// <summary>
    /// True as soon as any listed tutorial has started, completed or not.
    /// </summary>
    public static bool IsTutorialBegan()

    {

        return IsTutorialBegan(TutorialId.TUT_LINEAR_MAIN)

                || IsTutorialBegan(TutorialId.TUT_EVT_QUESTS)

                || IsTutorialBegan(TutorialId.TUT_EVT_QUESTS_DAILY)

                || IsTutorialBegan(TutorialId.TUT_EVT_HQ_RV)

                || IsTutorialBegan(TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN)

                || IsTutorialBegan(TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE)

                || IsTutorialBegan(TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER)

                || IsTutorialBegan(TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK)

                || IsTutorialBegan(TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH)

                || IsTutorialBegan(TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER)

                || IsTutorialBegan(TutorialId.TUT_EVT_BUILDING_INFO_PROD)

                || IsTutorialBegan(TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER)

                || IsTutorialBegan(TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED)

                || IsTutorialBegan(TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK)

                || IsTutorialBegan(TutorialId.TUT_EVT_LEAGUES_POPUP)

                || IsTutorialBegan(TutorialId.TUT_EVT_DAILY_REWARD)

                || IsTutorialBegan(TutorialId.TUT_EVT_ZNA)

                || IsTutorialBegan(TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT)

                || IsTutorialBegan(TutorialId.TUT_EVT_NEST)

                || IsTutorialBegan(TutorialId.TUT_EVT_FACTION_VEHICLE)

                || IsTutorialBegan(TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)

                || IsTutorialBegan(TutorialId.TUT_EVT_CHAT)

                || IsTutorialBegan(TutorialId.TUT_EVT_SECTORS_UNLOCK)

                || IsTutorialBegan(TutorialId.TUT_EVT_SECTORS_VIEW)

                || IsTutorialBegan(TutorialId.TUT_EVT_SECTORS_MANAGE)

                || IsTutorialBegan(TutorialId.TUT_EVT_SECTOR_DETAILS)

                || IsTutorialBegan(TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT)

                || IsTutorialBegan(TutorialId.TUT_EVT_SECTOR_PANEL)

        ;

    }



    /// <summary>
    /// Returns false when there is no tutorial manager or it has no tutorial for this id.
    /// </summary>
    public static bool IsTutorialBegan(TutorialId id)

    {

        if (_tutorialManager == null)

        {

            return false;

        }



        // The provider's LinearHasBeenStarted flag is the sole source of the answer.
        ITutorialLinearProvider tutorial = _tutorialManager.GetTutorial(id);



        if (tutorial == null)

        {

            return false;

        }



        return tutorial.LinearHasBeenStarted;

    }



    /// <summary>
    /// True when at least one listed tutorial is complete, not when all of them are.
    /// </summary>
    public static bool IsTutorialEnded()

    {

        return IsTutorialEnded(TutorialId.TUT_LINEAR_MAIN)

                || IsTutorialEnded(TutorialId.TUT_EVT_QUESTS)

                || IsTutorialEnded(TutorialId.TUT_EVT_QUESTS_DAILY)

                || IsTutorialEnded(TutorialId.TUT_EVT_HQ_RV)

                || IsTutorialEnded(TutorialId.TUT_EVT_HQ_RECRUITMENT_VAN)

                || IsTutorialEnded(TutorialId.TUT_EVT_HQ_TRANSPORT_VEHICLE)

                || IsTutorialEnded(TutorialId.TUT_EVT_TROOP_UNLOCK_HUNTER)

                || IsTutorialEnded(TutorialId.TUT_EVT_TROOP_UNLOCK_LUMBERJACK)

                || IsTutorialEnded(TutorialId.TUT_EVT_TROOP_UNLOCK_BLACKSMITH)

                || IsTutorialEnded(TutorialId.TUT_EVT_TROOP_UNLOCK_ENGINEER)

                || IsTutorialEnded(TutorialId.TUT_EVT_BUILDING_INFO_PROD)

                || IsTutorialEnded(TutorialId.TUT_EVT_BUILDING_RECRUIT_HUNTER)

                || IsTutorialEnded(TutorialId.TUT_EVT_BUILDING_TASKS_UNLOCKED)

                || IsTutorialEnded(TutorialId.TUT_EVT_LEAGUES_MAP_UNLOCK)

                || IsTutorialEnded(TutorialId.TUT_EVT_LEAGUES_POPUP)

                || IsTutorialEnded(TutorialId.TUT_EVT_DAILY_REWARD)

                || IsTutorialEnded(TutorialId.TUT_EVT_ZNA)

                || IsTutorialEnded(TutorialId.TUT_EVT_ZNA_UNSEEN_REPORT)

                || IsTutorialEnded(TutorialId.TUT_EVT_NEST)

                || IsTutorialEnded(TutorialId.TUT_EVT_FACTION_VEHICLE)

                || IsTutorialEnded(TutorialId.TUT_EVT_FACTION_VEHICLE_BUY)

                || IsTutorialEnded(TutorialId.TUT_EVT_CHAT)

                || IsTutorialEnded(TutorialId.TUT_EVT_SECTORS_UNLOCK)

                || IsTutorialEnded(TutorialId.TUT_EVT_SECTORS_VIEW)

                || IsTutorialEnded(TutorialId.TUT_EVT_SECTORS_MANAGE)

                || IsTutorialEnded(TutorialId.TUT_EVT_SECTOR_DETAILS)

                || IsTutorialEnded(TutorialId.TUT_EVT_SECTOR_DETAILS_RECRUIT)

                || IsTutorialEnded(TutorialId.TUT_EVT_SECTOR_PANEL)

        ;

    }



    /// <summary>
    /// Returns false without a tutorial manager, so an absent manager reads as not ended.
    /// </summary>
    public static bool IsTutorialEnded(TutorialId id)

    {

        if (_tutorialManager == null)

        {

            return false;

        }



        return _tutorialManager.IsTutorialComplete(id);

    }



    public static ITutorialManager GetTutorialManager()

    {

        return _tutorialManager;

    }



    //Focus

    public void FocusArrowOn(Transform transform, float angle, float delay)

    {

        FocusArrowOn(transform, angle, string.Empty, delay);

    }



    public void FocusArrowOn(Vector3 worldPosition, float angle, float delay)

    {

        FocusArrowOn(worldPosition, angle, string.Empty, delay);

    }



    /// <summary>
    /// Ignores a null transform; otherwise uses the transform's UIWidget size, or a zero size when
    /// it has none, so the blockers close to a point.
    /// </summary>
    public void FocusArrowOn(Transform transform, float angle, string text, float delay)

    {

        if (transform == null)

        {

            return;

        }



        //size

        Size size = Size.Zero();

        // The widget size sets both the uncovered blocker area and how far the arrow stands back
        // from the target.
        UIWidget widget = transform.GetComponent<UIWidget>();

        

        if (widget != null)

        {

            size.width = widget.width;

            size.height = widget.height;

        }



        //focus

        FocusArrowOn(transform, size, angle, text, delay);

    }



    /// <summary>
    /// Clears the tile so the tile-camera branch in LoadFocusArrowOn is not taken for a plain world
    /// position. delayTransform is cleared so an earlier followed transform is not used.
    /// </summary>
    public void FocusArrowOn(Vector3 wordPosition, float angle, string text, float delay)

    {

        delayTransform = null;

        delayTileCoordinate = null;



        //focus

        FocusArrowOn(wordPosition, Size.Zero(), angle, text, delay);

    }



    /// <summary>
    /// Records the transform so Update can follow it and the delayed load reads its current
    /// position; callers in this class only pass a non-null transform.
    /// </summary>
    public void FocusArrowOn(Transform transform, Size size, float angle, string text, float delay)

    {

        //transform

        delayTransform = transform;

        delayTileCoordinate = null;



        //focus

        FocusArrowOn(transform.position, size, angle, text, delay);

    }



    /// <summary>
    /// Converts the tile to a world position once; the tile is remembered so LoadFocusArrowOn
    /// projects with the map's positioning camera instead of the NGUI camera.
    /// </summary>
    public void FocusArrowOn(ITileCoordQr tileCoordinate, Size size, float angle, string text, float delay)

    {

        delayTransform = null;

        delayTileCoordinate = tileCoordinate;

        

        // World position is the tile's converted coordinate plus the map's worldOffset and
        // offsetFromInitialLocation.
        Vector3 worldPosition = MapCoordConvert.oddrToWorld(tileCoordinate) + Map.Instance.worldOffset + Map.Instance.offsetFromInitialLocation;



        //focus

        FocusArrowOn(worldPosition, size, angle, text, delay);

    }



    /// <summary>
    /// All overloads end here. The request is stored, compared with the previous one and, if
    /// different, applied after the given delay in seconds.
    /// </summary>
    public void FocusArrowOn(Vector3 worldPosition, Size size, float angle, string text, float delay)

    {

        focusDelay = delay;

        delayPosition = worldPosition;

        delaySize = size;

        delayAngle = angle;

        delayText = text;



        // A request equal to the last one in position x and y, size, angle and text returns early,
        // so the arrow is not hidden, the pending Invoke keeps its timer and the tween does not
        // restart; z and delay are not compared.
        if (delayPosition.x == lastDelayPosition.x && delayPosition.y == lastDelayPosition.y &&

            delaySize.IsEqual(lastDelaySize) &&

            delayAngle == lastDelayAngle && delayText == lastDelayText)

        {

            return;

        }



        // Hiding first makes the tween restart from the beginning when LoadFocusArrowOn
        // reactivates the arrow.
        HideArrow();



        // Cancelling before scheduling leaves at most one pending load, so only the newest request
        // is applied.
        CancelInvoke("LoadDelayFocusArrowOn");

        Invoke("LoadDelayFocusArrowOn", focusDelay);



        // Remembered after scheduling; these values feed the duplicate check on the next call.
        lastDelayPosition = delayPosition;

        lastDelaySize = delaySize;

        lastDelayAngle = delayAngle;

        lastDelayText = text;

    }



    private void LoadDelayFocusArrowOn()

    {

        LoadDelayFocusArrowOn(false);

    }



    /// <summary>
    /// Picks the source position by focus kind: a followed transform's current position, otherwise
    /// the stored delayPosition. With the flag set only the position and blockers move; otherwise
    /// the arrow is fully rebuilt.
    /// </summary>
    private void LoadDelayFocusArrowOn(bool isRefreshPositionOnly)

    {

        if (delayTransform != null)

        {

            // Recording the position read here lets Update detect a later move of the followed
            // transform.
            delayTrackPosition = delayTransform.position;



            if (isRefreshPositionOnly)

            {

                RefreshFocusArrowPosition(delayTrackPosition, delaySize);

            }

            else

            {

                LoadFocusArrowOn(delayTransform.position, delaySize, delayAngle, delayText);

            }

        }

        else

        {

            if (delayTileCoordinate != null)

            {

                // For tile and plain-position focus the stored position is fixed, so Update never
                // refreshes these cases.
                delayTrackPosition = delayPosition;



                if (isRefreshPositionOnly)

                {

                    RefreshFocusArrowPosition(delayTrackPosition, delaySize);

                }

                else

                {

                    LoadFocusArrowOn(delayPosition, delaySize, delayAngle, delayText);

                }

            }

            else

            {

                delayTrackPosition = delayPosition;



                if (isRefreshPositionOnly)

                {

                    RefreshFocusArrowPosition(delayPosition, delaySize);

                }

                else

                {

                    LoadFocusArrowOn(delayPosition, delaySize, delayAngle, delayText);

                }

            }

        }

    }



    /// <summary>
    /// Chooses the arrow sprite from the angle, rotates and offsets the arrow, sets the label,
    /// converts the target to NGUI coordinates, positions the arrow and blockers and restarts the
    /// tween if the arrow was hidden.
    /// </summary>
    private void LoadFocusArrowOn(Vector3 worldPosition, Size size, float angle, string text)

    {

        // Three steps map any angle into [0, 360): -90 gives -90, then 270, then 270, which is in
        // the down range; 450 gives 90, then 450, then 90, which is up.
        angle = angle % 360f;

        angle = angle + 360f;

        angle = angle % 360f;



        //sprite

        string fileName = null;



        // Inclusive ranges checked in order: 45-135 up, 135-225 left, 225-315 down. Example: 44 or
        // 316 fall through to the right arrow.
        if (angle >= MINMAX_TUTORIAL_ARROW_UP.min && angle <= MINMAX_TUTORIAL_ARROW_UP.max)

        {

            fileName = FILENAME_TUTORIAL_ARROW_UP;

        }

        else if (angle >= MINMAX_TUTORIAL_ARROW_LEFT.min && angle <= MINMAX_TUTORIAL_ARROW_LEFT.max)

        {

            fileName = FILENAME_TUTORIAL_ARROW_LEFT;

        }

        else if (angle >= MINMAX_TUTORIAL_ARROW_DOWN.min && angle <= MINMAX_TUTORIAL_ARROW_DOWN.max)

        {

            fileName = FILENAME_TUTORIAL_ARROW_DOWN;

        }

        else

        {

            // Right covers angles below 45 and above 315.
            fileName = FILENAME_TUTORIAL_ARROW_RIGHT;

        }



        arrowSprite.spriteName = fileName;



        //arrow rotation

        arrowTransform.localRotation = Quaternion.identity;

        // The arrow is rotated by the full angle, so its content's local axes turn with it.
        arrowTransform.Rotate(new Vector3(0f, 0f, angle));



        //arrow position

        float offset = (((size.width < size.height) ? size.width : size.height) / 2f);



        // The content is pulled back along the rotated x axis by half the target's smaller side.
        // Example: a 100x40 target gives an offset of 20, moving the content 20 units from its
        // authored x.
        Vector3 temp = Vector3.zero;

        temp.x = arrowContentLocalPosition.x - offset;

        temp.y = arrowContentLocalPosition.y;

        temp.z = arrowContentLocalPosition.z;



        // Written from the stored baseline every time, so the offset never accumulates across
        // focuses.
        arrowContent.transform.localPosition = temp;



        //text

        arrowLabel.text = "[000000]" + text + "[-]";



        // The text is wrapped in NGUI colour markup that makes it black; the label's rotation is
        // reset before the optional flip below.
        arrowLabel.transform.localRotation = Quaternion.identity;



        // For angles from 90 to 270 the arrow points leftwards, so the label is turned half a turn
        // to keep the text upright.
        if (angle >= 90f && angle <= 270f)

        {

            arrowLabel.transform.Rotate(new Vector3(0f, 0f, 180f));

        }

        else

        {

            arrowLabel.transform.Rotate(new Vector3(0f, 0f, 0f));

        }



        //bring forward

        if (delayTransform != null)

        {

            // Raises the followed object so it draws above the other UI while the tutorial points
            // at it.
            NGUITools.BringForward(delayTransform.gameObject);

        }



        //position

        Camera camera = NGUIUtility.GetInstance().GetCamera();



        //position world to ngui

        Vector3 wordToNGUIPoint = NGUIUtility.GetInstance().GetWorldToNGUIPoint(worldPosition, camera);



        // Tile targets are projected with the map's positioning camera, and the fake focus widget
        // is moved onto the tile so the highlight set by OnChangeTutorial lands there.
        if (delayTileCoordinate != null)

        {

            Vector3 temp1 = NGUIUtility.GetInstance().GetWorldToNGUIPoint(worldPosition, Map.Instance.NguiPositioningCamera);



            // Until this delayed load runs, the fake focus widget stays at its previous or parked
            // position.
            focusFakeTransform.localPosition = temp1;

            wordToNGUIPoint = temp1;

        }



        //position final arrow

        arrowTransform.localPosition = wordToNGUIPoint;



        //blockers

        BlockExceptArea(wordToNGUIPoint, size);



        //arrow tween

        if (!arrowTransform.gameObject.activeSelf)

        {

            // Only on the hidden-to-shown transition is the tween reset and replayed; a re-focus
            // while visible leaves it running.
            arrowSpriteTweenPosition.ResetToBeginning();

            arrowSpriteTweenPosition.StopAllCoroutines();



            arrowTransform.gameObject.SetActive(true);



            arrowSpriteTweenPosition.PlayForward();

        }

    }



    //Update

    public void Update()

    {

        // Runs every frame: keeps the hints pinned, follows a moving focus transform, hides the
        // arrow when the blockers are off and moves the reward glow.
        if (contextualHints != null && hintsPositionTransform != null && hintsPositionDefaultTransform != null)

        {

            Vector3 hintsContextualPosition = contextualHints.GetPosition();

            // Default mode pins to the fixed default position; custom mode pins to the position
            // recorded when the hints were shown.
            Vector3 defaultPosition = isUseDefaultHintsPosition ? hintsPositionDefaultTransform.localPosition : hintsPositionTransform.localPosition;



            // SetPosition is called only when some axis differs, so the hints are not rewritten
            // every frame.
            if (defaultPosition.x != hintsContextualPosition.x || defaultPosition.y != hintsContextualPosition.y || defaultPosition.z != hintsContextualPosition.z)

            {

                contextualHints.SetPosition(defaultPosition);

            }

        }



        if (delayTransform != null)

        {

            // Only x and y are compared, so a change in z alone does not refresh the arrow.
            if (delayTransform.position.x != delayTrackPosition.x || delayTransform.position.y != delayTrackPosition.y)

            {

                LoadDelayFocusArrowOn(true);

            }

        }



        // The arrow can only stay visible while the blockers are active; HideAll outside the main
        // tutorial deactivates the blockers and so the arrow goes next frame.
        if (!blockers.gameObject.activeSelf && arrowTransform.gameObject.activeSelf)

        {

            arrowTransform.gameObject.SetActive(false);

        }



        // Applied only while the interpolator is animating, so the glow stays put once it reaches
        // its target.
        if (interpolatorPos != null && interpolatorPos.isAnimated)

        {

            rewardsGlowAnimation.transform.localPosition = interpolatorPos.value;

        }

    }



    #region Completar recompensas



    /// <summary>
    /// Called by the glow when its first expansion has grown far enough; it moves the glow from the
    /// rewards node to the panel root and expands it again.
    /// </summary>
    public void OnRewardsExpandEnough()

    {

        // Lifts the arrow panel's sorting order to 1; OnChangeTutorial sets it back to 0 once the
        // main tutorial has ended.
        arrowPanelTransform.GetComponent<UIPanel>().sortingOrder = 1;

        rewardsGlowAnimation.scaleToStartTranslation = -1f;

        // Setting parent keeps the world position, so the local position read next is relative to
        // the panel and the glow starts moving from where it is.
        rewardsGlowAnimation.transform.parent = this.transform;



        // Eases from the current local position to finalPosGlow over animationTime seconds; Update
        // applies each value.
        interpolatorPos = new Vector3_Interpolator(rewardsGlowAnimation.transform.localPosition);

        interpolatorPos.setTarget(finalPosGlow, animationTime, AnimatedInterpolationMode.EaseInOut);



        rewardsGlowAnimation.animationTime = 1f;

        rewardsGlowAnimation.StartFadeInBackground();



        // This second expansion ends by calling OnRewardsAnimationEnded, hooked in
        // OnRewardsCallback.
        rewardsGlowAnimation.Expand(true);

    }



    /// <summary>
    /// Raised at the end of the glow animation; OnRewardsCallback also raises it at the start, so
    /// listeners can be called twice per reward.
    /// </summary>
    public void OnRewardsAnimationEnded()

    {

        if (OnRewards != null)

        {

            OnRewards(this);

        }

    }

    #endregion



    /// <summary>
    /// Clears the label, stops the tween and parks the arrow off-screen at float.MaxValue before
    /// deactivating it.
    /// </summary>
    public void HideArrow()

    {

        //arrow

        arrowLabel.text = string.Empty;



        arrowSpriteTweenPosition.ResetToBeginning();

        arrowSpriteTweenPosition.StopAllCoroutines();



        // Parking far away keeps any one-frame render or hit test off the visible screen.
        arrowTransform.localPosition = new Vector3(float.MaxValue, float.MaxValue, 0f);

        arrowTransform.gameObject.SetActive(false);



        //blockers

        if (IsTutorial(TutorialId.TUT_LINEAR_MAIN))

        {

            // During the main linear tutorial a hidden arrow means a fully blocked screen: a zero
            // size at the origin makes the four blockers overlap.
            BlockExceptArea(Vector3.zero, Size.Zero());

        }

    }



    /// <summary>
    /// Each blocker takes the full screen boundary with one edge moved to the focus rectangle.
    /// Example: centre (0,0) and size 100x40 give edges at y 18 and -18 and x -48 and 48, leaving a
    /// 96x36 hole.
    /// </summary>
    public void BlockExceptArea(Vector3 localPosition, Size size)

    {

        blockers.gameObject.SetActive(true);



        //Top

        {

            // A fresh boundary per blocker, because each one changes a different edge.
            Boundary boundary = NGUIUtility.GetInstance().GetScreenBoundary();



            // Top blocker ends just inside the top of the focus area; with a zero size it reaches
            // y -2, below the bottom blocker's top at 2, so nothing stays uncovered.
            boundary.bottom = localPosition.y + (size.height / 2) + OFFSET_COLLIDER;



            ResizeBlock(blockerTopWidget, boundary);

        }



        //Bottom

        {

            Boundary boundary = NGUIUtility.GetInstance().GetScreenBoundary();



            // Bottom blocker starts just inside the bottom of the focus area.
            boundary.top = localPosition.y - (size.height / 2) - OFFSET_COLLIDER;



            ResizeBlock(blockerBottomWidget, boundary);

        }



        //Left

        {

            Boundary boundary = NGUIUtility.GetInstance().GetScreenBoundary();



            // Left blocker ends just inside the left side of the focus area.
            boundary.right = localPosition.x - (size.width / 2) - OFFSET_COLLIDER;



            ResizeBlock(blockerLeftWidget, boundary);

        }



        //Right

        {

            Boundary boundary = NGUIUtility.GetInstance().GetScreenBoundary();



            // Right blocker starts just inside the right side of the focus area.
            boundary.left = localPosition.x + (size.width / 2) + OFFSET_COLLIDER;



            ResizeBlock(blockerRightWidget, boundary);

        }



        // Keeps the blockers above UI raised earlier so they intercept touches.
        NGUITools.BringForward(blockers.gameObject);

    }



    /// <summary>
    /// Turns a boundary into a widget size and centre position.
    /// </summary>
    private void ResizeBlock(UIWidget block, Boundary boundary)

    {

        Size size = boundary.GetSize();

        Vector3 position = boundary.GetCenter();



        // The casts truncate, so fractional boundaries lose up to one unit of width or height.
        block.width = (int)size.width;

        block.height = (int)size.height;

        block.transform.localPosition = position;

    }



    /// <summary>
    /// Linear progression reward callback: plays the sound and starts the first glow expansion on
    /// the progression's rewards node.
    /// </summary>
    public void OnRewardsCallback(TutorialLinearProgression tutorialLinearProgression)

    {

        SoundFxManager.Instance.PlaySound(SoundIds.ANIM_LEAGUE_UP);

        // This child path must exist in the progression prefab or the lookup fails.
        rewardsGlowAnimation.transform.parent = linearProgressionTransform.FindChild("Content").FindChild("Sections").FindChild("Content").FindChild("Rewards");

        rewardsGlowAnimation.transform.localPosition = Vector3.zero;

        // Hooks both glow callbacks before expanding so the second phase and the end notification
        // fire.
        rewardsGlowAnimation.OnExpandEnded = OnRewardsAnimationEnded;

        rewardsGlowAnimation.OnExpandEnough = OnRewardsExpandEnough;

        rewardsGlowAnimation.RenderQueue = AnimatedGlowComponent.QueueMode.EndOfTutorial;

        rewardsGlowAnimation.Expand(true);



        // Raised immediately, before the glow animation has finished.
        if (OnRewards != null)

        {

            OnRewards(this);

        }

    }



    /// <summary>
    /// Completes a main tutorial step on its own when the game state already satisfies it, and
    /// returns true so OnChangeTutorial stops. Any open popup postpones the check.
    /// </summary>
    public bool OnSwitchLinearTutorialSteps() {

        // While a popup is open no step is completed automatically.
        if (PopupManager.GetInstance().GetPopups().Count > 0) {

            return false;

        }



        ITutorialLinearProvider tutorial = _tutorialManager.RunningTutorial;



        //verify running tutorial

        if (tutorial == null) {

            return false;

        }



        ITutorialLinearStep step = tutorial.LinearCurrentStep;



        //verify current step

        if (step == null) {

            return false;

        }



        //MAIN

        if (tutorial.TutorialId == TutorialId.TUT_LINEAR_MAIN) {

            // The selected territory and the territory the linear tutorial is about are compared
            // by id for the selection steps.
            ITerritory selectedTerritory = _mapProvider.SelectedTerritory;

            ITileCoordQr linearTutorialTerrQr = _mapProvider.LinearTutorialTerrQr;



            // These three steps are done as soon as the tutorial territory is selected.
            if (step.Type == TutorialsLinearStepType.FROM_HEIGHT_4_TO_5 ||

                step.Type == TutorialsLinearStepType.LINEARIZED_PROGRESSION_RETURN_FROM_VISIT ||

                step.Type == TutorialsLinearStepType.GOTO_PILLAR_PRIMA_NOUA_RETURN_FROM_VISIT) {

                //On select territory

                if (selectedTerritory != null && selectedTerritory.TerritoryId == linearTutorialTerrQr.id) {

                    //button focus

                    if (lastFocusButton != null) {

                        isLastFocusButton = false;

                        lastFocusButton.onClick.Remove(onClickFocusButton);

                        lastFocusButton = null;

                    }



                    // The shared event is filled and dispatched; the tutorial controller marks the
                    // step complete, which then raises a step change.
                    _tutorialEvent.TutorialId = tutorial.TutorialId;

                    _tutorialEvent.LinearStepType = step.Type;



                    _frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", _tutorialEvent);



                    return true;

                }

            } else if (step.Type == TutorialsLinearStepType.SCOUTING_MISSION_TIMER) {

                // The scouting timer step is done once the tutorial territory reaches the SCOUTED
                // state.
                ITerritory territory = _mapProvider.GetTerritory(linearTutorialTerrQr.id);



                if (territory.TerritoryStateType == TerritoryStateType.SCOUTED) {

                    //button focus

                    if (lastFocusButton != null) {

                        isLastFocusButton = false;

                        lastFocusButton.onClick.Remove(onClickFocusButton);

                        lastFocusButton = null;

                    }



                    _tutorialEvent.TutorialId = tutorial.TutorialId;

                    _tutorialEvent.LinearStepType = step.Type;



                    _frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", _tutorialEvent);



                    return true;

                }

            } else if (step.Type == TutorialsLinearStepType.FIGHT_MISSION_TIMER) {

                ITerritory territory = _mapProvider.GetTerritory(linearTutorialTerrQr.id);



                if (territory.TerritoryStateType == TerritoryStateType.HOSTILE_ZONE_TROOPS_ARRIVED) {

                    //button focus

                    if (lastFocusButton != null) {

                        isLastFocusButton = false;

                        lastFocusButton.onClick.Remove(onClickFocusButton);

                        lastFocusButton = null;

                    }



                    _tutorialEvent.TutorialId = tutorial.TutorialId;

                    _tutorialEvent.LinearStepType = step.Type;



                    _frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", _tutorialEvent);



                    return true;

                }

            } else if (step.Type == TutorialsLinearStepType.PILLAR_PRIMA_NOUA_OWNED) {

                ITerritory territory = _mapProvider.GetTerritory(linearTutorialTerrQr.id);



                if (territory.TerritoryStateType == TerritoryStateType.BUILDING_OWNED) {

                    // Ownership alone is not enough: the owned building must also have an active
                    // level.
                    IBuildingOwned buildingOwned = territory.BuildingOwned;



                    if (buildingOwned != null && buildingOwned.ActiveLevel != null) {

                        //button focus

                        if (lastFocusButton != null) {

                            isLastFocusButton = false;

                            lastFocusButton.onClick.Remove(onClickFocusButton);

                            lastFocusButton = null;

                        }



                        _tutorialEvent.TutorialId = tutorial.TutorialId;

                        _tutorialEvent.LinearStepType = step.Type;



                        _frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", _tutorialEvent);



                        return true;

                    }

                }

            }

        }



        return false;

    }



    /// <summary>
    /// Tutorial manager step-change listener; every step change re-runs the full OnChangeTutorial
    /// pass.
    /// </summary>
    public void OnChangeLinearTutorialStep(IEventData eventData)

    {

        OnCheck();

    }



    /// <summary>
    /// Central refresh: works out what the running tutorial step needs from the providers and
    /// updates arrow, blockers, hints, progression, highlight and layering to match.
    /// </summary>
    public void OnChangeTutorial() {

        // Once the main tutorial is complete, the reward glow is hidden and the arrow panel's
        // sorting order goes back to 0.
        if (IsTutorialEnded(TutorialId.TUT_LINEAR_MAIN)) {

            rewardsGlowAnimation.gameObject.SetActive(false);

            arrowPanelTransform.GetComponent<UIPanel>().sortingOrder = 0;

        }



        // Without a running tutorial everything is hidden.
        ITutorialLinearProvider tutorial = _tutorialManager.RunningTutorial;

        

        //verify running tutorial

        if (tutorial == null) {

            HideAll();



            return;

        }



        //tutorial complete

        if (tutorial.LinearIsComplete) {

            // A complete tutorial only notifies providers; the current arrow, hints and blockers
            // are left as they are.
            for (int i = 0; i < GetProviders().Count; i++) {

                GetProviders()[i].OnCompleteTutorial(tutorial.TutorialId);

            }



            return;

        }



        // A running tutorial with no current step hides everything.
        ITutorialLinearStep step = tutorial.LinearCurrentStep;



        //verify current step

        if (step == null) {

            HideAll();



            return;

        } else {

            if (!tutorial.LinearIsComplete) {

                // Providers are told the step is loading before any of them are asked about it.
                for (int i = 0; i < GetProviders().Count; i++) {

                    GetProviders()[i].OnLoadTutorial(tutorial.TutorialId, step);

                }

            }

        }



        // Read before the automatic step switch so providers later receive the step that was
        // current before this pass.
        ITutorialLinearStep previousStep = tutorial.LinearPreviousStep;



        // If the state already satisfies the step, the completion event is sent and this pass ends
        // without touching the display.
        if (OnSwitchLinearTutorialSteps()) {

            return;

        }



        //new logic

        bool? isHintsVisible = null;

        // Every setting starts null, meaning no provider answered; null falls back to a default or
        // leaves that part unchanged.
        Vector3? hintsPosition = null;

        UIContextualHints.Alignment? hintsAlignment = null;

        bool? hintsButtonVisibility = null;

        float? hintsButtonDelay = null;

        int? hintsMaxWidth = null;

        bool? progressionVisibility = null;



        Transform focusTransform = null;

        string arrowText = null;

        float? arrowRotation = null;

        float? focusDelay = null;



        Transform highlightTransform = null;

        ITileCoordQr focusTileCoordinateQr = null;

        Vector3? focusPosition = null;

        Size? focusSize = null;



        bool? meetConditions = null;

        bool? actionCallback = null;



        //focus transform

        for (int i = 0; i < GetProviders().Count; i++) {

            // Every question below follows the same rule: the first non-null answer in provider
            // order is kept and any later non-null answer is only logged.
            TutorialPanelProvider provider = GetProviders()[i];



            Transform result = provider.GetFocusTransform(tutorial.TutorialId, step);



            if (result != null) {

                if (focusTransform == null) {

                    focusTransform = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Focus Transform - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //focus tile coordinate

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            ITileCoordQr result = provider.GetFocusTileCoordinate(tutorial.TutorialId, step);



            if (result != null) {

                if (focusTileCoordinateQr == null) {

                    focusTileCoordinateQr = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Focus Tile Coordinate - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //focus position

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            Vector3? result = provider.GetFocusPosition(tutorial.TutorialId, step);



            if (result != null) {

                if (focusPosition == null) {

                    focusPosition = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Focus Position - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //focus size

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            Size? result = provider.GetFocusSize(tutorial.TutorialId, step);



            if (result != null) {

                if (focusSize == null) {

                    focusSize = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Focus Size - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //focus delay

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            float? result = provider.GetFocusDelay(tutorial.TutorialId, step);



            if (result != null) {

                if (focusDelay == null) {

                    focusDelay = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Focus Delay - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //highlight transform

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            Transform result = provider.GetHighlightTransform(tutorial.TutorialId, step);



            if (result != null) {

                if (highlightTransform == null) {

                    highlightTransform = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Highlight Transform - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //arrow text

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            string result = provider.GetArrowText(tutorial.TutorialId, step);



            if (result != null) {

                if (arrowText == null) {

                    arrowText = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Arrow Text - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //arrow rotation

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            float? result = provider.GetArrowRotation(tutorial.TutorialId, step);



            if (result != null) {

                if (arrowRotation == null) {

                    arrowRotation = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Arrow Rotation - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //progression visibility

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            bool? result = provider.GetProgressionVisibility(tutorial.TutorialId, step);



            if (result != null) {

                if (progressionVisibility == null) {

                    progressionVisibility = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Progression Visibility - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //hints visibility

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            bool? result = provider.GetHintsVisibility(tutorial.TutorialId, step);



            if (result != null) {

                if (isHintsVisible == null) {

                    isHintsVisible = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Hints Visibility - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //hints position

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            Vector3? result = provider.GetHintsPoisition(tutorial.TutorialId, step);



            if (result != null) {

                if (hintsPosition == null) {

                    hintsPosition = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Hints Position - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //hints alignment

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            UIContextualHints.Alignment? result = provider.GetHintsAlignment(tutorial.TutorialId, step);



            if (result != null) {

                if (hintsAlignment == null) {

                    hintsAlignment = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Hints Alignment - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //hints button visibility

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            bool? result = provider.GetHintsButtonVisibility(tutorial.TutorialId, step);



            if (result != null) {

                if (hintsButtonVisibility == null) {

                    hintsButtonVisibility = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Hints Button Visibility - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //hints button delay

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            float? result = provider.GetHintsButtonDelay(tutorial.TutorialId, step);



            if (result != null) {

                if (hintsButtonDelay == null) {

                    hintsButtonDelay = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Hints Button Delay - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //hints max width

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            int? result = provider.GetHintsMaxWidth(tutorial.TutorialId, step);



            if (result != null) {

                if (hintsMaxWidth == null) {

                    hintsMaxWidth = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Hints Max Width - " + tutorial.TutorialId + " - " + step.Type);

                }

            }

        }



        //meet conditions

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            bool? result = provider.GetMeetConditions(tutorial.TutorialId, step);



            if (result != null) {

                if (meetConditions == null) {

                    meetConditions = result;

                } else {

                    // This message and the action callback one leave out the tutorial id, unlike
                    // the others.
                    Debug.Log("Tutorial Error: Multiple Providers - Meet Conditions - " + step.Type);

                }

            }

        }



        //action callback

        for (int i = 0; i < GetProviders().Count; i++) {

            TutorialPanelProvider provider = GetProviders()[i];



            bool? result = provider.GetActionCallback(tutorial.TutorialId, step);



            if (result != null) {

                if (actionCallback == null) {

                    actionCallback = result;

                } else {

                    Debug.Log("Tutorial Error: Multiple Providers - Action Callback - " + step.Type);

                }

            }

        }



        // Focus priority: a transform first, then a tile with a size, then a position with a size;
        // with none of these the arrow is hidden.
        if (focusTransform != null) {

            interactionButton.gameObject.SetActive(false);

            // The interaction button is deactivated and unhooked so only the focused target
            // carries the click handler.
            interactionButton.onClick.Remove(onClickFocusButton);



            //button

            UIButton button = focusTransform.GetComponent<UIButton>();



            // The previous focus button loses its handler before the new one is chosen.
            if (lastFocusButton != null) {

                isLastFocusButton = false;

                lastFocusButton.onClick.Remove(onClickFocusButton);

                lastFocusButton = null;

            }



            if (button != null) {

                // Removing first keeps the handler from being added twice to the same button.
                button.onClick.Remove(onClickFocusButton);



                //do not add event anymore because it can trigger after committed owned territory which change panel to territory owned panel

                if ((actionCallback == null || actionCallback.Value == false)) {

                    if (tutorial.TutorialId != TutorialId.TUT_LINEAR_MAIN || tutorial.LinearCurrentStep.Type != TutorialsLinearStepType.GOTO_PILLAR_PRIMA_NOUA) {

                        button.onClick.Add(onClickFocusButton);

                    }

                }



                // The button is tracked even when no handler is added, so later focus changes and
                // ActionCallback still find it.
                isLastFocusButton = true;

                lastFocusButton = button;

            }



            //full focus

            FocusArrowOn(focusTransform,

                arrowRotation == null ? 0f : arrowRotation.Value,

                arrowText == null ? string.Empty : arrowText,

                focusDelay == null ? DELAY_FOCUS : focusDelay.Value);

        } else {

            //custom focus

            if (focusTileCoordinateQr != null && focusSize != null) {

                // Tile focus needs a size; without one it falls back to a position focus or to
                // hiding the arrow.
                FocusArrowOn(focusTileCoordinateQr, focusSize.Value,

                    arrowRotation == null ? 0f : arrowRotation.Value,

                    arrowText == null ? string.Empty : arrowText,

                    focusDelay == null ? DELAY_FOCUS : focusDelay.Value);

            } else if (focusPosition != null && focusSize != null) {

                // Clears the followed transform so Update does not pull the arrow back to an
                // earlier target.
                delayTransform = null;

                FocusArrowOn(focusPosition.Value, focusSize.Value,

                    arrowRotation == null ? 0f : arrowRotation.Value,

                    arrowText == null ? string.Empty : arrowText,

                    focusDelay == null ? DELAY_FOCUS : focusDelay.Value);

            } else {

                // With no focus target, tracking is cleared and any pending delayed load is
                // cancelled so a late Invoke cannot show the arrow again.
                delayTransform = null;

                delayTileCoordinate = null;

                delayTrackPosition = Vector3.zero;



                CancelInvoke("LoadDelayFocusArrowOn");

                HideArrow();

            }

        }



        //contextual hints

        if (isHintsVisible != null) {

            if (isHintsVisible.Value) {

                bool isSameTutorialAndStep = false;



                // Hints are kept as they are when the same tutorial and step are already shown and
                // active, so repeated checks do not recreate the bubble.
                if (contextualHints != null &&

                    contextualHints.gameObject.activeSelf &&

                    lastHintsTutorialId == tutorial.TutorialId &&

                    lastHintsTutorialStep == step.Type) {

                    isSameTutorialAndStep = true;

                }



                if (!isSameTutorialAndStep) {

                    if (contextualHints != null) {

                        contextualHints.Hide();

                    }



                    // A fresh bubble is created under the panel root with its background hidden
                    // and no next-button handler yet.
                    contextualHints = UIContextualHints.CreateContextualHints();

                    contextualHints.transform.parent = root;

                    contextualHints.HideBackground(true);

                    contextualHints.OnShowNext = null;



                    //alignment

                    UIContextualHints.Alignment alignment = hintsAlignment == null ? UIContextualHints.Alignment.CENTER : hintsAlignment.Value;



                    //initialize character assets

                    _tutorialEvent.LinearTutorial = tutorial;

                    _tutorialEvent.TutorialId = tutorial.TutorialId;

                    _tutorialEvent.LinearTutorialStep = step;

                    _tutorialEvent.LinearStepType = step.Type;



                    // Asks listeners to prepare the character assets for this tutorial step before
                    // the text is shown.
                    _frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_INITIALIZE_ASSETS", _tutorialEvent);



                    //text

                    string text = step.Text;



                    //button

                    bool isButtonVisible = hintsButtonVisibility == null ? false : hintsButtonVisibility.Value;

                    // Defaults: no button, and a 0.3 second delay before the button appears.
                    float buttonDelay = hintsButtonDelay == null ? 0.3f : hintsButtonDelay.Value;



                    if (isButtonVisible) {

                        interactionButton.gameObject.SetActive(false);

                        interactionButton.onClick.Remove(onClickFocusButton);



                        // With a hints button, that button becomes the focus button and
                        // OnShowContextualHintsNext brings in the full-screen interaction button.
                        UIButton button = contextualHints.GetButton();



                        if (lastFocusButton != null) {

                            isLastFocusButton = false;

                            lastFocusButton.onClick.Remove(onClickFocusButton);

                            lastFocusButton = null;

                        }



                        if (button != null) {

                            button.onClick.Remove(onClickFocusButton);

                            button.onClick.Add(onClickFocusButton);



                            isLastFocusButton = true;

                            lastFocusButton = button;

                            // OnShowNext is set only when the bubble really has a button.
                            contextualHints.OnShowNext = OnShowContextualHintsNext;

                        }

                    }



                    // Reset to the default first so a stale custom position is never reused.
                    hintsPositionTransform.localPosition = hintsPositionDefaultTransform.localPosition;



                    //position

                    if (hintsPosition == null) {

                        isUseDefaultHintsPosition = true;



                        if (hintsMaxWidth == null) {

                            // Without a provider width the bubble is limited to a third of the
                            // screen width; for example 1920 gives 633.
                            contextualHints.ShowWithButton(alignment, text, isButtonVisible, buttonDelay, (int)(NGUIUtility.GetInstance().GetScreenSize().width * 0.33f));

                        } else {

                            contextualHints.ShowWithButton(alignment, text, isButtonVisible, buttonDelay, hintsMaxWidth.Value);

                        }



                        // The position the bubble actually took is recorded for Update.
                        hintsPositionTransform.localPosition = contextualHints.GetPosition();

                    } else {

                        // Custom mode makes Update pin the hints to the recorded position instead
                        // of the default one.
                        isUseDefaultHintsPosition = false;



                        Vector3 customPosition = hintsPosition.Value;

                        Vector3 defaultPosition = hintsPositionDefaultTransform.localPosition;



                        // float.MinValue or float.MaxValue on an axis means keep the default
                        // there. Example: custom (MaxValue, 100, 0) with default (-520, 290, 0)
                        // gives (-520, 100, 0).
                        if (customPosition.x == float.MinValue || customPosition.x == float.MaxValue) {

                            customPosition.x = defaultPosition.x;

                        }



                        if (customPosition.y == float.MinValue || customPosition.y == float.MaxValue) {

                            customPosition.y = defaultPosition.y;

                        }



                        if (customPosition.z == float.MinValue || customPosition.z == float.MaxValue) {

                            customPosition.z = defaultPosition.z;

                        }



                        if (hintsMaxWidth == null) {

                            contextualHints.ShowWithButton(customPosition, alignment, text, isButtonVisible, buttonDelay, (int)(NGUIUtility.GetInstance().GetScreenSize().width * 0.33f));

                        } else {

                            contextualHints.ShowWithButton(customPosition, alignment, text, isButtonVisible, buttonDelay, hintsMaxWidth.Value);

                        }



                        hintsPositionTransform.localPosition = contextualHints.GetPosition();

                    }

                }



                // Recorded whenever hints are meant to be visible, including when the existing
                // bubble was kept.
                lastHintsTutorialId = tutorial.TutorialId;

                lastHintsTutorialStep = tutorial.LinearCurrentStep.Type;

            } else {

                // An explicit false hides the bubble; a null answer leaves it as it was.
                if (contextualHints != null) {

                    contextualHints.Hide();

                }

            }

        }



        //progression

        if (tutorial.TutorialId == TutorialId.TUT_LINEAR_MAIN) {

            // A null answer leaves the progression's visibility unchanged.
            if (progressionVisibility != null) {

                if (progressionVisibility.Value) {

                    linearProgression.gameObject.SetActive(progressionVisibility.Value);

                } else {

                    linearProgression.gameObject.SetActive(false);

                }

            }

        } else {

            // Progression is only shown for the main linear tutorial.
            linearProgression.gameObject.SetActive(false);

        }



        // For tile focus the fake widget is sized to the focus and becomes the highlight target,
        // overriding any provider's highlight transform.
        if (delayTileCoordinate != null) {

            focusFakeWidget.width = (int)delaySize.width;

            focusFakeWidget.height = (int)delaySize.height;

            focusFakeTransform.gameObject.SetActive(true);



            highlightTransform = focusFakeTransform;

        } else {

            // Otherwise highlights are stopped and the fake widget is parked and deactivated.
            uiHighlighterProvider.StopHighlights();



            focusFakeTransform.localPosition = focusFakePositionDefault;

            focusFakeTransform.gameObject.SetActive(false);

        }



        //highlight

        if (highlightTransform != null) {

            UIWidget widget = highlightTransform.GetComponent<UIWidget>();



            if (widget != null) {

                // The highlighter receives only the target's own UIWidget; a target without one
                // gets no highlight.
                uiHighlighterProvider.HighlightWidgets(new UIWidget[] { widget }, 64);

            }

        } else {

            uiHighlighterProvider.StopHighlights();

        }



        //refresh components

        for (int i = 0; i < GetProviders().Count; i++) {

            // Providers get the current and previous step after all display changes are made.
            GetProviders()[i].OnChangeTutorialStep(tutorial.TutorialId, step, previousStep);

        }



        // The main tutorial always keeps the blockers on; other tutorials keep them only while
        // arrow, hints or progression are visible.
        if (tutorial.TutorialId == TutorialId.TUT_LINEAR_MAIN) {

            blockers.gameObject.SetActive(true);

        } else {

            blockers.gameObject.SetActive(IsShowingComponents());

        }





        // Order matters: root first, then the arrow panel above it, then flagged popups above
        // both.
        NGUITools.BringForward(root.gameObject);

        NGUITools.BringForward(arrowPanelTransform.gameObject);



        // Popups marked to sit above the tutorial are raised now and again after DELAY_FOCUS.
        PopupsBringForward();

    }



    /// <summary>
    /// True if the arrow, the hint bubble or the linear progression is active.
    /// </summary>
    public bool IsShowingComponents()

    {

        bool isOn = (arrowTransform.gameObject.activeSelf || (contextualHints != null && contextualHints.gameObject.activeSelf || linearProgression.gameObject.activeSelf));



        return isOn;

    }



    /// <summary>
    /// Shows the full-screen interaction button wired to the focus handler, so a touch anywhere can
    /// complete the step.
    /// </summary>
    public void OnShowContextualHintsNext(UIContextualHints contextualHints)

    {

        interactionButton.gameObject.SetActive(true);

        interactionButton.onClick.Remove(onClickFocusButton);

        interactionButton.onClick.Add(onClickFocusButton);



        NGUITools.BringForward(interactionButton.gameObject);



        // The bring-forward is repeated once DELAY_FOCUS seconds later, so anything raised in
        // between ends below the button.
        CancelInvoke("OnCheckContextualHintsNext");

        Invoke("OnCheckContextualHintsNext", DELAY_FOCUS);

    }



    /// <summary>
    /// Target of the delayed Invoke above.
    /// </summary>
    public void OnCheckContextualHintsNext()

    {

        NGUITools.BringForward(interactionButton.gameObject);

    }



    /// <summary>
    /// Hides arrow, hints, progression and highlights. The main tutorial keeps a fully closed
    /// blocker; other tutorials drop the blockers.
    /// </summary>
    private void HideAll()

    {

        HideArrow();



        if (contextualHints != null) {

            contextualHints.gameObject.SetActive(false);

        }



        if (linearProgression != null) {

            linearProgression.gameObject.SetActive(false);

        }



        uiHighlighterProvider.StopHighlights();



        // A zero size at the origin makes the blockers overlap and cover the whole screen.
        if (IsTutorial(TutorialId.TUT_LINEAR_MAIN)) {

            BlockExceptArea(Vector3.zero, Size.Zero());

        } else {

            blockers.gameObject.SetActive(false);

        }

    }



    /// <summary>
    /// Moves the visible arrow and the blocker hole to a new position without changing sprite,
    /// rotation, text or tween; does nothing while the arrow is hidden.
    /// </summary>
    private void RefreshFocusArrowPosition(Vector3 worldPosition, Size size)

    {

        if (!arrowTransform.gameObject.activeSelf)

        {

            return;

        }



        // Uses the NGUI camera for every focus kind, including tiles.
        Camera camera = NGUIUtility.GetInstance().GetCamera();



        Vector3 wordToNGUIPoint = NGUIUtility.GetInstance().GetWorldToNGUIPoint(worldPosition, camera);



        arrowTransform.localPosition = wordToNGUIPoint;



        BlockExceptArea(wordToNGUIPoint, size);

    }



    /// <summary>
    /// Asks the providers again for arrow text and updates the label, keeping the black colour
    /// markup.
    /// </summary>
    public void RefreshFocusArrowText()

    {

        if (!arrowTransform.gameObject.activeSelf)

        {

            return;

        }



        string arrowText = null;



        // Assumes a running tutorial with a current step; callers in this class reach it only
        // after IsTutorial() has passed.
        ITutorialLinearProvider tutorial = _tutorialManager.RunningTutorial;

        ITutorialLinearStep step = tutorial.LinearCurrentStep;



        for (int i = 0; i < GetProviders().Count; i++)

        {

            TutorialPanelProvider provider = GetProviders()[i];



            string result = provider.GetArrowText(tutorial.TutorialId, step);



            if (result != null)

            {

                if (arrowText == null)

                {

                    arrowText = result;

                }

                else

                {

                    Debug.Log("Tutorial Error: Multiple Providers - Focus Arrow Text - " + step.Type);

                }

            }

        }



        // A null answer clears the text while keeping the markup.
        arrowLabel.text = "[000000]" + (arrowText == null ? string.Empty : arrowText) + "[-]";

    }



    /// <summary>
    /// Completes the current step on a click of the focused button, unless the tutorial is not
    /// running, no focus button is tracked or a provider reports the conditions unmet.
    /// </summary>
    public void OnClickFocusButton()

    {

        if (!IsTutorial())

        {

            return;

        }



        // Only handled while a focus button is registered for the step; this also gates
        // ActionCallback and OnTouchInteraction.
        if (!isLastFocusButton)

        {

            return;

        }



        // Refreshed before the checks so the label reflects the current state even when the click
        // is rejected.
        RefreshFocusArrowText();



        ITutorialLinearProvider tutorial = _tutorialManager.RunningTutorial;

        if (tutorial == null)

        {

            return;

        }



        ITutorialLinearStep step = tutorial.LinearCurrentStep;

        if (step == null)

        {

            return;

        }



        bool? meetConditions = null;



        for (int i = 0; i < GetProviders().Count; i++)

        {

            TutorialPanelProvider provider = GetProviders()[i];



            bool? result = provider.GetMeetConditions(tutorial.TutorialId, step);



            if (result != null)

            {

                if (meetConditions == null)

                {

                    meetConditions = result;

                }

                else

                {

                    Debug.Log("Tutorial Error: Multiple Providers - Meet Conditions - " + step.Type);

                }

            }

        }



        // An explicit false ignores the click and leaves all state as it was; no answer counts as
        // met.
        if (meetConditions != null && !meetConditions.Value)

        {

            return;

        }



        // Closes the screen completely until the next step sets up a new focus area.
        BlockExceptArea(Vector3.zero, Size.Zero());



        interactionButton.gameObject.SetActive(false);

        interactionButton.onClick.Remove(onClickFocusButton);



        // The button is unhooked before completing so a second click cannot complete the next step
        // too.
        if (lastFocusButton != null)

        {

            isLastFocusButton = false;

            lastFocusButton.onClick.Remove(onClickFocusButton);

            lastFocusButton = null;

        }



        // Every step dispatches completion except FROM_HEIGHT_5_DO_ME_A_FAVOR during the main
        // tutorial.
        if (!IsTutorial(TutorialId.TUT_LINEAR_MAIN) || tutorial.LinearCurrentStep.Type != TutorialsLinearStepType.FROM_HEIGHT_5_DO_ME_A_FAVOR)

        {

            _tutorialEvent.TutorialId = tutorial.TutorialId;

            _tutorialEvent.LinearStepType = step.Type;



            _frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", _tutorialEvent);

        }



        if (IsTutorial(TutorialId.TUT_LINEAR_MAIN))

        {

            // These two favour steps hide everything; other main steps hide only the arrow and
            // keep the closed blockers.
            if (step.Type == TutorialsLinearStepType.FROM_HEIGHT_5_DO_ME_A_FAVOR || step.Type == TutorialsLinearStepType.FROM_HEIGHT_5_DO_ME_A_FAVOR_2)

            {

                HideAll();

            }

            else

            {

                HideArrow();

            }

        }

        else

        {

            HideAll();

        }

    }



    /// <summary>
    /// Outcome of an external action for a step whose button was left unhooked: ignored unless id
    /// and step match the current step; true counts as a click, false runs OnRestore.
    /// </summary>
    public void ActionCallback(TutorialId? id, TutorialsLinearStepType? step, bool result)

    {

        if (id == null || step == null)

        {

            return;

        }



        ITutorialLinearProvider tutorial = _tutorialManager.RunningTutorial;

        if (tutorial == null)

        {

            return;

        }



        ITutorialLinearStep currentStep = tutorial.LinearCurrentStep;

        if (currentStep == null)

        {

            return;

        }



        // The id and step must match the current step so a late result cannot act on a newer step.
        if (id.Value == tutorial.TutorialId && step.Value == currentStep.Type)

        {

            if (result)

            {

                OnClickFocusButton();

            }

            else

            {

                OnRestore();

            }

        }



    }



    /// <summary>
    /// Only acts during the main tutorial on FIGHT_VERIFY_MISSION_END_2, where it shows the occupy
    /// flow again for the tutorial territory.
    /// </summary>
    public void OnRestore()

    {

        if (!IsTutorial(TutorialId.TUT_LINEAR_MAIN))

        {

            return;

        }



        ITutorialLinearProvider tutorial = _tutorialManager.RunningTutorial;

        if (tutorial == null)

        {

            return;

        }



        ITutorialLinearStep step = tutorial.LinearCurrentStep;

        if (step == null)

        {

            return;

        }



        if (step.Type == TutorialsLinearStepType.FIGHT_VERIFY_MISSION_END_2)

        {

            ITileCoordQr linearTutorialTerrQr = _mapProvider.LinearTutorialTerrQr;



            ITerritory territory = _mapProvider.GetTerritory(linearTutorialTerrQr.id);

            if (territory != null)

            {

                // The MapFlowUI component is fetched from the map UI managers at this point.
                MapFlowUI mapFlowUI = MapManagerProvider.MapUIManagers.GetComponent<MapFlowUI>();

                mapFlowUI.ShowOccupy(territory);

            }

        }

    }



    /// <summary>
    /// Treats a touch as a click only for the two quest steps named below.
    /// </summary>
    public void OnTouchInteraction()

    {

        if (!IsTutorial())

        {

            return;

        }



        ITutorialLinearProvider tutorial = _tutorialManager.RunningTutorial;

        if (tutorial == null)

        {

            return;

        }



        ITutorialLinearStep step = tutorial.LinearCurrentStep;

        if (step == null)

        {

            return;

        }



        if (tutorial.TutorialId == TutorialId.TUT_EVT_QUESTS && step.Type == TutorialsLinearStepType.EVT_QUESTS_TOUCH_QUEST_1)

        {

            OnClickFocusButton();

        }

        else if (tutorial.TutorialId == TutorialId.TUT_EVT_QUESTS_DAILY && step.Type == TutorialsLinearStepType.EVT_QUESTS_DAILY_3)

        {

            OnClickFocusButton();

        }

    }



    /// <summary>
    /// Territory selection listener: when the tutorial territory is selected during the main
    /// tutorial it closes the screen and, for the selection steps, completes the step.
    /// </summary>
    public void OnChangeSelectedTerritory(IEventData data)

    {

        if (!IsTutorial())

        {

            return;

        }



        ITerritory selectedTerritory = _mapProvider.SelectedTerritory;

        ITileCoordQr linearTutorialTerrQr = _mapProvider.LinearTutorialTerrQr;



        // Nothing happens without both a selected territory and a tutorial territory, or when
        // their ids differ.
        if (selectedTerritory == null || linearTutorialTerrQr == null)

        {

            return;

        }



        if (selectedTerritory.TerritoryId != linearTutorialTerrQr.id)

        {

            return;

        }



        ITutorialLinearProvider tutorial = _tutorialManager.RunningTutorial;



        if (tutorial == null || tutorial.TutorialId != TutorialId.TUT_LINEAR_MAIN)

        {

            return;

        }



        // Any matching selection during the main tutorial closes the screen, even on steps that
        // are not completed here.
        BlockExceptArea(Vector3.zero, Size.Zero());



        ITutorialLinearStep step = tutorial.LinearCurrentStep;



        if (step.Type == TutorialsLinearStepType.FROM_HEIGHT_4_TO_5 ||

            step.Type == TutorialsLinearStepType.LINEARIZED_PROGRESSION_RETURN_FROM_VISIT ||

            step.Type == TutorialsLinearStepType.GOTO_PILLAR_PRIMA_NOUA_RETURN_FROM_VISIT)

        {

            if (contextualHints != null)

            {

                // If the focus button is the bubble's own button, the bubble belongs to this step
                // and everything is hidden.
                if (lastFocusButton == contextualHints.GetButton())

                {

                    HideAll();

                }

            }



            if (lastFocusButton != null)

            {

                isLastFocusButton = false;

                lastFocusButton.onClick.Remove(onClickFocusButton);

                lastFocusButton = null;

            }



            _tutorialEvent.TutorialId = tutorial.TutorialId;

            _tutorialEvent.LinearStepType = step.Type;



            // Same completion as in OnSwitchLinearTutorialSteps, triggered here by the selection
            // event instead of by a refresh.
            _frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_LINEAR_SET_STEP_COMPLETE", _tutorialEvent);

        }



        // Runs for every matching selection during the main tutorial, whether or not the step was
        // completed.
        HideArrow();

    }



    #region Check Event



    /// <summary>
    /// Static entry point that refreshes the panel without registering a provider or sending a tag.
    /// </summary>
    public static void Check()

    {

        Check(null, null);

    }



    /// <summary>
    /// Registers the provider, optionally announces a tagged tutorial start, then refreshes the
    /// panel if a tutorial is running.
    /// </summary>
    public static void Check(TutorialPanelProvider provider, string tag = null)

    {

        // Without a tutorial manager it returns before registering the provider, so the provider
        // has to call Check again later.
        if (_tutorialManager == null) {

            return;

        }



        if (provider != null) {

            TutorialPanel.AddProvider(provider);

        }



        // A tag is written into the shared event and dispatched as a start request before the
        // running check below.
        if (tag != null) {

            _tutorialEvent.Tag = tag;



            _frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_EVENT_TUTORIAL_START", _tutorialEvent);

        }



        // The panel is created only when some tutorial is running.
        if (!TutorialPanel.IsTutorial()) {

            return;

        }



        // While the player is in the comm room, refreshes are skipped unless the daily reward or
        // ZNA tutorial is running.
        if (IsTutorial(TutorialId.TUT_EVT_DAILY_REWARD) == false && IsTutorial(TutorialId.TUT_EVT_ZNA) == false) {

            if (Soldera.CommRoom.CommRoom.instance != null && Soldera.CommRoom.CommRoom.instance.inCommRoom) {

                return;

            }

        }



        // May instantiate the panel; returns null after application quit.
        TutorialPanel panel = TutorialPanel.GetInstance();



        if (panel != null) {

            panel.OnCheck();

        }

    }



    public void OnCheck()

    {

        OnChangeTutorial();

    }



    #endregion



    /// <summary>
    /// Cancels pending invokes, unregisters every listener added in Awake and clears static hooks
    /// and caches so a new panel starts clean.
    /// </summary>
    public void OnDestroy()

    {

        CancelInvoke("OnChangeTutorial");

        CancelInvoke("OnPopupsBringForward");

        CancelInvoke("OnCheckContextualHintsNext");



        // Removed so the managers no longer call this destroyed instance.
        BubbleManager.GetInstance().RemoveListener(this);

        PopupManager.GetInstance().RemoveListener(this);



        lastFocusButton = null;

        isLastFocusButton = false;



        // The null checks go through the lazy accessors, which fetch the services first if the
        // cache is empty.
        if (_mapProvider != null)

        {

            _mapProvider.RemoveEventListener("EVT_MAP_TERRITORY_SELECTED_CHANGED", OnChangeSelectedTerritory);

            __mapProvider = null;

        }



        if (_tutorialManager != null)

        {

            _tutorialManager.RemoveEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", OnChangeLinearTutorialStep);

            __tutorialManager = null;

        }

        __frontDispatcher = null;



        // Static state is reset here, so OnRewards has to be assigned again for a new panel.
        OnRewards = null;

        TutorialPanel.instance = null;



        Debug.Log("TutorialPanel - OnDestroy");

    }



    #region Bubble Listener



    /// <summary>
    /// Bubble and popup callbacks re-raise the tutorial layer only while a tutorial is running,
    /// keeping it above new UI.
    /// </summary>
    public void OnDidAppearBubble(Bubble bubble)

    {

        if (!TutorialPanel.IsTutorial())

        {

            return;

        }



        NGUITools.BringForward(root.gameObject);

    }



    public void OnWillAppearBubble(Bubble bubble)

    {

        if (!TutorialPanel.IsTutorial())

        {

            return;

        }



        NGUITools.BringForward(root.gameObject);

    }



    public void OnDidDisappearBubble(Bubble bubble)

    {

        if (!TutorialPanel.IsTutorial())

        {

            return;

        }



        NGUITools.BringForward(root.gameObject);

    }



    public void OnWillDisappearBubble(Bubble bubble)

    {

        if (!TutorialPanel.IsTutorial())

        {

            return;

        }



        NGUITools.BringForward(root.gameObject);

    }



    #endregion



    #region Popup Listener



    /// <summary>
    /// On popup appearance the root goes up first and flagged popups are then raised above it.
    /// </summary>
    public void OnAppearPopup(Popup popup)

    {

        if (!TutorialPanel.IsTutorial())

        {

            return;

        }



        NGUITools.BringForward(root.gameObject);

        // Flagged popups are raised now and again after DELAY_FOCUS.
        PopupsBringForward();

    }



    public void OnDisappearPopup(Popup popup)

    {

        if (!TutorialPanel.IsTutorial())

        {

            return;

        }



        NGUITools.BringForward(root.gameObject);

    }



    /// <summary>
    /// Raises flagged popups immediately and schedules one repeat; cancelling first keeps a single
    /// pending repeat.
    /// </summary>
    private void PopupsBringForward()

    {

        OnPopupsBringForward();



        CancelInvoke("OnPopupsBringForward");

        Invoke("OnPopupsBringForward", DELAY_FOCUS);

    }



    /// <summary>
    /// Popups flagged isBringAboveTutorial are raised in list order, so later popups end on top.
    /// </summary>
    private void OnPopupsBringForward()

    {

        for (int i = 0; i < PopupManager.GetInstance().GetPopups().Count; i++)

        {

            Popup popup = PopupManager.GetInstance().GetPopups()[i];



            if (popup.isBringAboveTutorial)

            {

                NGUITools.BringForward(popup.gameObject);

            }

        }

    }



    #endregion



    #region Providers



    /// <summary>
    /// Returns the live shared list; changes made through it affect every panel.
    /// </summary>
    public static List<TutorialPanelProvider> GetProviders()

    {

        return TutorialPanel.providers;

    }



    /// <summary>
    /// Duplicates are ignored, so repeated Check calls with the same provider register it once.
    /// </summary>
    public static void AddProvider(TutorialPanelProvider provider)

    {

        if (providers.Contains(provider))

        {

            return;

        }



        providers.Add(provider);

    }



    /// <summary>
    /// Removes the provider if present; the current display is not refreshed.
    /// </summary>
    public static void RemoveProvider(TutorialPanelProvider provider)

    {

        providers.Remove(provider);

    }



    /// <summary>
    /// Equivalent to Dispose's clean step without destroying the panel.
    /// </summary>
    public static void RemoveAllProviders()

    {

        providers.Clear();

    }



    #endregion

}
