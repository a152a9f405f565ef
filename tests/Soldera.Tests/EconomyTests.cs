using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Com.NordeVo.Config;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Localization;
using Com.NordeVo.Protobuf;
using Com.NordeVo.Version;
using Quests;
using Shop;
using SOLDERA.Map;
using Users;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;
using Dto = Com.NordeVo.Calls.Dto;

namespace Soldera.Tests
{
	/// <summary>
	/// The shop and quest actors wired as CmdCoreInitActor wires them, on DBs the test writes to the
	/// bundle folder and the game loads itself; commands bound as CmdCoreRegisterControllers binds them.
	/// </summary>
	[Collection("EngineRunLoop")]
	public class EconomyTests : IDisposable
	{
		readonly EventDispatcher _front = new EventDispatcher();
		readonly FrontController _controllers;
		readonly CoroutineFactory _coroutiner;
		readonly Conf _conf = new Conf();
		readonly VersionsManager _versions = new VersionsManager();
		readonly LocalizationManager _localizer = new LocalizationManager();
		readonly UserDataManager _userData = new UserDataManager();
		readonly ShopDataManager _shopData = new ShopDataManager();
		readonly ShopManager _shop = new ShopManager();

		public EconomyTests()
		{
			string root = Path.Combine(Path.GetTempPath(), "soldera-economy-" + Guid.NewGuid().ToString("N"));
			Application.dataPath = root;
			Application.persistentDataPath = root + "/save";
			PlayerLoop.Reset();
			_controllers = new FrontController(_front);

			Dto.Wallet wallet = new Dto.Wallet { items = new List<Dto.WalletItem> { new Dto.WalletItem { type = Dto.CurrencyType.SC, value = 100 } } };
			Dto.UserVehicleData rv = new Dto.UserVehicleData { type = Dto.VehicleType.RV, grid_coord = new Dto.GridCoord(), level = new Dto.UserDataLevel() };
			_writeBundle("user/dt.soldera", new Dto.UserBackup { version = 1, shop_data = new Dto.UserShopData { wallet = wallet }, hq_data = new Dto.UserHqData { vehicles = new List<Dto.UserVehicleData> { rv } } });
			Dto.ShopProduct pack = new Dto.ShopProduct { id = "500_SC", regular_sku = "sc_500", shop_category = Dto.ShopCategory.STRONG_CURRENCY_PACKS, highlight_type = Dto.ShopProductHighlightType.NOT_HIGHLIGHTED, earnings = new Dto.Wallet { items = new List<Dto.WalletItem> { new Dto.WalletItem { type = Dto.CurrencyType.SC, value = 500 } } } };
			_writeBundle("shop/dt.soldera", new Dto.ShopDb { version = 1, currencies = new List<Dto.Currency> { new Dto.Currency { type = Dto.CurrencyType.SC, desc = new Dto.Description() } }, shop_products = new List<Dto.ShopProduct> { pack } });
			_writeBundle("txt/en.default.soldera", new Dto.LocalizedLabels { lang_code = "en", version = 1, items = new List<Dto.LabelValue> { new Dto.LabelValue { key = "BUTTON_OK", value = "OK" } } });

			_coroutiner = new GameObject("Coroutiner").AddComponent<CoroutineFactory>();
			_coroutiner.InitGameActor();
			_conf.InitGameActor();
			_versions.InitGameActor(null, _coroutiner);
			new BasicDbUpdateAware<Dto.ShopDb>("SHOP", _versions, _conf, _coroutiner, "ShopDataManager");
			new BasicDbUpdateAware<Dto.UserBackup>("USER", _versions, _conf, _coroutiner, "UserDataManager");
			_localizer.InitGameActor(new LocalizationManager.TextCategDbUpdateAware(_conf.UsedLanguage, "DEFAULT", _versions, _conf, _coroutiner, "LocalizationManager"));
			// The user data registers with the plugin's life cycle; an inactive plugin is not started.
			GameObject pluginObject = new GameObject("Plugin");
			pluginObject.SetActive(false);
			_userData.InitGameActor(BasicDbUpdateAware<Dto.UserBackup>.GetInstance(), _coroutiner, _conf, pluginObject.AddComponent<Plugin>(), null);
			_shopData.InitGameActor(BasicDbUpdateAware<Dto.ShopDb>.GetInstance(), _localizer);
			_shop.FrontDispatcher = _front;
			_shop.InitGameActor(_shopData, _userData, _coroutiner, "EVT_HQ_CMD_CHECK_INVENTORY", "EVT_USER_CMD_SET_BACKUP_CHANGED", null, null);
			_runFramesUntil(() => _shop.IsReady);
		}

		public void Dispose()
		{
			_shop.Dispose();
		}

		static void _writeBundle(string path, object db)
		{
			ProtoLoader.saveObjectToPath(Application.dataPath + "/StreamingAssets/" + path, db);
		}

		static void _runFramesUntil(Func<bool> done)
		{
			for (int i = 0; i < 500 && !done(); i++)
			{
				PlayerLoop.RunFrame(0.02f);
				Thread.Sleep(2);
			}
			Assert.True(done());
		}

		int _strongCurrency
		{
			get { return _shop.Wallet.GetItem(CurrencyType.STRONG_CURRENCY).Amount; }
		}

		// The caller of a purchase: the price it pays and the results it is told.
		class Buyer : IPurchasable, IPurchaseListener, IInAppPurchaseListener
		{
			public Transaction Price { get; set; }
			public string PurchasableName { get { return "test"; } }
			public List<object> Results = new List<object>();

			public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
			{
				Results.Add(state);
			}

			public void OnPurchaseResult(IInAppPurchasable purchased, InAppPurchaseResult state)
			{
				Results.Add(state);
			}
		}

		[Fact]
		public void DebitBelowZeroIsRefusedAndAsksForTheMissingStrongCurrency()
		{
			_controllers.AddController("EVT_SHOP_EXECUTE_TRANSACTION", new CmdShopExecuteTransaction(_shop, _front));
			Transaction missing = null;
			_front.AddEventListener("EVT_SHOP_NEC_STRONG_CURRENCY", (IEventData data) => missing = ((TransactionEvent)data).MissingCurrencies);
			Buyer buyer = new Buyer { Price = new Transaction(new List<TransactionItem> { new TransactionItem(CurrencyType.STRONG_CURRENCY, -150) }) };

			Assert.False(_shop.StartInGamePurchase(buyer, buyer));

			Assert.Equal(100, _strongCurrency);
			Assert.Equal(50, missing.GetItemValue(CurrencyType.STRONG_CURRENCY));
			Assert.Equal(new object[] { TransactionResult.USER_CANCELLED }, buyer.Results);
		}

		[Fact]
		public void InAppPurchaseOnUnpaidBillingEndsFailedAndCreditsNothing()
		{
			// The store inventory is not queried here, so the pack is joined to its store product by hand.
			IInAppPurchasableData data = _shopData.InAppPurchasablesData[0];
			InAppPurchasable pack = new InAppPurchasable(data, new InAppPurchaseAndroidProduct(new GoogleSkuInfo { productId = data.RegularPriceSku }), null, null, null, _shop);
			List<InAppPurchaseResult> ends = new List<InAppPurchaseResult>();
			_shop.AddEventListener("EVT_INAPPPURCHASE_END", (IEventData evt) => ends.Add(((InAppPurchaseEvent)evt).Result));
			Buyer buyer = new Buyer();

			_shop.StartInAppPurchase(pack, buyer);

			Assert.Equal(new[] { InAppPurchaseResult.ERROR_GENERIC }, ends);
			Assert.Equal(new object[] { InAppPurchaseResult.ERROR_GENERIC }, buyer.Results);
			Assert.False(_shop.GetInAppPurchaseStore().IsPurchasing());
			Assert.Empty(_shop.InAppShopReceipts);
			Assert.Equal(100, _strongCurrency);
		}

		[Fact]
		public void ScoutQuestCountsCollectedScoutsAndCompletesAtItsTarget()
		{
			Dto.Quest scout = new Dto.Quest { quest_id = 101, quest_type = Dto.QuestType.COUNT_SCOUT, quest_desc = new Dto.Description(), rank = 1, quest_param_count_scout = new Dto.QuestParamCountScout { target = 2 } };
			Dto.Quest kills = new Dto.Quest { quest_id = 102, quest_type = Dto.QuestType.COUNT_ZOMBIE_KILL, quest_desc = new Dto.Description(), rank = 2, quest_param_count_zombie_kill = new Dto.QuestParamCountZombieKill { target = 2 } };
			_writeBundle("quests/dt.soldera", new Dto.QuestsDb { version = 1, daily_quests = new List<Dto.QuestsList> { new Dto.QuestsList { quests = new List<Dto.Quest> { scout, kills } } }, survival_quests = new List<Dto.QuestsList> { new Dto.QuestsList() } });
			QuestsDataManager questsData = new QuestsDataManager();
			questsData.InitGameActor(new BasicDbUpdateAware<Dto.QuestsDb>("QUESTS", _versions, _conf, _coroutiner, "QuestsDataManager"), _localizer);
			DateManager dates = new DateManager();
			dates.InitGameActor(_localizer, null, _userData, "EVT_USER_CMD_SET_BACKUP_CHANGED");
			QuestsLogicManager quests = new QuestsLogicManager();
			quests.InitGameActor(questsData, _userData, _shop, dates, _localizer, null, null, new UserLogicManager(), null, null, null, "EVT_USER_CMD_SET_BACKUP_CHANGED");
			_runFramesUntil(() => quests.IsReady);
			// As HQCmdData does once the RV level is known.
			quests.RVLevel = 0;
			_controllers.AddController("EVT_MAP_CTRL_ON_SCOUT_COLLECTED", new CmdScoutCollected(null, quests));
			IQuest quest = quests.DailyQuests.GetAvailableQuestAtIndex(0);
			List<string> events = new List<string>();
			quest.AddEventListener("EVT_QUEST_PROGRESSION_CHANGED", (string type) => events.Add(type));
			quest.AddEventListener("EVT_QUEST_COMPLETED", (string type) => events.Add(type));

			_front.DispatchEvent("EVT_MAP_CTRL_ON_SCOUT_COLLECTED", new MapEvent());
			Assert.False(quest.IsCollectable);
			_front.DispatchEvent("EVT_MAP_CTRL_ON_SCOUT_COLLECTED", new MapEvent());
			_front.DispatchEvent("EVT_MAP_CTRL_ON_SCOUT_COLLECTED", new MapEvent());

			Assert.Equal(2, quest.CurrentProgressionValue);
			Assert.Equal(0, quests.DailyQuests.GetAvailableQuestAtIndex(1).CurrentProgressionValue);
			Assert.True(quest.IsCollectable);
			Assert.Equal(new[] { "EVT_QUEST_PROGRESSION_CHANGED", "EVT_QUEST_PROGRESSION_CHANGED", "EVT_QUEST_COMPLETED" }, events);
		}
	}
}
