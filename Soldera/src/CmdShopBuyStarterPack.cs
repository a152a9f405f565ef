/*
 * Handles a request to buy the starter pack. It does nothing if the shop manager reports the pack
 * as already bought. Otherwise it shows the loader on the starter-pack popup if that popup is
 * open, and starts the in-app purchase with itself as the result listener.
 */
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using SOLDERA.UI;
using Shop;

public class CmdShopBuyStarterPack:BasicController, IInAppPurchaseListener
{
	private IShopManager _shopManager;
	private ILocalizer _localizer;
	
	public CmdShopBuyStarterPack(IShopManager shopManager, ILocalizer localiser)
	{
		_shopManager = shopManager;
		_localizer = localiser;
	}
	
	public override void HandleEvent (string eventType, IEventData data)
	{
		if(_shopManager.HasBoughtStartedPack)
		{
			return;
		}
		PopupStarterPack starting = PopupManager.GetInstance().GetPopup<PopupStarterPack>();
	
		if(starting != null)
		{
			starting.ShowLoader();
		}
		_shopManager.StartInAppPurchase(_shopManager.StarterPack, this);
	}
	
	#region IInAppPurchaseListener implementation
	
	/// <summary>
	/// Hides the popup's loader on every result. A localized error message appears only for results
	/// other than success or user cancellation.
	/// </summary>
	public void OnPurchaseResult (IInAppPurchasable purchased, InAppPurchaseResult state)
	{
		
		PopupStarterPack starting = PopupManager.GetInstance().GetPopup<PopupStarterPack>();
	
		if(starting != null)
		{
			starting.HideLoader();
		}
		// A user cancellation is handled like success: the loader goes away but no message is
		// shown.
		if(state != InAppPurchaseResult.SUCCESS && state != InAppPurchaseResult.USER_CANCELLED)
		{
			string title = _localizer.GetLocalizedText("TITLE_SORRY", "Sorry");
			string body = _localizer.GetLocalizedText("ERROR_OCCURED", "Error occured.");
			PopupManager.GetInstance().CreatePopupMessage(title,body);
		}
		
		
	}
	
	#endregion
	
	public override void Dispose ()
	{
		_shopManager = null;
		_localizer = null;
		base.Dispose ();
	}
}
