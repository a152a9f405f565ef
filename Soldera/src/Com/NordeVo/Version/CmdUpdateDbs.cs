/*
 * Low-priority asynchronous command that asks the versions provider to update the databases and
 * completes on the outcome. One handler listens to both the error and success events; it detaches
 * both listeners, then fails on an error or missing payload, succeeds quietly on an empty change
 * list, and otherwise dispatches EVT_CTRL_ON_DBS_CHANGED on the front dispatcher before
 * succeeding. Dispose detaches the listeners too, for a command torn down before a result arrives.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using System.Collections.Generic;
using Com.NordeVo.Calls.Dto;

namespace Com.NordeVo.Version {
    public class CmdUpdateDbs : BasicCommandAsync {
        private IDbVersionsProvider _dbVersionsProvider;
        private IEventDispatcher _frontDispatcher;

        public CmdUpdateDbs(IDbVersionsProvider dbVersionsProvider, IEventDispatcher frontDispatcher) : base(CmdPriority.Low, 2) {
            _dbVersionsProvider = dbVersionsProvider;
            _frontDispatcher = frontDispatcher;
        }

        protected override void _process(string eventType, IEventData data) {
            // Listeners are attached before UpdateDbs so a result raised during that call is not
            // missed.
            _dbVersionsProvider.AddEventListener(VersionEvent.DB_UPDATE_ERROR, _onDbUpdateComplete);
            _dbVersionsProvider.AddEventListener(VersionEvent.DB_UPDATE_SUCCESS, _onDbUpdateComplete);

            // A false return means no update is under way, so the handler runs directly as an
            // error with no payload and the command fails with a null error.
            if (!_dbVersionsProvider.UpdateDbs()) {
                _onDbUpdateComplete(VersionEvent.DB_UPDATE_ERROR, null);
            }
        }

        private void _onDbUpdateComplete(string evtType, IEventData data) {
            _dbVersionsProvider.RemoveEventListener(VersionEvent.DB_UPDATE_ERROR, _onDbUpdateComplete);
            _dbVersionsProvider.RemoveEventListener(VersionEvent.DB_UPDATE_SUCCESS, _onDbUpdateComplete);

            // Both events share this handler, so the payload is checked by type rather than by
            // event name.
            VersionEvent ev = data != null && data is VersionEvent ? data as VersionEvent : null;
            if (evtType == VersionEvent.DB_UPDATE_ERROR || ev == null) {
                _setProcessFailure(ev == null ? null : ev.Error);
                return;
            }

            // An empty change list means nothing to reload, so no change event is sent.
            if (ev.DbTypes.Count < 1) {
                _setProcessSuccess(null);
                return;
            }

            //Refrescar les DBs duu si n'hi ha cap canvi
            if (_shouldUnloadGame(ev.DbTypes)) {
                _frontDispatcher.DispatchEvent(VersionEvent.EVT_CTRL_ON_DBS_CHANGED);
            }

            _setProcessSuccess(null);
        }

        private bool _shouldUnloadGame(List<DbType> dbTypes) {
            return true;
        }

        public override void Dispose() {
            // The null check and reset let Dispose run more than once.
            if (_dbVersionsProvider != null) {
                _dbVersionsProvider.RemoveEventListener(VersionEvent.DB_UPDATE_ERROR, _onDbUpdateComplete);
                _dbVersionsProvider.RemoveEventListener(VersionEvent.DB_UPDATE_SUCCESS, _onDbUpdateComplete);
                _dbVersionsProvider = null;
            }
            base.Dispose();
        }
    }
}
