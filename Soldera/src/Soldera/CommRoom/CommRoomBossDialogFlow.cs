/*
 * Base class for boss dialog scripts. The constructor looks up the boss and map providers once,
 * through lazy lookups on the plugin cached in fields, and stores them for subclasses. SetDialog
 * is sealed and only forwards to SetBossDialog, so every boss flow writes its script in that one
 * method.
 */
using System;
using Com.NordeVo.Core;
using Boss;
using SOLDERA.Map;

namespace Soldera.CommRoom
{
	public abstract class CommRoomBossDialogFlow : CommRoomDialogFlow
	{
		// Utils
		protected CommRoomBossDialogManager bossDialogManager;

		// Progress
		protected IZombieBossProvider bossProvider;
		protected IMapLogicProvider mapLogicProvider;
		
		protected Troops.IZombieBossData bossData;
		
		// Boss Plugin Services
		private IZombieBossProvider __bossProvider;
		/// <summary>
		/// Resolved on first read from the plugin's game actors and cached afterwards, so each
		/// later read returns the same instance.
		/// </summary>
		protected IZombieBossProvider _bossProvider {
			get {
				if(__bossProvider != null) return __bossProvider;
				return __bossProvider = _plugin.GetGameActor<IZombieBossProvider>();
			}
		}

		private Plugin __plugin;
		protected Plugin _plugin {
			get {
				if(null != __plugin) return __plugin;
				return __plugin = Plugin.Instance;
			}
		}

		// Map Plugin Services
		private IMapLogicProvider __mapLogicProvider;
		protected IMapLogicProvider _mapLogicProvider {
			get {
				if(__mapLogicProvider != null) return __mapLogicProvider;
				return __mapLogicProvider = _plugin.GetGameActor<IMapLogicProvider>();
			}
		}

		public abstract void SetBossDialog();
		
		public CommRoomBossDialogFlow (CommRoomBossDialogManager dialogManager): base (dialogManager)
		{
			bossDialogManager = dialogManager;
			// The constructor copies the lazily resolved services into plain fields, so subclasses
			// read the providers found at construction time.
			bossProvider = _bossProvider;
			mapLogicProvider = _mapLogicProvider;
		}
		
		public sealed override void SetDialog()
		{
			SetBossDialog();
		}
	}
}
