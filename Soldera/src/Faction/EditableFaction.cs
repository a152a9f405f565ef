/*
 * Holds the in-progress state of a faction being created or edited: name, description, country,
 * recruitment type and blazon. Reset() sets CREATE mode with defaults; Reset(faction) loads an
 * existing faction in EDIT mode. Confirm packs the fields into a FactionEvent that names this
 * object as FactionActionHandler and dispatches it on the front dispatcher. Server progress then
 * returns through the OnFactionAction methods, which forward to the handler given to Confirm.
 * Changing the blazon is priced only in EDIT mode: SetBlazonId runs the purchase check, and the
 * charge is made in OnFactionActionSuccess.
 */
using Com.NordeVo.Core.Event;
using Soldera.Map.Blazon;
using Shop;
using UnityEngine;

namespace Faction
{
	public class EditableFaction : EventDispatcher, IEditableFaction, IFactionActionHandler, IPurchasable, IPurchaseListener
	{
		private Transaction _blazonEditionPrice;

		private IEventDispatcher _frontDispatcher;

		private ITransactionProvider _transactionProvider;

		/// <summary>
		/// Blazon currently chosen in the editor and sent by Confirm.
		/// </summary>
		private int _blazonId;

		/// <summary>
		/// Last blazon accepted by a purchase result; ResetBlazonId returns to it.
		/// </summary>
		private int _initialBlazonId;

		/// <summary>
		/// Blazon the faction has on the server. Choosing it again is nothing to purchase, and only
		/// a different blazon is charged on success.
		/// </summary>
		private int _savedBlazonId;

		private FactionEditionMode _mode;

		private FactionRecruitmentType _recruitmentType;

		private string _name;

		private string _desc;

		private Country _country;

		private Country _defaultCountry;

		private IFactionActionHandler _factionActionHandler;

		private IPurchaseListener _purchaseListener;

		/// <summary>
		/// Created on first use and reused by each Confirm.
		/// </summary>
		private FactionEvent _evtFaction;

		/// <summary>
		/// Stays null in CREATE mode; Reset(faction) fills it from the existing faction.
		/// </summary>
		private string _factionTag;

		private IWalletManager _walletManager;

		public FactionEditionMode EditionMode
		{
			get
			{
				return _mode;
			}
		}

		public Transaction BlazonEditionPrice
		{
			get
			{
				// Choosing a blazon during creation is free; the price applies only when editing.
				if (EditionMode == FactionEditionMode.CREATE)
				{
					return Transaction.ZERO;
				}
				return _blazonEditionPrice;
			}
		}

		public EditableFaction(Transaction blazonEditionPrice, IEventDispatcher frontDispatcher, Country defaultUserCountry, ITransactionProvider transactionProvider, IWalletManager walletManager)
		{
			_blazonEditionPrice = blazonEditionPrice;
			_frontDispatcher = frontDispatcher;
			_defaultCountry = defaultUserCountry;
			_transactionProvider = transactionProvider;
			_walletManager = walletManager;
		}

		public void SetBlazonId(int blazonId, IPurchaseListener purchaseHandler)
		{
			// Example: saved blazon 3, choose 3: the handler gets ERROR_NOTHING_TO_PURCHASE and
			// _blazonId is left unchanged. Choose 5 in EDIT mode with a nonzero price: an in-game
			// purchase starts.
			if (blazonId == _savedBlazonId)
			{
				if (purchaseHandler != null)
				{
					purchaseHandler.OnPurchaseResult(this, TransactionResult.ERROR_NOTHING_TO_PURCHASE);
				}
				return;
			}
			_blazonId = blazonId;
			_purchaseListener = purchaseHandler;
			// A free change reports SUCCESS at once, through the same path a finished purchase
			// uses.
			if (BlazonEditionPrice.IsZero())
			{
				OnPurchaseResult(this, TransactionResult.SUCCESS);
			}
			else
			{
				// This object is both the purchasable and the listener, so the result comes back
				// in OnPurchaseResult, which forwards it to purchaseHandler.
				_transactionProvider.StartInGamePurchase(this, this, _walletManager.MutableWallet.Clone());
			}
		}

		public void ResetBlazonId()
		{
			// Reverts to the blazon of the last successful purchase result, not to the saved one.
			_blazonId = _initialBlazonId;
		}

		public void Cancel()
		{
			// Cancelling discards every edit and returns to CREATE defaults.
			Reset();
		}

		public void Confirm(IFactionActionHandler handler)
		{
			_factionActionHandler = handler;
			// The mode decides whether the controller creates a new faction or edits the existing
			// one.
			string eventType = ((EditionMode == FactionEditionMode.CREATE) ? "EVT_CTR_FACTION_CREATE_FACTION" : "EVT_CTR_FACTION_EDIT_FACTION");
			_dispatchToController(eventType, _getFactionEvent());
		}

		public int BlazonId
		{
			get
			{
				return _blazonId;
			}
		}

		public FactionRecruitmentType RecruitmentType
		{
			get
			{
				return _recruitmentType;
			}
			set
			{
				// The enum's zero value is replaced with CLOSED, so the stored type is never that
				// value when set here.
				_recruitmentType = ((value != 0) ? value : FactionRecruitmentType.CLOSED);
			}
		}

		public string FactionName
		{
			get
			{
				return _name;
			}
			set
			{
				// The name is fixed once a faction exists; in EDIT mode the new value is logged
				// and discarded.
				if (EditionMode == FactionEditionMode.EDIT)
				{
					Debug.LogError("Cant modify faction name after creation!");
				}
				else
				{
					_name = value;
				}
			}
		}

		public string FactionDesc
		{
			get
			{
				return _desc;
			}
			set
			{
				_desc = value;
			}
		}

		public Country FactionCountry
		{
			get
			{
				return _country;
			}
			set
			{
				_country = value;
			}
		}

		public void OnPurchaseResult(IPurchasable purchased, TransactionResult state, IPurchasable needsToBeAccelerated = null)
		{
			if (state == TransactionResult.SUCCESS)
			{
				// On success, the chosen blazon becomes the one ResetBlazonId returns to.
				_initialBlazonId = _blazonId;
			}
			if (_purchaseListener != null)
			{
				_purchaseListener.OnPurchaseResult(purchased, state, needsToBeAccelerated);
			}
			// The listener is cleared so each purchase reports only once.
			_purchaseListener = null;
		}

		public Transaction Price
		{
			get
			{
				return BlazonEditionPrice;
			}
		}

		public string PurchasableName
		{
			get
			{
				return string.Empty;
			}
		}

		public void OnFactionActionServerCallStart(FactionActionType actionType)
		{
			if (_factionActionHandler != null)
			{
				_factionActionHandler.OnFactionActionServerCallStart(actionType);
			}
		}

		public void OnFactionActionError(FactionActionType actionType, Com.NordeVo.Calls.Dto.CallError error)
		{
			if (_factionActionHandler != null)
			{
				_factionActionHandler.OnFactionActionError(actionType, error);
			}
			// After an error the handler is released; on success, Reset releases it instead.
			_factionActionHandler = null;
		}

		public void OnFactionActionSuccess(FactionActionType actionType, IEventData data, string successEventType)
		{
			if (_factionActionHandler != null)
			{
				_factionActionHandler.OnFactionActionSuccess(actionType, data, successEventType);
			}
			// The price is charged only after the server confirms the edit, and only when the
			// blazon differs from the saved one and the price is nonzero. In CREATE mode the price
			// is zero, so nothing is charged there.
			if (_blazonId != _savedBlazonId && !BlazonEditionPrice.IsZero())
			{
				_transactionProvider.ExecuteTransactionAndGetRemainder(BlazonEditionPrice, true, false, null);
			}
			// After success, listeners and the handler are dropped and the editor returns to
			// CREATE defaults.
			Reset();
		}

		public void Reset()
		{
			if (!_disposed)
			{
				// Listeners are told before they are removed, so they can detach from this editor.
				DispatchEvent("EVT_WILL_DISPOSE");
				RemoveAllListeners();
				_factionActionHandler = null;
				_purchaseListener = null;
				_mode = FactionEditionMode.CREATE;
				_initialBlazonId = Blazon.DefaultBlazonIdForFactionCreation;
				_savedBlazonId = Blazon.DefaultBlazonIdForFactionCreation;
				_blazonId = Blazon.DefaultBlazonIdForFactionCreation;
				_recruitmentType = FactionRecruitmentType.INVITATION;
				_name = string.Empty;
				_desc = string.Empty;
				_country = _defaultCountry;
				_factionTag = null;
			}
		}

		public void Reset(global::Faction.Faction faction)
		{
			// The full reset runs first, notifying and removing listeners, and then the faction's
			// values overwrite the CREATE defaults.
			Reset();
			_mode = FactionEditionMode.EDIT;
			_savedBlazonId = faction.BlazonId;
			_blazonId = faction.BlazonId;
			_initialBlazonId = faction.BlazonId;
			// Applies the same zero-value mapping as the RecruitmentType setter.
			_recruitmentType = ((faction.RecruitmentType != 0) ? faction.RecruitmentType : FactionRecruitmentType.CLOSED);
			_name = faction.FactionName;
			_desc = faction.FactionDesc;
			_country = faction.FactionCountry;
			_factionTag = faction.FactionTag;
		}

		public override void Dispose()
		{
			// Reset runs before the fields are cleared, so EVT_WILL_DISPOSE still reaches the
			// attached listeners.
			Reset();
			_frontDispatcher = null;
			_blazonEditionPrice = null;
			_transactionProvider = null;
			_walletManager = null;
			_recruitmentType = FactionRecruitmentType.NONE;
			_name = null;
			_desc = null;
			_initialBlazonId = 0;
			_blazonId = 0;
			_savedBlazonId = 0;
			_country = null;
			_evtFaction = null;
			base.Dispose();
		}

		private void _dispatchToController(string eventType, IEventData data = null)
		{
			_frontDispatcher.DispatchEvent(eventType, data);
		}

		private FactionEvent _getFactionEvent()
		{
			// The event is created on first use; later calls rewrite every field, so no value
			// carries over from an earlier Confirm.
			if (_evtFaction == null)
			{
				_evtFaction = new FactionEvent();
			}
			_evtFaction.acceptApplication = false;
			_evtFaction.BlasonId = _blazonId;
			_evtFaction.chatMessageId = 0L;
			_evtFaction.Description = FactionDesc;
			_evtFaction.FactionActionHandler = this;
			_evtFaction.Name = FactionName;
			// Needs a non-null country, which Reset sets to the default or to the faction's
			// country.
			_evtFaction.OriginCode = FactionCountry.CountryCode;
			_evtFaction.RecruitmentType = RecruitmentType;
			_evtFaction.Tag = _factionTag;
			_evtFaction.UserId = null;
			return _evtFaction;
		}
	}
}
