// The views' prefabs that the jobs load on their way from their entry, handed to the engine by the host
// (PlayerLoop.AddResource): prefabs are engine assets and are not in this build. Each is a blank
// placeholder, an inactive object with the view's own component (the game's class) and the children and
// fields its code looks up, nothing drawn, so that the view's own code runs on it (Show, Hide, the
// handlers its buttons call). Views that only other views open (the shop, the settings) are not here.
using System;
using SOLDERA.Header;
using SOLDERA.UI;
using UnityEngine;
using UnityEngine.Internal;

namespace Player
{
	public static class ViewPlaceholders
	{
		public static void Add()
		{
			// the toast of a server error or success, of an arrival, of the quality switch
			GameObject toast = _prefab("Toast", "Container", "Background");
			_add<UILabel>(toast, "Label");
			_view<Toast>(toast);
			PlayerLoop.AddResource("Prefabs/UI/Toast", toast);

			// the busy popup of a purchase or a faction call, and the backdrop behind a popup
			GameObject busy = _popup("PopupBusy");
			_view<PopupBusy>(busy);
			PlayerLoop.AddResource("Prefabs/UI/PopupBusy", busy);
			GameObject backdrop = _prefab("PopupBackground");
			_add<UIWidget>(backdrop, "Background");
			_view<PopupBackground>(backdrop);
			PlayerLoop.AddResource("Prefabs/UI/PopupBackground", backdrop);

			// a message (the starter pack's), and not enough currency for a purchase
			GameObject message = _popup("PopupMessage");
			_message<PopupMessage>(message);
			PlayerLoop.AddResource("Prefabs/UI/PopupMessage", message);
			GameObject weak = _popup("PopupNotEnoughWeakCurrency");
			_add<UILabel>(weak, "Ok/Label", "Currencies/TC/Label", "Currencies/CC1/Label", "Currencies/CC2/Label", "Currencies/CC3/Label");
			PopupNotEnoughWeakCurrency weakView = _message<PopupNotEnoughWeakCurrency>(weak);
			weakView.ok = _add<UIButton>(weak, "Ok");
			weakView.currencies = weak.transform.Find("Currencies");
			PlayerLoop.AddResource("Prefabs/UI/PopupNotEnoughWeakCurrency", weak);
			GameObject strong = _popup("PopupNotEnoughStrongCurrency");
			_add<UILabel>(strong, "Ok/Label");
			_message<PopupNotEnoughStrongCurrency>(strong).ok = _add<UIButton>(strong, "Ok");
			PlayerLoop.AddResource("Prefabs/UI/PopupNotEnoughStrongCurrency", strong);

			// a reward short of storage
			GameObject stock = _popup("PopupStockLimitation");
			_add<UILabel>(stock, "Question", "YesButton/Label", "NoButton/Label");
			foreach (string currency in new string[] { "TC", "CC1", "CC2", "CC3" })
			{
				_add<UILabel>(stock, "Currencies/" + currency + "/Amount/Discard", "Currencies/" + currency + "/Amount/Total");
			}
			_message<PopupStockLimitation>(stock);
			PlayerLoop.AddResource("Prefabs/UI/PopupStockLimitation", stock);

			// rate this app
			GameObject rate = _popup("PopupRateThisApp");
			_add<UILabel>(rate, "Message", "NoButton/NoLabel", "LaterButton/LaterLabel", "BigLaterButton/BigLaterLabel", "YesButton/YesLabel");
			_add<UIColorState>(rate, "YesButton", "RatingBar/Star0", "RatingBar/Star1", "RatingBar/Star2", "RatingBar/Star3", "RatingBar/Star4");
			_add<UI2DSprite>(rate, "ZombieIcon");
			_view<PopupRateThisApp>(rate).title = _add<UILabel>(rate, "Title");
			PlayerLoop.AddResource("Prefabs/UI/PopupRateThisApp", rate);

			// a tutorial's contextual hint
			GameObject hint = _prefab("ContextualHintsUI", "Background", "Container/Host", "Container/Bubble/Loader", "Container/Bubble/BottomPointer");
			_add<UIWidget>(hint, "Container", "Container/Bubble", "Container/Bubble/RightPointer");
			_add<UILabel>(hint, "Container/Bubble/Message");
			_add<UIButton>(hint, "Container/Bubble/Button");
			_view<UIContextualHints>(hint).Intro03_Label = _add<UILabel>(hint, "Intro03_Label");
			PlayerLoop.AddResource("Prefabs/UI/Tutorial/ContextualHintsUI", hint);

			// the overlay that holds the screen while the game comes back to the foreground
			GameObject overlay = _prefab("LoaderOverlayItem");
			_add<UIWidget>(overlay, "Item/WidgetContainer");
			_add<BoxCollider>(overlay, "Item/WidgetContainer/Button");
			_add<UILabel>(overlay, "Item/WidgetContainer/Message");
			_add<UISprite>(overlay, "Item/WidgetContainer/Loader/Animation/Foreground", "Item/WidgetContainer/Loader/Animation/Background");
			_add<SOLDERA.Loader.UILoaderHexagonal>(overlay, "Item/WidgetContainer/Loader/Animation");
			_add<LoaderOverlayItem>(overlay, "Item");
			PlayerLoop.AddResource("Prefabs/Map/LoaderOverlayItem", overlay);

			// the header, where collected production and rewards fly to
			string[] currencies = { "Container/CollapsePanelUI/Left/IP", "Container/StrongCurrencyUI", "Container/TroopCurrencyUI",
				"Container/ConstructionCurrencies/ConstructionCurrency1UI", "Container/ConstructionCurrencies/ConstructionCurrency2UI", "Container/ConstructionCurrencies/ConstructionCurrency3UI" };
			string[] icons = Array.ConvertAll(currencies, c => c + "/Icon");
			GameObject header = _prefab("HeaderUI", "Container/CollapsePanelUI/Right/Container/ReportContainer/Container");
			_add<UILabel>(header, "Container/PlayerUI/NameLabel", "Container/PlayerUI/XP/Level", "Container/CollapsePanelUI/Right/Container/AttackImminent",
				"Container/CollapsePanelUI/Right/Container/AttackWithin", "Container/CollapsePanelUI/Right/Container/AttackWithin/Time",
				"Container/CollapsePanelUI/Middle/TerritoryCount", "Container/StrongCurrencyUI/Sale/Label", "Container/PassIcon/ProgressBar/Timer");
			_add<UISprite>(header, "Container/PlayerUI/XP/Progress", "Container/PassIcon/ProgressBar/Foreground");
			_add<UIButton>(header, "Container/TroopCurrencyUI/TroopCurrencyBuy", currencies[3] + "/ConstructionCurrency1Buy", currencies[4] + "/ConstructionCurrency2Buy",
				currencies[5] + "/ConstructionCurrency3Buy");
			_add<UIProgression>(header, currencies);
			_add<UIWidget>(header, currencies);
			_add<UIWidget>(header, icons);
			_add<UIBumper>(header, icons);
			_add<UIWidget>(header, "Background", "Container/PlayerUI/XP");
			_add<UIUserLevel>(header, "Container/PlayerUI/XP");
			_add<UIBumper>(header, "Container/PlayerUI/XP");
			_add<UIAlignContent>(header, "Container/ConstructionCurrencies");
			_add<Camera>(header, "Camera", "CameraBuffer");
			header.AddComponent<UIRoot>();
			_view<HeaderUI>(header);
			PlayerLoop.AddResource("Prefabs/Header/HeaderUI", header);
		}

		// An inactive object with the panel every view has, and these children ("A/B": B under A).
		private static GameObject _prefab(string name, params string[] children)
		{
			GameObject root = new GameObject(name);
			root.SetActive(false);
			root.AddComponent<UIPanel>();
			foreach (string child in children)
			{
				_child(root, child);
			}
			return root;
		}

		private static GameObject _popup(string name)
		{
			GameObject popup = _prefab(name);
			_add<UIWidget>(popup, "Container");
			return popup;
		}

		private static GameObject _child(GameObject root, string path)
		{
			Transform t = root.transform;
			foreach (string part in path.Split('/'))
			{
				Transform next = t.Find(part);
				if (next == null)
				{
					next = new GameObject(part).transform;
					next.parent = t;
				}
				t = next;
			}
			return t.gameObject;
		}

		// The component added on each child (made if missing); the last one is returned.
		private static T _add<T>(GameObject root, params string[] paths) where T : Component
		{
			T added = null;
			foreach (string path in paths)
			{
				added = _child(root, path).AddComponent<T>();
			}
			return added;
		}

		// The view's component; a popup (SOLDERA.UI.Popup) is given the container it scales and fades.
		private static T _view<T>(GameObject prefab) where T : Component
		{
			T view = prefab.AddComponent<T>();
			if (view is Popup)
			{
				(view as Popup).container = prefab.transform.Find("Container");
			}
			return view;
		}

		// A message popup: its title and message labels.
		private static T _message<T>(GameObject prefab) where T : PopupMessage
		{
			T view = _view<T>(prefab);
			view.title = _add<UILabel>(prefab, "Title");
			view.message = _add<UILabel>(prefab, "Message");
			return view;
		}
	}
}
