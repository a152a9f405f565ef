/*
 * Wraps a catalogue entry together with its regular and discounted store products. Every catalogue
 * property reads straight through _data. Price picks between the two products each time it is
 * read, according to IsDiscounted. A discount countdown exists only when the entry was on sale at
 * construction and had an end time. Its end event is sent on the shop manager rather than on this
 * object. Dispose detaches and releases that countdown before the base dispose runs.
 */
using Com.NordeVo.Asset;
using Com.NordeVo.Core.Event;
using SOLDERA.Timer;

namespace Shop
{
    /// <summary>
    /// A catalogue entry joined with the store products of its SKUs. It is on sale while the store
    /// has its discounted SKU, until DiscountEndTimestamp when one is set (above 0). The end of a
    /// sale is told to the shop manager.
    /// </summary>
    public class InAppPurchasable : EventDispatcher, IInAppPurchasable
    {
        protected IInAppPurchasableData _data;
        protected IDateProvider _dates;
        protected ICountdownProvider _countdownProvider;
        protected ShopManager _shopManager;
        private IInAppPurchaseProduct _regularPrice;
        private IInAppPurchaseProduct _discountedPrice;
        private Countdown _discountEndCountdown;

        public InAppPurchasable(IInAppPurchasableData data, IInAppPurchaseProduct regularPrice, IInAppPurchaseProduct discountedPrice, IDateProvider dates, ICountdownProvider countdownProvider, ShopManager shopManager)
        {
            _data = data;
            _regularPrice = regularPrice;
            _discountedPrice = discountedPrice;
            _dates = dates;
            _countdownProvider = countdownProvider;
            _shopManager = shopManager;
            // A sale that is already over, or one with no end time, gets no countdown, so
            // DiscountEndCountdown stays null.
            if (IsDiscounted && data.DiscountEndTimestamp > 0)
            {
                _discountEndCountdown = countdownProvider.GetCountdown(dates.SafeNowUTC, DateUtils.DateUTCFromTimestamp(data.DiscountEndTimestamp));
                _discountEndCountdown.AddEventListener(Countdown.Event.ENDED, _onDiscountEnded);
            }
        }

        public string Id { get { return _data.Id; } }
        public AssetDefinition Asset { get { return _data.Asset; } }
        public IAPShopCategory ShopCategory { get { return _data.ShopCategory; } }
        public IAPHighlightType HighlightType { get { return _data.HighlightType; } }
        public int DiscountValue { get { return _data.DiscountValue; } }
        public string RegularPriceSku { get { return _data.RegularPriceSku; } }
        public string DiscountedPriceSku { get { return _data.DiscountedPriceSku; } }
        public Transaction Earnings { get { return _data.Earnings; } }
        public PromoPackData Promo { get { return _data.Promo; } }
        public long DiscountEndTimestamp { get { return _data.DiscountEndTimestamp; } }

        public bool IsDiscounted
        {
            get
            {
                if (_discountedPrice == null)
                {
                    return false;
                }
                // Example: with an end of 1000, a time of 999 is still discounted and a time of
                // 1000 is not. A missing discounted product overrides any timestamp.
                return _data.DiscountEndTimestamp <= 0 || _data.DiscountEndTimestamp > _dates.SafeNowTimestampUTC;
            }
        }

        public IInAppPurchaseProduct RegularPrice { get { return _regularPrice; } }
        public IInAppPurchaseProduct DiscountedPrice { get { return _discountedPrice; } }

        public IInAppPurchaseProduct Price
        {
            // This is re-evaluated on every read, so Price falls back to the regular product once
            // the end time passes, with no event needed.
            get { return IsDiscounted ? _discountedPrice : _regularPrice; }
        }

        public string StoreTitle
        {
            // This needs the product chosen by Price to be non-null.
            get { return Price.Title; }
        }

        public Countdown DiscountEndCountdown
        {
            get { return _discountEndCountdown; }
        }

        private void _onDiscountEnded()
        {
            _shopManager.DispatchEvent(InAppPurchaseEvent.EVT_INAPPPURCHASE_ON_SALE_CHANGED);
        }

        public override void Dispose()
        {
            // The countdown is null when the constructor started none.
            if (_discountEndCountdown != null)
            {
                // The listener is removed before Dispose, so the released countdown cannot call
                // _onDiscountEnded.
                _discountEndCountdown.RemoveEventListener(Countdown.Event.ENDED, _onDiscountEnded);
                _discountEndCountdown.Dispose();
                _discountEndCountdown = null;
            }
            base.Dispose();
        }
    }
}
