/*
 * Draws the main linear tutorial's progress bar, its section markers and the final rewards button.
 * Awake caches the child transforms, links each of five tutorial sections to its marker, and
 * subscribes to step changes while the tutorial is unfinished. OnShowLinearTutorial sets the bar
 * width from the marker positions and the current step, then OnCheckSections switches each marker
 * between icon and check and shows the current section's title. Touching the rewards button raises
 * OnRewards, but only during the REWARDS_BUTTON step.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core;

using SOLDERA.Primitive;
using SOLDERA.Tutorial;
using SOLDERA.Utility;
using Shop;

using Object = UnityEngine.Object;
using TutorialId = SOLDERA.Tutorial.TutorialId;

public class TutorialLinearProgression : MonoBehaviour
{
    // CALLBACK ------------
    public delegate void Callback(TutorialLinearProgression tutorialLinearProgression);

    // PUBLIC
    public Callback OnRewards;

    // PRIVATE
    private Transform root;
    private Transform contentTransform;
    private UIWidget progressWidget;
    private Transform sectionsTransform;
    private Transform contentSectionsTransform;
    private Transform scoutContentSectionsTransform;
    private Transform attackContentSectionsTransform;
    private Transform buildingContentSectionsTransform;
    private Transform vehicleContentSectionsTransform;
    private Transform rewardsContentSectionsTransform;
    private Transform rewardsContentSectionsButton;
    private GameObject fxRays;

    /// <summary>
    /// Cached lazily by the accessors below rather than set up front.
    /// </summary>
    private Plugin __plugin;
    private ITutorialManager __tutorialManager;

    /// <summary>
    /// Allowed bar width; max becomes the progress widget's width in Awake, and ShowProgress clamps
    /// every value to it.
    /// </summary>
    private MinMax progressRange = MinMax.With(0.0f, 0.0f);
    /// <summary>
    /// Links each tutorial section to its marker transform; it stays empty once the tutorial is
    /// complete.
    /// </summary>
    private IDictionary<ITutorialLinearSection, Transform> sectionTransformDictionary = new Dictionary<ITutorialLinearSection, Transform>();

    // ACCESSORS -----------
    private Plugin _plugin
    {
        get
        {
            // Compared as UnityEngine.Object so that a destroyed plugin counts as null and the
            // instance is fetched again.
            if ((Object)null != (Object)__plugin)
            {
                return __plugin;
            }
            return __plugin = Plugin.Instance;
        }
    }
    private ITutorialManager _tutorialManager
    {
        get
        {
            if (__tutorialManager != null)
            {
                return __tutorialManager;
            }
            return __tutorialManager = _plugin.GetGameActor<ITutorialManager>();
        }
    }

    // UNITY FUNCTIONS -----
    public void Awake()
    {
        // HIERARCHY --------
        root = gameObject.transform;
        contentTransform = root.FindChild("Content");

        // PROGRESS ---------
        progressWidget = contentTransform.FindChild("Progress").GetComponent<UIWidget>();
        // The widget's width when the UI is built is taken as the full bar.
        progressRange.max = progressWidget.width;

        // SECTIONS --------
        sectionsTransform = contentTransform.FindChild("Sections");
        contentSectionsTransform = sectionsTransform.FindChild("Content");
        scoutContentSectionsTransform = contentSectionsTransform.FindChild("Scout");
        attackContentSectionsTransform = contentSectionsTransform.FindChild("Attack");
        buildingContentSectionsTransform = contentSectionsTransform.FindChild("Building");
        vehicleContentSectionsTransform = contentSectionsTransform.FindChild("Vehicle");
        rewardsContentSectionsTransform = contentSectionsTransform.FindChild("Rewards"); // SECTION REWARDS
        rewardsContentSectionsButton = rewardsContentSectionsTransform.FindChild("Button");
        fxRays = rewardsContentSectionsTransform.FindChild("FxRays").gameObject;
        
        // IS TUTORIAL COMPLETE?
        ITutorialLinearProvider tutorial = _tutorialManager.GetTutorial(TutorialId.TUT_LINEAR_MAIN);
        // Markers and the step listener are only set up for an unfinished tutorial; a finished one
        // just shows a full bar.
        if (!tutorial.LinearIsComplete)
        {
            // DICTIONARY -------
            sectionTransformDictionary.Add(tutorial.LinearGetSection(TutorialsLinearSectionType.SCOUT), scoutContentSectionsTransform);
            sectionTransformDictionary.Add(tutorial.LinearGetSection(TutorialsLinearSectionType.ATTACK), attackContentSectionsTransform);
            sectionTransformDictionary.Add(tutorial.LinearGetSection(TutorialsLinearSectionType.BUILDING), buildingContentSectionsTransform);
            sectionTransformDictionary.Add(tutorial.LinearGetSection(TutorialsLinearSectionType.VEHICLE), vehicleContentSectionsTransform);
            sectionTransformDictionary.Add(tutorial.LinearGetSection(TutorialsLinearSectionType.REWARDS), rewardsContentSectionsTransform);
            
            // LISTENERS --------
            _tutorialManager.AddEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", OnChangeLinearTutorialStep);
        }

        // PREPARE ----------
        OnShowLinearTutorial(false);
    }
    public void Start()
    {
    }

    // PUBLIC FUNCTIONS ----
    public MinMax GetProgressRange()
    {
        return progressRange;
    }
    public void ShowProgress(float value, bool animation)
    {
        // LIMITS -----------
        if (value < progressRange.min)
        {
            // With a range of 0 to 400, a value of 450 becomes 400 and -10 becomes 0; the result
            // is then cut to an int.
            value = progressRange.min;
        }
        else if (value > progressRange.max)
        {
            value = progressRange.max;
        }

        // UPDATE -----------
        progressWidget.width = (int)value;
    }
    public int GetMaxGlobalIndex()
    {
        var tutorial = _tutorialManager.GetTutorial(TutorialId.TUT_LINEAR_MAIN);
        var steps = tutorial.GetLinearSteps();
        // Starts at 0, so it stays 0 if there are no steps.
        int maxGlobalIndex = 0;
        while(steps.MoveNext())
        {
            if (steps.Current.IndexInGlobal > maxGlobalIndex)
                maxGlobalIndex = steps.Current.IndexInGlobal;
        }

        return maxGlobalIndex;
    }

    // EVENTS --------------
    public void OnChangeLinearTutorialStep()
    {
        OnShowLinearTutorial(true);
    }

    // PRIVATE FUNCTIONS ---
    public void OnShowLinearTutorial(bool animation)
    {
        ITutorialLinearProvider tutorial = _tutorialManager.GetTutorial(TutorialId.TUT_LINEAR_MAIN);
        if (tutorial.LinearIsComplete == true)
        {
            // A finished tutorial fills the bar to its full width.
            ShowProgress(GetProgressRange().max, animation);
            OnCheckSections();

        } else
        {
            // This local range is separate from the field, so ShowProgress still clamps to the
            // range set in Awake.
            MinMax progressRange = MinMax.With(0.0f, 0.0f);

            ITutorialLinearStep stepCurrent = tutorial.LinearCurrentStep;
            ITutorialLinearSection section = stepCurrent.Section;

            // The first section starts at 0; every later one starts at the right edge of the
            // previous section's marker.
            if (section.Index > 0)
            {
                ITutorialLinearSection sectionPrevious = _tutorialManager.LinearGetSection(section.Index - 1);
                if (sectionPrevious != null)
                {
                    Transform sectionPreviousTrans =sectionTransformDictionary[sectionPrevious];
                    Boundary sectionPreviousBoundary = NGUIUtility.GetInstance().GetWidgetBoundary(sectionPreviousTrans);
                    progressRange.min = sectionPreviousBoundary.right;

                }
            }

            Transform sectionTransform = sectionTransformDictionary[section];
            Boundary sectionBoundary = NGUIUtility.GetInstance().GetWidgetBoundary(sectionTransform);
            float newWidth = 0.0f;
            if (section.Type == TutorialsLinearSectionType.REWARDS)
            {
                progressRange.max = sectionBoundary.right;
                // In the rewards section the bar runs all the way to the right edge of its marker.
                newWidth = progressRange.min + progressRange.GetDifference();

            } else
            {
                progressRange.max = sectionBoundary.left;
                // Reaches the left edge of the section marker on the last step: with min 120, left
                // edge 300, StepsCount 5 and IndexInSection 2, the width is 120 + 180 * 2 / 4 =
                // 210.
                newWidth = progressRange.min + (progressRange.GetDifference() * ((float)stepCurrent.IndexInSection / (section.StepsCount - 1)));
            }
            ShowProgress(newWidth, animation);
            OnCheckSections();
        }
    }

    public void OnCheckSections()
    {
        // PROGRESS ---------
        var tutorial = _tutorialManager.GetTutorial(TutorialId.TUT_LINEAR_MAIN);

        IEnumerator<ITutorialLinearSection> sections = sectionTransformDictionary.Keys.GetEnumerator();
        while (sections.MoveNext() == true)
        {
            ITutorialLinearSection section = sections.Current;
            Transform sectionTransform = sectionTransformDictionary[section];

            // skip last one
            if (section.Type != TutorialsLinearSectionType.REWARDS)
            {
                Transform iconTrans = sectionTransform.FindChild("Icon");
                Transform checkTrans = sectionTransform.FindChild("Check");
                Transform titleTrans = sectionTransform.FindChild("Title");

                // True once the whole tutorial or this section is complete, which shows the check
                // in place of the icon.
                bool inProgress = _tutorialManager.LinearIsComplete || section.IsComplete;
                iconTrans.gameObject.SetActive(!inProgress);
                checkTrans.gameObject.SetActive(inProgress);
                // Only the current section shows its title, and its text goes to the first label
                // under Title, hidden labels included.
                if (tutorial.LinearCurrentSection != null && tutorial.LinearCurrentSection == section)
                {
                    titleTrans.gameObject.SetActive(true);

                    UILabel[] labels = titleTrans.GetComponentsInChildren<UILabel>(true);
                    labels[0].text = section.Text;

                } else
                {
                    titleTrans.gameObject.SetActive(false);
                }    
            }
        }
    }

    public Transform GetRewardsButton()
    {
        return rewardsContentSectionsButton;
    }
    public void OnTouchRewards(Transform transform)
    {
        // Touches are ignored unless the tutorial is waiting on the rewards button.
        if (TutorialPanel.GetTutorialManager().LinearCurrentStep.Type != TutorialsLinearStepType.REWARDS_BUTTON)
        {
            return;
        }
        // CALLBACK ---------
        if (OnRewards != null)
        {
            OnRewards(this);
        }

        // TOOLS ------------
        fxRays.SetActive(false);
        rewardsContentSectionsButton.gameObject.SetActive(false);
    }

    public void OnDestroy()
    {
        _tutorialManager.RemoveEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", OnChangeLinearTutorialStep);
    }
}
