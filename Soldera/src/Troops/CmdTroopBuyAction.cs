/*
 * Buys a troop upgrade, acceleration or cancellation in two stages. First the shop runs an in-game
 * purchase against a cloned wallet; if that succeeds, a set-troop-level server call is queued.
 * Only one request is handled at a time. The pending event and call are held in _evt and _cai
 * until an answer or failure arrives, and _release clears both before the requester's listener is
 * told the outcome. The cloned wallet is applied to the shop only after the server returns a troop
 * level.
 */
using HQ;
using Shop;
using Wallet = Shop.Wallet;
using System;

using Com.NordeVo.Calls;
using Com.NordeVo.Calls.CD2;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using UnityEngine;
using SOLDERA.UI;

namespace Troops
{
	public class CmdTroopBuyAction : BasicController, ICallActionHandler, IPurchaseListener
	{
		// VARIABLES //
		private TroopActionPurchaseEvent _evt;
		/// <summary>
		/// This is set only once the purchase has succeeded and the call has been queued; while it
		/// is non-null, a server answer is awaited.
		/// </summary>
		private CallActionIn _cai;

		// DEPENDANCES //
		private ICallsMaker _callsMaker;
		private IShopManager _shopManager;
		private IDateProvider _dateProvider;

		// SERVICES //
		private PopupBusy popupBusy;



		// CONSTRUCT //
		public CmdTroopBuyAction(ICallsMaker callsMaker, IShopManager shopManager, IDateProvider dateProvider)
		{
			_callsMaker = callsMaker;
			_shopManager = shopManager;
			_dateProvider = dateProvider;
		}

		private void ShowPopupBusy()
		{
			HidePopupBusy();
			popupBusy = SOLDERA.UI.PopupManager.GetInstance().CreatePopupBusy();
		}

		private void HidePopupBusy()
		{
			if (popupBusy != null)
			{
				popupBusy.Hide();
				popupBusy = null;
			}
		}
		// REQUIRED METHODS //
		// C'est une Cmd netWork Only !

		public override void HandleEvent(string eventType, IEventData data)
		{
			if (data == null || !(data is TroopActionPurchaseEvent)) return;

			var ev = ((TroopActionPurchaseEvent)data);

			// test params
			if ((ev.InGamePurchasable == null)
				||
				((ev.PurchaseType != TroopPurchaseType.Acceleration) &&
				 (ev.PurchaseType != TroopPurchaseType.Upgrade) &&
				 (ev.PurchaseType != TroopPurchaseType.Cancel))
				)
			{
				if (ev.InGamePurchaseListener != null) ev.InGamePurchaseListener.OnPurchaseResult(ev.InGamePurchasable, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				return;
			}

			// prevent concurent actions
			if (_evt != null || _cai != null)
			{
				// If either field is set, a purchase or a server call is still in flight, so the
				// new request is refused and the stored one is left untouched.
				if (ev.InGamePurchaseListener != null) ev.InGamePurchaseListener.OnPurchaseResult(ev.InGamePurchasable, TransactionResult.ERROR_GENERIC);
				return;
			}

			// Store in cmd params
			_evt = ev;
			// The purchase is given this copy. The copy is applied to the shop manager only in
			// _onCallSuccess, after the server accepts the level change.
			_evt.TemporaryWallet = (Wallet)_shopManager.MutableWallet.Clone();

			// start transaction
			_shopManager.StartInGamePurchase(_evt.InGamePurchasable, this, _evt.TemporaryWallet);
		}

		private void _onCallSuccess()
		{
			if (_evt == null || _evt.InGamePurchasable == null)
			{
				_release();
				return;
			}

			var purchasable = _evt.InGamePurchasable;
			var listener = _evt.InGamePurchaseListener;
			var temporaryWallet = (Wallet)_evt.TemporaryWallet;

			// State is cleared before the listener runs, so a listener that starts another
			// purchase from its callback is not refused as concurrent.
			_release();

			_shopManager.ApplyWallet(temporaryWallet);

			if (listener != null) listener.OnPurchaseResult(purchasable, TransactionResult.SUCCESS);
		}

		public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			if (_evt == null)
			{
				_release();
				return;
			}

			// test params
			if ((purchased != _evt.InGamePurchasable) ||
				!(_evt.InGamePurchasable is Troop) ||
				_evt.TroopType == TroopType.NONE
				)
			{
				if (_evt.InGamePurchaseListener != null) _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, TransactionResult.ERROR_GENERIC);
				_release();
				return;
			}

			// test transaction
			if (state != TransactionResult.SUCCESS)
			{
				if (_evt.InGamePurchaseListener != null) _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, state, needsToBeAccelerated);
				_release();
				return;
			}

			// All PP test are done , let's shoot
			var troop = (Troop)_evt.InGamePurchasable;

			int levelIndex = -1;
			int count = -1;
			long endTimestamp = -1;
			var type = _evt.TroopType;
			var cs = CallActionsUtility.Instance;
			bool shouldCall = false;

			// Prepare call
			if (_evt.PurchaseType == TroopPurchaseType.Upgrade)
			{
				if (troop.NextLevel.LevelPrice.HasTimeConstraint)
				{
					// A timed upgrade sends the current level, the target level in count and an
					// end time in milliseconds. For example, a 60 s upgrade ends at now + 60000.
					endTimestamp = _dateProvider.SafeNowTimestampUTC + Convert.ToInt64(troop.NextLevel.LevelPrice.TimeInSeconds * 1000);
					count = troop.NextLevel.LevelIndex;
					levelIndex = troop.LevelIndex;
				}
				else 
				{
					// An instant upgrade sends the next level directly and leaves count and
					// endTimestamp at -1.
					levelIndex = troop.NextLevel.LevelIndex;
				}
				shouldCall = true;
			}
			else if (_evt.PurchaseType == TroopPurchaseType.Acceleration)
			{
				if (!troop.IsUnderConstruction)
				{
					if (_evt.InGamePurchaseListener != null) _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
					_release();
					return;
				}

				levelIndex = troop.LevelIndex;
				shouldCall = true;
			}
			else if (_evt.PurchaseType == TroopPurchaseType.Cancel)
			{
				if (!troop.IsUnderConstruction)
				{
					if (_evt.InGamePurchaseListener != null) _evt.InGamePurchaseListener.OnPurchaseResult(_evt.InGamePurchasable, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
					_release();
					return;
				}

				// Cancelling sends the level below the current index; for example, 3 becomes 2.
				levelIndex = troop.LevelIndex - 1;
				shouldCall = true;
			}


			if (shouldCall)
			{
				ShowPopupBusy();
				// The busy popup stays up until a matching answer arrives in OnCallActionResult or
				// OnCallActionError.
				_cai = _callsMaker.AddCallAction(cs.BuildSetTroopLevel(type, levelIndex, count, endTimestamp), this);
			}
		}

		// PRIVATE METHODS //
		private bool _isCallAnswerForMe(Com.NordeVo.Calls.Dto.CallActionOut answer)
		{
			if (_cai == null) return false;
			if (answer == null) return false;
			if (answer.action_id != _cai.action_id)
			{
				return false;
			}
			return true;
		}

		public void OnCallActionError(CallActionOut result)
		{

			if (!_isCallAnswerForMe(result)) return;
			HidePopupBusy();

			if (_evt == null || _evt.InGamePurchasable == null)
			{
				_release();
				return;
			}

			var purchasable = _evt.InGamePurchasable;
			var listener = _evt.InGamePurchaseListener;

			_release();

			// Every call error is reported as an unreachable server, including one forwarded from
			// a result that lacks set_troop_level.
			if (listener != null) listener.OnPurchaseResult(purchasable, TransactionResult.ERROR_CANT_REACH_SERVER);
		}

		public void OnCallActionResult(CallActionOut result)
		{

			if (!_isCallAnswerForMe(result)) return;
			HidePopupBusy();

			// this really should be true but it's never too fool proof
			if (result.set_troop_level == null)
			{
				// This runs while _cai is still set, so the error path's action_id check still
				// matches. If _cai were cleared first, that check would return silently and the
				// request would stay pending.
				OnCallActionError(result);
				return;
			}

			_cai = null;

			_onCallSuccess();
		}

		public override void Dispose()
		{
			_callsMaker = null;
			_shopManager = null;
			_dateProvider = null;
			_release();
			base.Dispose();
		}

		private void _release()
		{
			_evt = null;
			_cai = null;
		}
	}
}
