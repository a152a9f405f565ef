/*
 * Reacts to a level change of an owned vehicle carried by an HQEvent. Active level index 0 counts
 * as a build for quests, and any other index counts as an upgrade. For RV and FACTION vehicles,
 * the tutorial start event for a constructed vehicle is dispatched. When the vehicle is an RV,
 * territory distances are also invalidated.
 */
using System;

using UnityEngine;

using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Quests;
using QuestType = Quests.QuestType;
using SOLDERA.Tutorial;
using SOLDERA.Map;

namespace HQ
{
    public class CmdVehicleLevelChanged : BasicController
    {
        IQuestsLogicManager _questsManager = null;
        IEventDispatcher _frontDispatcher = null;
        ITerritoriesProvider _mTerritories = null;

        /// <summary>
        /// One tutorial event object is reused for every dispatch, and only its Tag is set.
        /// </summary>
        TutorialEvent _tutorialEvent = new TutorialEvent();

        public CmdVehicleLevelChanged(IHQManager hqManager, IQuestsLogicManager questsManager, IEventDispatcher frontDispatcher, ITerritoriesProvider mTerritories)
        {
            _questsManager = questsManager;
            _frontDispatcher = frontDispatcher;
            _mTerritories = mTerritories;
        }

        public override void HandleEvent(string eventType, IEventData data)
        {
            if (data == null || !(data is HQEvent)) return;
            HQEvent event_ = (HQEvent)data;

            // Vehicles for sale and events without a vehicle are ignored; only owned vehicles have
            // levels to report.
            if (event_.Vehicle == null || !(event_.Vehicle is VehicleOwned)) return;

            VehicleOwned vo = (VehicleOwned)event_.Vehicle;
            // The quests manager must be the concrete QuestsLogicManager, or this cast throws
            // InvalidCastException.
            QuestsLogicManager qlm = (QuestsLogicManager)_questsManager;
            // Without an active level no quest is updated, but the tutorial and territory steps
            // below still run.
            if (vo.ActiveLevel != null)
            {
                if (((IVehicleLevelData)vo.ActiveLevel).LevelIndex == 0)
                {
                    qlm.UpdateQuests(QuestType.COUNT_VEHICLE_TYPE_BUILD, vo);
                }
                else
                {
                    qlm.UpdateQuests(QuestType.UPGRADE_VEHICLE_TYPE, vo);
                }
            }

            if (vo.Type == VehicleType.RV || vo.Type == VehicleType.FACTION)
            {
                _tutorialEvent.Tag = CmdTutoEventTutorialStart.TAG_VEHICLE_CONSTRUCTED;
                _frontDispatcher.DispatchEvent("EVT_TUTO_CTRL_EVENT_TUTORIAL_START", _tutorialEvent);
            }

            // Only RV level changes invalidate territory distances; FACTION vehicles only trigger
            // the tutorial event.
            if(vo.Type == VehicleType.RV)
            {
                _mTerritories.InvalidateDistances();
            }
        }

        override public void Dispose()
        {
            _questsManager = null;
            _mTerritories = null;
            base.Dispose();
        }
    }
}
