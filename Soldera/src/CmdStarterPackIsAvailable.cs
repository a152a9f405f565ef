using Shop;
using Com.NordeVo.Core.Controller;
using Com.NordeVo.Core.Event;
using SOLDERA.Tutorial;

/// <summary>
/// Command available para les packs de démarrage
/// </summary>
public class CmdStarterPackIsAvailable : BasicController
{
    /// <summary>
    /// Gestionnaire des shops
    /// </summary>
    private ShopManager _shopManager;

    /// <summary>
    /// Fournisseur de date pour le gestionnaire du pack de démarrage
    /// </summary>
    private IDateProvider _dateProvider;

    /// <summary>
    /// Provider permettant de connaître l'avancée du tuto du joueur.
    /// </summary>
    private ITutorialProvider _tutorialProvider;

    public CmdStarterPackIsAvailable(ShopManager shopManager, IDateProvider dateProvider, ITutorialProvider tutorialProvider)
    {
        this._shopManager = shopManager;
        this._dateProvider = dateProvider;
        this._tutorialProvider = tutorialProvider;
    }

    /// <see cref="BasicController.HandleEvent(string, IEventData)"/>
    public override void HandleEvent(string eventType, IEventData data)
    {
        StarterPack pack = _shopManager.GetMutableStarterPack();

        // Does nothing once the pack is bought or its countdown has already started.
        if(pack == null || _shopManager.HasBoughtStartedPack || pack.StarterPackCountdown != null)
        {
            return;
        }

        //On attend que le tutorial linéaire soit fini
        if(_tutorialProvider.LinearIsComplete == false)
        {
            ((IEventDispatcher) _tutorialProvider).AddEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", OnTutorialStepChanged);
        }
        else
        {
            // The tutorial is already done, so the countdown starts right away.
            OnTutorialStepChanged();
        }
    }

    /// <summary>
    /// Gestionnaire appelé à chaque changement d'étape du tutorial linéaire.
    /// </summary>
    private void OnTutorialStepChanged()
    {
        //Si '_tutorialProvider.LinearIsComplete' est vrai, c'est que l'on attend que le tutorial linéaire soit finit
        if (_tutorialProvider.LinearIsComplete)
        {
            // The pack is fetched again because it could have changed while waiting for the
            // tutorial.
            StarterPack pack = _shopManager.GetMutableStarterPack();            

            //On ajuste la fin du pack de démarrage en fonction de quand le tutorial se finit
            if (_shopManager.StarterPackEndTimestampUtc == 0)
                _shopManager.StarterPackEndTimestampUtc = DateUtils.GetTimestampUTC(_dateProvider.SafeNowUTC.AddHours(pack.LengthHours));

            ((IEventDispatcher) _tutorialProvider).RemoveEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", OnTutorialStepChanged);
            // The end time is stored once and reused, so restarts continue the same countdown
            // rather than extending it.
            pack.StartCountdown(_dateProvider.SafeNowUTC, DateUtils.DateUTCFromTimestamp(_shopManager.StarterPackEndTimestampUtc));
            _shopManager.DispatchEvent("EVT_SHOP_STARTER_PACK_IS_AVAILABLE");
        }
    }

    /// <see cref="BasicController.Dispose"/>
    public override void Dispose()
    {
        this._shopManager = null;
        this._dateProvider = null;

        // Removes the listener in case the tutorial never finished while this command was alive.
        if (this._tutorialProvider != null)
        {
            ((IEventDispatcher) _tutorialProvider).RemoveEventListener("EVT_TUTO_LINEAR_ON_STEP_CHANGED", OnTutorialStepChanged);
            this._tutorialProvider = null;
        }

        base.Dispose();
    }
}
