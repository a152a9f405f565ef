using Com.NordeVo.Core.Event;
using Fight;
using SOLDERA.Map;
using SOLDERA.Map.Location;
using UnityEngine;
using Com.NordeVo.Core;
using Com.NordeVo.Localization;
using SOLDERA.UI;
using Troops;

namespace SOLDERA.Map.Listeners
{
    public class LaunchFightListener : EventDispatcher, ILaunchFightListener
    {

        private IFightAnimation fightAnimation;
        private ITerritory fightTerritory;

        private Com.NordeVo.Core.Plugin __plugin;
        private Com.NordeVo.Core.Plugin _plugin {
            get {
                if(null != __plugin)
                    return __plugin;
                return __plugin = Com.NordeVo.Core.Plugin.Instance;
            }
        }
        private Com.NordeVo.Localization.ILocalizer __localizer;
        private Com.NordeVo.Localization.ILocalizer _localizer {
            get {
                if(__localizer != null)
                    return __localizer;
                return __localizer = _plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
            }
        }
        private IMapLogicProvider __mapLogicProvider;
        private IMapLogicProvider _mapLogicProvider {
            get {
                if(__mapLogicProvider != null)
                    return __mapLogicProvider;
                return __mapLogicProvider = _plugin.GetGameActor<IMapLogicProvider>();
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LaunchFightListener"/> class.
        /// </summary>
        /// <param name="i_fightAnimation">The animation that plays or skips the fight.</param>
        public LaunchFightListener(IFightAnimation i_fightAnimation)
        {
            this.fightAnimation = i_fightAnimation;
        }


        #region ILaunchFightListener implementation

        /// <summary>
        /// Result of the LaunchFight request. If the result is a success, a Fight object is returned with the list of rounds and the result of each fights (in parameter fight).
        /// </summary>
        /// <see cref="Fight.IFight"/>
        /// <param name="fight">IFight object with a list of rounds that contain all the fights.</param>
        /// <param name="result">Define if the request succeed or failed. If failed the result enum give the reason of the error.</param>
        public void OnLaunchFightResult(IFight fight, LaunchFightResult result)
        {
            if(result == LaunchFightResult.SUCCESS) {
                fightTerritory = _mapLogicProvider.GetTerritory(fight.TerritoryId);
                // If the territory is not found, nothing is shown and the animation is neither
                // started nor skipped.
                if(fightTerritory != null) {
                    // A boss fight won by the player goes to the comm room instead of the results
                    // popup; the animation still starts after either.
                    if(fightTerritory.Enemy.EnemyType == EnemyType.ZOMBIE_BOSS && !fight.OpponentWins) {
                        SceneManager.Instance.GoToCommRoom(SceneManager.CommRoomFlow.BossDied);
                    }
                    else {
                        MapController.Instance.FlowUIManager.CreatePopupFightResults(fightTerritory);
                    }
                    fightAnimation.StartFight(fight);
                }
            }
            else {
                // The second arguments are fallbacks used when the key has no translation.
                string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
                string message = _localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");

                PopupManager.GetInstance().CreatePopupMessage(title, message);
                // On failure the pending animation is skipped so the map is not left waiting on
                // it.
                this.fightAnimation.SkipFight();
            }
        }
        #endregion

    }
}
