using System;
using System.Collections.Generic;
using System.IO;
using Com.NordeVo.Config;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Coroutine;
using Com.NordeVo.Localization;
using Com.NordeVo.Protobuf;
using Com.NordeVo.Version;
using Player;
using Shop;
using Users;
using UnityEngine;
using UnityEngine.Internal;
using Xunit;
using Dto = Com.NordeVo.Calls.Dto;

namespace Soldera.Tests
{
	/// <summary>
	/// The shop actors wired as CmdCoreInitActor wires them, on DBs the test writes to the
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
			_writeBundle("shop/dt.soldera", new Dto.ShopDb { version = 1, currencies = new List<Dto.Currency> { new Dto.Currency { type = Dto.CurrencyType.SC, desc = new Dto.Description() } } });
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
			Assert.True(new Host().RunFrames(500, () => _shop.IsReady, 2));
		}

		public void Dispose()
		{
			_shop.Dispose();
		}

		static void _writeBundle(string path, object db)
		{
			ProtoLoader.saveObjectToPath(Application.dataPath + "/StreamingAssets/" + path, db);
		}

		// The caller of a purchase: the price it pays and the results it is told.
		class Buyer : IPurchasable, IPurchaseListener
		{
			public Transaction Price { get; set; }
			public string PurchasableName { get { return "test"; } }
			public List<object> Results = new List<object>();

			public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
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

			Assert.Equal(100, _shop.Wallet.GetItem(CurrencyType.STRONG_CURRENCY).Amount);
			Assert.Equal(50, missing.GetItemValue(CurrencyType.STRONG_CURRENCY));
			Assert.Equal(new object[] { TransactionResult.USER_CANCELLED }, buyer.Results);
		}
	}
}
