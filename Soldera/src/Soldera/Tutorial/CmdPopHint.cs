/*
 * Shows contextual hint popups one at a time in response to ContextualHintEvent data, skipping any
 * hint the hint manager reports as already seen. The constructor fills per-hint lookup tables
 * keyed by hint id: placement, fallback text, format arguments and an action to run when the hint
 * closes. HandleEvent picks from these tables, localizes the text and opens the popup, then hands
 * the tap to OnNext. currentHintID is the state both methods share: it is set when a popup opens
 * and blocks every later request until OnNext marks the hint seen, runs its close action and
 * clears it.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using Com.NordeVo.Localization;
using Leaderboard;
using SOLDERA.Map;
using System.Collections.Generic;
using UnityEngine;
using SOLDERA.Map.Managers;

namespace SOLDERA.Tutorial
{
    public class CmdPopHint : BasicController
    {

        /// <summary>
        /// Actions run in OnNext when the matching hint is dismissed; hints with no entry run
        /// nothing on close.
        /// </summary>
        Dictionary<string, HintCloseCallback> hintCloseEvent = new Dictionary<string, HintCloseCallback>();
        /// <summary>
        /// Fallback texts passed to the localizer; ids not listed here fall back to the generic
        /// line in HandleEvent.
        /// </summary>
        Dictionary<string, string> defaultTexts = new Dictionary<string, string>();
        /// <summary>
        /// Format arguments for localized texts that contain placeholders; only the secured-zone
        /// congratulation has one, filled with the league minimum.
        /// </summary>
        Dictionary<string, string[]> injectParams = new Dictionary<string, string[]>();
        /// <summary>
        /// Popup placement per hint id; ids not listed here default to Right.
        /// </summary>
        Dictionary<string, UIContextualHints.Alignment> alignements = new Dictionary<string, UIContextualHints.Alignment>();


        delegate void HintCloseCallback();

        ILeaderboardDataProvider _leaderBoardProvider;
        ILocalizer _localizer;
        IContextualHintManager _contextualHintManager;

        /// <summary>
        /// Id of the hint currently on screen, or null when none is shown; it works as a lock so
        /// that two hints never overlap.
        /// </summary>
        string currentHintID;

        /// <summary>
        /// Read from the leaderboard provider only once, in the constructor, so injectParams keeps
        /// that value even if the provider's value changes later.
        /// </summary>
        int minTerritorySizeForLeague;
        public CmdPopHint(IContextualHintManager contextualHintManager, ILocalizer localizer, ILeaderboardDataProvider i_leaderboardProvider)
        {
            _localizer = localizer;
            _contextualHintManager = contextualHintManager;

            _leaderBoardProvider = i_leaderboardProvider;
            minTerritorySizeForLeague = _leaderBoardProvider.MinTerritoryCoutForLeague;

            defaultTexts.Add("CONTEXTUAL_HINT_WELCOME_HQ", "Here is your mobile HQ. All those vehicles are yours and follow you wherever you go. You can improve your HQ by building new vehicles and upgrading them. But for now let’s go back to the Map to see what’s going on around you.");
            defaultTexts.Add("CONTEXTUAL_HINT_TAP_TO_SCOUT", "First thing first, you have to find \n out what’s around.Tap a zone in your \n visibility range to scout it.");
            defaultTexts.Add("CONTEXTUAL_HINT_RECRUIT_TROOPS", "Let’s recruit the troops you will send to battle.");
            defaultTexts.Add("CONTEXTUAL_HINT_RECRUIT_TROOPS_TROOPS", "Recruit Soldiers and \n send them to the battle.");
            defaultTexts.Add("CONTEXTUAL_HINT_BUILD_BUILDING_MAP", "You have secured 1 zone\n which is now part of your territory. \n Tap a secured zone to build an outpost \n in order to protect your territory.");
            defaultTexts.Add("CONTEXTUAL_HINT_ACTIVATE_BUILDING_MAP", "Your outpost is ready. It can help you protect your territory \n but to do so you \n have recruit troops to activate it. Tap your outpost and recruit.");
            defaultTexts.Add("CONTEXTUAL_HINT_ACTIVATE_BUILDING_TROOPS", "Recruit Soldiers and \n confirm to activate your outpost.");
            defaultTexts.Add("CONTEXTUAL_HINT_CHECK_MISSIONS", "Your outpost is now activated and you can see its protection range. \n You know all the basics. From now on you can find more \n to do in your missions list.");
            defaultTexts.Add("CONTEXTUAL_HINT_CONGRATS_SECURED_ZONE", "Well done! You have now {0} secured zone !\n Your territory size is big enough for you \n to enter the leaderboards.");
            defaultTexts.Add("CONTEXTUAL_HINT_BUILDING_PANEL_MAP", "In here you can manage all your buildings,\n recruit to consolidate them \n and achieve builngs’ tasks to earn \n some extra resources.");
            defaultTexts.Add("CONTEXTUAL_HINT_LEADERBOARD_MAP", "Do you want to be a leader? This the place to be!\n Find out who are the most powerful \n fighters in the world, around you or at the same grade.");
            defaultTexts.Add("CONTEXTUAL_HINT_NEST_MAP", "Wow be careful! You’ve found your first zombie nest ! \n You have to defeat it multiple times to \n weaken it and eventually destroy it.\n If you don’t it will attack you back!");
            
            alignements.Add("CONTEXTUAL_HINT_WELCOME_HQ", UIContextualHints.Alignment.Right);
            alignements.Add("CONTEXTUAL_HINT_TAP_TO_SCOUT", UIContextualHints.Alignment.Right);
            alignements.Add("CONTEXTUAL_HINT_RECRUIT_TROOPS", UIContextualHints.Alignment.Right);
            alignements.Add("CONTEXTUAL_HINT_RECRUIT_TROOPS_TROOPS", UIContextualHints.Alignment.Bottom);
            alignements.Add("CONTEXTUAL_HINT_BUILD_BUILDING_MAP", UIContextualHints.Alignment.Bottom);
            alignements.Add("CONTEXTUAL_HINT_ACTIVATE_BUILDING_MAP", UIContextualHints.Alignment.Right);
            alignements.Add("CONTEXTUAL_HINT_ACTIVATE_BUILDING_TROOPS", UIContextualHints.Alignment.Bottom);
            alignements.Add("CONTEXTUAL_HINT_CHECK_MISSIONS", UIContextualHints.Alignment.Right);
            alignements.Add("CONTEXTUAL_HINT_CONGRATS_SECURED_ZONE", UIContextualHints.Alignment.Right);
            alignements.Add("CONTEXTUAL_HINT_BUILDING_PANEL_MAP", UIContextualHints.Alignment.Right);
            alignements.Add("CONTEXTUAL_HINT_LEADERBOARD_MAP", UIContextualHints.Alignment.Right);
            alignements.Add("CONTEXTUAL_HINT_NEST_MAP", UIContextualHints.Alignment.Right);
            

            // If the league minimum were 5, "{0}" in the congratulation becomes "5", giving "You
            // have now 5 secured zone !".
            injectParams.Add("CONTEXTUAL_HINT_CONGRATS_SECURED_ZONE", new string[] { minTerritorySizeForLeague.ToString() });

            // Closing the missions hint highlights the quests button, and closing the
            // congratulation hint highlights the leaderboard button.
            hintCloseEvent.Add("CONTEXTUAL_HINT_CHECK_MISSIONS", hightlightQuestsButton);
            hintCloseEvent.Add("CONTEXTUAL_HINT_CONGRATS_SECURED_ZONE", highlightLeaderboardButton);
            
        }

        /// <summary>
        /// Returns without doing anything for null data, data that is not a ContextualHintEvent, a
        /// request made while another hint is open, or a hint already seen. Such requests are
        /// dropped, not queued. Otherwise it records the id, builds and shows the popup, plays the
        /// notification sound and wires the tap to OnNext.
        /// </summary>
        public override void HandleEvent(string eventType, IEventData data)
        {
           
            if (data == null)
			{
				return;
			}
			
			if ( false == data is ContextualHintEvent)
			{
				return;
			}

            //On ne montre pas le tutoriel contextuel si un autre est deja affiche
            if (currentHintID != null)
            {
                return;
            }
            
            ContextualHintEvent ctxData = (ContextualHintEvent)data;

            //Si la hint a deja ete affiche, on ne la show pas.
            if (_contextualHintManager.HasSeen(ctxData.HintID))
            {
                return;
            }
            // Set before the popup is built, so any event arriving while it is open is refused by
            // the check above.
            currentHintID = ctxData.HintID;
            //C'est le controller qui instancie
            UIContextualHints contextualHints = UIContextualHints.CreateContextualHints();

            //Default
            UIContextualHints.Alignment alignement = alignements.ContainsKey(currentHintID) ? alignements[currentHintID] : UIContextualHints.Alignment.Right;
            string defaultText = defaultTexts.ContainsKey(currentHintID) ? defaultTexts[currentHintID] : "Show these zombies what a great hunter you are!";
            // The overload with arguments is used only for ids that have an injectParams entry;
            // every other id goes through the plain lookup.
            string text = injectParams.ContainsKey(currentHintID) ? _localizer.GetLocalizedText(currentHintID, injectParams[currentHintID], defaultText) : _localizer.GetLocalizedText(currentHintID, defaultText);
            SOLDERA.Sound.SoundFxManager.Instance.PlaySound(SOLDERA.Sound.SoundIds.ANIM_BUBBLE_NOTIFICATION);
            contextualHints.ShowWithButton(alignement, text, true);

            // The background stays visible unless the event turns it off.
            if(!ctxData.ShowBackground){
                contextualHints.HideBackground(false);
            }
            
            // OnNext works on currentHintID rather than on the popup it receives, so it relies on
            // only one hint being open at a time.
            contextualHints.OnNext = OnNext;


        }

        /// <summary>
        /// Lorsque l'on appuie sur une hint, on la passe a l'etat d'affiche.
        /// </summary>
        /// <param name="contextualHints"></param>
        public void OnNext(UIContextualHints contextualHints)
        {
            // do not execute if commroom
            if( null != Soldera.CommRoom.CommRoom.instance &&
                Soldera.CommRoom.CommRoom.instance.inCommRoom)
            {
                // While the comm room is active the tap is ignored: the hint stays open and
                // unseen, and currentHintID stays set, so every other hint is refused.
                return;
            }
            // Marked seen before its close action runs, so HandleEvent refuses this id from then
            // on.
            _contextualHintManager.SetAsSeen(currentHintID);
            contextualHints.Hide();

            // The close action runs after the popup is hidden, so a highlight appears on the map
            // once the bubble is gone.
            if (hintCloseEvent.ContainsKey(currentHintID) && hintCloseEvent[currentHintID] != null)
            {
                hintCloseEvent[currentHintID]();
            }
            // Cleared last; this frees the lock so the next hint event can open a popup.
            currentHintID = null;

           

        }

        /// <summary>
        /// Releases only the hint manager reference; the lookup tables stay filled.
        /// </summary>
        public override void Dispose()
        {
            _contextualHintManager = null;
            base.Dispose();
        }

        /// <summary>
        /// Close action of the congratulation hint.
        /// </summary>
        void highlightLeaderboardButton()
        {
            MapManagerProvider.MapUIManager.HighlightButton(MapButtonIndex.MapButtonLeaderboards, true);
        }

        /// <summary>
        /// Close action of the missions hint.
        /// </summary>
        void hightlightQuestsButton()
        {
            MapManagerProvider.MapUIManager.HighlightButton(MapButtonIndex.MapButtonQuests, true);
            
        }

      

    }

    

}
