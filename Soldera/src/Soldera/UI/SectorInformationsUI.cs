/*
 * Fills the header and tabs of a sector information panel: Awake finds the title and prestige
 * labels and the details, history and leaderboard tab components among its children, and SetData
 * pushes one sector into all three tabs, loads each, then selects the details tab. The other
 * handlers switch tabs or open the sector chat.
 */
using UnityEngine;

namespace SOLDERA.UI
{
    public class SectorInformationsUI : MonoBehaviour
    {
        private Com.NordeVo.Core.Plugin plugin = null;
        private Transform root = null;
        private object data = null;

        private UILabel titleLabel = null;
        private Transform prestigePointsTransform = null;
        private UILabel valuePrestigePointsLabel = null;

        private SectorTabDetails detailsTab = null;
        private SectorTabHistory historyTab = null;
        private SectorTabLeaderboard leaderboardTab = null;

        private Com.NordeVo.Localization.ILocalizer _localizer
        {
            get
            {
                if (__localizer != null) return __localizer;
                return __localizer = plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
            }
        }
        private Com.NordeVo.Localization.ILocalizer __localizer;
        
        public void Awake()
        {
            plugin = Com.NordeVo.Core.Plugin.Instance;
            
		    this.root = gameObject.transform;
        	
		    this.titleLabel = this.root.FindChild("Title").GetComponent<UILabel>();
            this.prestigePointsTransform = this.root.FindChild("PrestigePoints");
		    this.valuePrestigePointsLabel = prestigePointsTransform.GetComponentInChildren<UILabel>();
		    
		    // GetComponentInChildren returns the first matching component under the root, so each
		    // tab type should appear once.
		    this.detailsTab = this.root.GetComponentInChildren<SectorTabDetails>();
		    this.historyTab = this.root.GetComponentInChildren<SectorTabHistory>();
		    this.leaderboardTab = this.root.GetComponentInChildren<SectorTabLeaderboard>();
		    
		    // Placeholder texts shown until SetData runs.
		    this.titleLabel.text = "SECTOR 000:0000";
		    this.valuePrestigePointsLabel.text = "000";
	    }

        public void Start()
        {
		}

        public object GetData()
        {
            return this.data;
        }

        /// <summary>
        /// data must be an ISector: the cast yields null otherwise and the first member access
        /// fails. Each tab receives the raw data and is loaded before the details tab is selected.
        /// </summary>
        public void SetData(object data)
        {
            SOLDERA.Map.ISector sector = data as SOLDERA.Map.ISector;
            this.data = data;

            titleLabel.text = sector.GetSectorName(_localizer);
            valuePrestigePointsLabel.text = sector.PrestigePoints.ToString();

            this.detailsTab.SetData(data);
            this.detailsTab.Load();

            this.historyTab.SetData(data);
            this.historyTab.Load();

            this.leaderboardTab.SetData(data);
            this.leaderboardTab.Load();

            if (this.detailsTab != null)
            {
                this.detailsTab.Select();
            }
        }

        /// <summary>
        /// Closes every side panel before creating the chat panel, then starts it on this panel's
        /// sector.
        /// </summary>
        public void OnTouchChat(Transform transform)
		{
            Map.UI.MapLeftMenuUI.CloseAllSidePanels();
            Map.ChatPanelUI chatPanel = Map.ChatPanelUI.Create();
            chatPanel.InitMessageSector(this.GetData() as Map.ISector);
        }

        public void OpenHistory()
        {
            this.historyTab.Select();
        }

        public void OpenLeaderboard()
        {
            this.leaderboardTab.Select();
        }

        public void OnDestroy()
        {

        }
    }
}
