/*
 * Adds to a promo pack two countdowns that are managed separately, one for the offer and one for
 * the pass. The pass length and ratio are fixed at construction. Each Start method releases the
 * countdown of its own kind before creating a new one, so a restart never leaves two timers
 * firing. Both ended events are dispatched on the pack itself, while the base class's discount end
 * goes to the shop manager. Dispose clears both countdowns before the base releases the discount
 * countdown.
 */
using System;
using SOLDERA.Timer;

namespace Shop
{
    /// <summary>
    /// The starter pack: offered until its countdown ends, then, once bought, a scout time pass
    /// with its own countdown. The end of each is dispatched as EVT_STARTER_PACK_ENDED and
    /// EVT_STARTER_PACK_PASS_ENDED.
    /// </summary>
    public class StarterPack : PromoPack, IStarterPack
    {
        private int _passLengthHours;
        private double _passRatio;
        private Countdown _starterPackCountdown;
        private Countdown _starterPackPassCountdown;

        public StarterPack(IInAppPurchasableData data, IInAppPurchaseProduct regularPrice, IInAppPurchaseProduct discountedPrice, IDateProvider dates, ICountdownProvider countdownProvider, ShopManager shopManager, int passLengthHours, double passRatio)
            : base(data, regularPrice, discountedPrice, dates, countdownProvider, shopManager)
        {
            _passLengthHours = passLengthHours;
            _passRatio = passRatio;
        }

        public int PassLengthHours { get { return _passLengthHours; } }
        public double PassRatio { get { return _passRatio; } }

        /// <summary>
        /// Null until StartCountdown, and again after ClearCountdown.
        /// </summary>
        public Countdown StarterPackCountdown { get { return _starterPackCountdown; } }
        /// <summary>
        /// The pass countdown is null until StartCountdownPass, and again after ClearCountdown.
        /// </summary>
        public Countdown StarterPackPassCountdown { get { return _starterPackPassCountdown; } }

        public void StartCountdown(DateTime start, DateTime end)
        {
            // Without this step the replaced countdown would stay subscribed and still fire its
            // ended event.
            _clearPackCountdown();
            _starterPackCountdown = _countdownProvider.GetCountdown(start, end);
            _starterPackCountdown.AddEventListener(Countdown.Event.ENDED, _onStarterPackEnded);
        }

        public void StartCountdownPass(DateTime start, DateTime end)
        {
            // Only the pass countdown is replaced; a running offer countdown is kept.
            _clearPassCountdown();
            _starterPackPassCountdown = _countdownProvider.GetCountdown(start, end);
            _starterPackPassCountdown.AddEventListener(Countdown.Event.ENDED, _onStarterPackPassEnded);
        }

        public void ClearCountdown()
        {
            _clearPackCountdown();
            _clearPassCountdown();
        }

        private void _clearPackCountdown()
        {
            if (_starterPackCountdown != null)
            {
                // The handler is detached before Dispose, so the released countdown cannot call
                // back into this pack.
                _starterPackCountdown.RemoveEventListener(Countdown.Event.ENDED, _onStarterPackEnded);
                _starterPackCountdown.Dispose();
                _starterPackCountdown = null;
            }
        }

        private void _clearPassCountdown()
        {
            if (_starterPackPassCountdown != null)
            {
                _starterPackPassCountdown.RemoveEventListener(Countdown.Event.ENDED, _onStarterPackPassEnded);
                _starterPackPassCountdown.Dispose();
                _starterPackPassCountdown = null;
            }
        }

        private void _onStarterPackEnded()
        {
            DispatchEvent("EVT_STARTER_PACK_ENDED");
        }

        private void _onStarterPackPassEnded()
        {
            DispatchEvent("EVT_STARTER_PACK_PASS_ENDED");
        }

        public override void Dispose()
        {
            // The pack's own countdowns are cleared before the base removes the discount countdown
            // and its listeners.
            ClearCountdown();
            base.Dispose();
        }
    }
}
