/*
 * Builds a TasksProvider for a territory on request and hands it back through the event object
 * itself. HandleEvent accepts only TaskEventToController data whose Territory is the concrete
 * Territory class. It then creates the provider from the injected dependencies and that
 * territory's id, and stores it in the event's TasksProvider field. Dispose drops every dependency
 * reference.
 */
using UnityEngine;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls;
using Com.NordeVo.Core.Model;
using SOLDERA.Sound;
using SOLDERA.Timer;
using Shop;
using SOLDERA.Map;

namespace SOLDERA.Map
{
    public class CmdTasksCreateProvider: BasicController
    {
        private IEventDispatcher _frontDistacher;
        private ITransactionProvider _transactionProvider;
        private ICallsMaker _callsMaker;
        private global::Troops.ITroopLogicProvider _troopsLogicProvider;
        private SOLDERA.Timer.ICountdownProvider _countdownProvider;
        private IDateProvider _dates;
        private ITerritoriesProvider _territoriesProvider;

        public CmdTasksCreateProvider(
            IEventDispatcher frontDispatcher
            , ITransactionProvider transactionProvider
            , ICallsMaker callsMaker
            , global::Troops.ITroopLogicProvider troopsLogicProvider
            , ICountdownProvider countdownProvider
            , IDateProvider dates
            , ITerritoriesProvider territoriesProvider
        )
        {
            _frontDistacher = frontDispatcher;
            _transactionProvider = transactionProvider;
            _callsMaker = callsMaker;
            _troopsLogicProvider = troopsLogicProvider;
            _countdownProvider = countdownProvider;
            _dates = dates;
            _territoriesProvider = territoriesProvider;
        }

        override public void HandleEvent(string eventType, IEventData data)
        {
            if (data == null || !(data is TaskEventToController))
            {
                return;
            }

            TaskEventToController taskEvt = data as TaskEventToController;
            // The `as` cast yields null for any other ITerritory implementation, and such events
            // are ignored.
            Territory t = taskEvt.Territory as Territory;

            if (t == null)
            {
                return;
            }

            // A new provider is created on each event, bound to this territory id and to the
            // EVT_USER_CMD_SET_BACKUP_CHANGED event name.
            taskEvt.TasksProvider = new TasksProvider(_frontDistacher, "EVT_USER_CMD_SET_BACKUP_CHANGED", _transactionProvider, _callsMaker, t.TerritoryId, _troopsLogicProvider, _countdownProvider, _dates, _territoriesProvider);

            return;
        }

        override public void Dispose()
        {
            _frontDistacher = null;
            _transactionProvider = null;
            _callsMaker = null;
            _troopsLogicProvider = null;
            _countdownProvider = null;
            _dates = null;
            _territoriesProvider = null;

            base.Dispose();
        }
    }
}
