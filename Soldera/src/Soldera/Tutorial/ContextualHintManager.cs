/*
 * Holds one seen flag per contextual hint, loaded from the user backup, and sends show requests to
 * the controller as events. InitGameActor must be called first: it subscribes to backup changes
 * and to the backup's readiness, and on the first ready check it loads the flags and marks itself
 * ready for game init. Until flags are loaded the table is empty, so HasSeen reports every id as
 * seen and no hint can show. SetAsSeen flips a flag and dispatches the backup-changed event name
 * given at init.
 */
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Core.Model;
using SOLDERA.Sound;
using System.Collections.Generic;
using UnityEngine;
using Com.NordeVo.Core;
using Users;

namespace SOLDERA.Tutorial
{

    
    /// <summary>
    /// Payload of the show-hint event; ShowBackground defaults to true.
    /// </summary>
    public class ContextualHintEvent : IEventData
    {
        public const string EVT_CTR_CONTEXTUAL_HINT_SHOW = "EVT_CTR_CONTEXTUAL_HINT_SHOW";
        public string HintID;
        public bool ShowBackground = true;
    }

    public class ContextualHintManager : BasicModel, IContextualHintManager, IContextualHintProvider //Modele pour récupérer les données contextualisées.
	{
        

        public ContextualHintManager()
        {
            
        }

        IUserBackupProvider _backupProvider;

        string _evtSetUserBackupChanged;

        public void InitGameActor(IUserBackupProvider backupProvider, string setUserBackupChangedEvent)
        {
            // Repeated calls return at once after the first initialization.
            if (_isInit)
				return;
			
            _evtSetUserBackupChanged = setUserBackupChangedEvent;
            _backupProvider = backupProvider;
            _backupProvider.AddEventListener("EVT_USER_ON_BACKUP_CHANGED", _onBackupChanged);
            _backupProvider.AddEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
            // Checked right away in case the backup provider was already ready before the listener
            // was added.
            _checkReady();
           
			InitGameActor();
        }


        public bool HasSeen(string contextualID)
        {
            if (hintViewStatus.ContainsKey(contextualID))
            {
                return hintViewStatus[contextualID];
            }
            // Because of this default, a hint id absent from the loaded flags is never shown by
            // CmdPopHint.
            return true; //Quand l'id contexte n'est pas défini, on considère qu'il a déja été vu.
        }

        public void SetAsSeen(string contextualID){
            // Only a known flag that is still false changes. The backup-changed event is
            // dispatched only on that change, so repeated calls or unknown ids dispatch nothing.
            if (hintViewStatus.ContainsKey(contextualID) && !hintViewStatus[contextualID])
            {
                hintViewStatus[contextualID] = true;
                DispatchEventToController(_evtSetUserBackupChanged);
            }
        }


        public bool IsReady
        {
            get
            {
                return IsReadyForGameInit;
            }
        }
        private void _onBackupChanged()
        {
            _build();
        }

        void _checkReady()
        {
            // Waits for the backup; the EVT_READY_FOR_GAME_INIT listener calls this again later.
            if (!_backupProvider.IsReady)
                return;
            // The listener is removed first, so the initial build and the ready signal happen only
            // once.
            _backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
            _build();
            _setReadyForGameInit();
        }

        private void _build()
        {
            UserDataContextualHints hint = _backupProvider.UserBackup.Hints;
            // With no hints in the backup, or an empty flag set, the current table is kept.
            if (hint == null || (hint.HasSeenFlags.Keys.Count == 0))
            {
            }
            else {
                // On construit à partir du userBackup
                hintViewStatus = hint.HasSeenFlags;
            }

            
            
        }

        public override void Dispose()
        {
            // Listeners were added only if initialization ran, so they are removed only in that
            // case.
            if (_isInit)
			{
				_backupProvider.RemoveEventListener("EVT_USER_ON_BACKUP_CHANGED", _onBackupChanged);
				_backupProvider.RemoveEventListener("EVT_READY_FOR_GAME_INIT", _checkReady);
			}
            
           
            base.Dispose();
        }

        /// <summary>
        /// ContextualHint manager passe en event /controller et met a jour l'etat du controller. 
        /// </summary>
        private Dictionary<string, bool> hintViewStatus = new Dictionary<string, bool>();
		/// <summary>
		/// One event object is reused by every ShowHint call: HintID is overwritten each time, and
		/// ShowBackground is left at its default of true.
		/// </summary>
		private ContextualHintEvent evt = new ContextualHintEvent();

        public IEnumerator<KeyValuePair<string, bool>> AllHasSeen
        {
            get { return hintViewStatus.GetEnumerator(); }
        }

        /// <summary>
        /// Dispatches the show request to the controller without checking the seen flag; CmdPopHint
        /// makes that check.
        /// </summary>
        public void ShowHint(string contextualId) {
            evt.HintID = contextualId;
            DispatchEventToController(ContextualHintEvent.EVT_CTR_CONTEXTUAL_HINT_SHOW, evt);
        }
    }
}
