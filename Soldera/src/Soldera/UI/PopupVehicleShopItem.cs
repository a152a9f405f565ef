/*
 * Shows one vehicle offered in the vehicle shop popup and passes a tap on it to a selection
 * callback. Awake finds the item's child widgets under root by name and keeps them. SetData stores
 * the vehicle, finds the shop popup in the scene and calls OnLoad, which fills either the locked
 * or the unlocked panel and hides the widgets that do not apply. Reset turns every widget back on
 * and clears the data and the callback, so the item can be filled again; OnDestroy also calls it.
 * Awake must run before SetData, because OnLoad writes into the widgets Awake found.
 */
using System;
using Com.NordeVo.Core;
using HQ;
using SOLDERA.UI;
using SOLDERA.Utility;
using UnityEngine;

namespace SOLDERA.UI
{
    public class PopupVehicleShopItem : MonoBehaviour
    {
        public Transform root;

        /// <summary>
        /// Holds the object given to SetData. OnLoad and OnTouch cast it to IVehicleForSale, so any
        /// other type throws InvalidCastException there.
        /// </summary>
        private object data;

        /// <summary>
        /// Set in SetData by searching the scene, not in Awake, so it refers to whichever
        /// PopupVehicleShop exists when data is assigned.
        /// </summary>
        private PopupVehicleShop vehicleShop;
        private UILabel titleLabel;
        
        /// <summary>
        /// Parent of the four price slots. Price0 to Price2 show construction currencies 1 to 3,
        /// and Price3 shows the strong currency (see OnLoadPrice).
        /// </summary>
        private UIWidget pricesTransform;
        private Transform price0Transform;
        private Transform price1Transform;
        private Transform price2Transform;
        private Transform price3Transform;
        
        private UILabel builtLabel;
        private UISprite timeSprite;
        
        private Transform locked;
        private Transform unlocked;
        
        private UISprite vehicleSprite;

        private UIColorState colorState;

        #region Actor hack
        /// <summary>
        /// Each cached service below is resolved on first read and kept. A null result is not
        /// cached, so the next read asks again.
        /// </summary>
        private Plugin __plugin;
        
        Plugin _plugin
        {
            get
            {
                if (null != __plugin)
                {
                    return __plugin;
                }
                return __plugin = Plugin.Instance;
            }
        }

        private Com.NordeVo.Localization.ILocalizer __localizer;
        
        private Com.NordeVo.Localization.ILocalizer _localizer
        {
            get
            {
                if (__localizer != null)
                {
                    return __localizer;
                }
                return __localizer = _plugin.GetGameActor<Com.NordeVo.Localization.ILocalizer>();
            }
        }
            
        private global::HQ.IHQInventoryProvider __hqInventory;

        private global::HQ.IHQInventoryProvider _hqInventory
        {
            get
            {
                if (__hqInventory != null)
                {
                    return __hqInventory;
                }
                return __hqInventory = _plugin.GetGameActor<global::HQ.IHQInventoryProvider>();
            }
        }

        private IDateProvider __dates;

        private IDateProvider _dates
        {
            get
            {
                if (__dates != null)
                {
                    return __dates;
                }
                return __dates = _plugin.GetGameActor<IDateProvider>();
            }
        }
        #endregion

        public void Awake()
        {
            titleLabel = NGUIUtility.GetInstance().Find(root, "Title").GetComponent<UILabel>();
            
            locked = NGUIUtility.GetInstance().Find(root, "Locked");
            unlocked = NGUIUtility.GetInstance().Find(root, "Unlocked");
            
            pricesTransform = NGUIUtility.GetInstance().Find(root, "Prices").GetComponent<UIWidget>();
            price0Transform = pricesTransform.transform.FindChild("Price0");
            price1Transform = pricesTransform.transform.FindChild("Price1");
            price2Transform = pricesTransform.transform.FindChild("Price2");
            price3Transform = pricesTransform.transform.FindChild("Price3");

            builtLabel = NGUIUtility.GetInstance().Find(root, "Built").GetComponent<UILabel>();
            // The built caption is localized once here, with "Built" as the fallback text; only
            // its Amount child changes per vehicle.
            builtLabel.text = _localizer.GetLocalizedText("LABEL_BUILT", "Built");

            timeSprite = NGUIUtility.GetInstance().Find(root, "Time").GetComponent<UISprite>();
            
            vehicleSprite = NGUIUtility.GetInstance().Find(root, "Vehicle").GetComponent<UISprite>();

            colorState = root.GetComponent<UIColorState>();
        }
        
        public void Start()
        {
        }
        
        public object GetData()
        {
            return data;
        }
        
        /// <summary>
        /// OnLoad only hides widgets and never re-shows them. A reused item must therefore be Reset
        /// before SetData, or the slots and panels hidden for the previous vehicle stay hidden.
        /// </summary>
        public void SetData(object data)
        {
            this.data = data;

            vehicleShop = FindObjectOfType(typeof(PopupVehicleShop)) as PopupVehicleShop;
            
            OnLoad();
        }

        /// <summary>
        /// OnTouch invokes this with the touched item when the vehicle is not locked. Reset clears
        /// it.
        /// </summary>
        public delegate void OnSelectCallback(PopupVehicleShopItem vehicleShopItem);
        public OnSelectCallback OnSelect;

        public UIColorState GetColorState()
        {
            return colorState;
        }

        private void OnLoad()
        {
            // With no data the widgets keep whatever state they were in.
            if (GetData() == null) return;

            IVehicleForSale vehicle = (IVehicleForSale) GetData();

            titleLabel.text = vehicle.Description.Title;
            
            vehicleSprite.spriteName = vehicle.Description.Asset.Id;
            
            // Either lock reason shows the locked panel. When both flags are set, the max-count
            // message wins because it is checked first.
            if (vehicle.IsLocked || vehicle.IsLockedBecauseOfMaxCountReached)
            {        
                unlocked.gameObject.SetActive(false);

                string vehicleName = null;
                string message = null;
                
                if (vehicle.IsLockedBecauseOfMaxCountReached)
                {
                    vehicleName = vehicle.Description.Title;
                    message = _localizer.GetLocalizedText("POPUP_VEHICLE_CONSTRAINT_REACHED_MAX_LEVEL", new string[] { vehicleName }, "Maximum count of {0} is reached.");
                }
                else
                {
                    // The level constraint is shown with its zero-based Index plus one, so Index 2
                    // reads "level 3". The name in this message comes from the player's owned RV,
                    // not from the vehicle for sale.
                    Level.LevelDataConstraint levelDataConstraint = vehicle.LevelPrice.LevelConstraint;

                    if(levelDataConstraint != null)
                    {                
                        string constraintLevel = (levelDataConstraint.Index + 1).ToString();

                        IHQInventoryProvider hqProvider = _hqInventory;
						
                        IVehicleOwned vehicleOwned = hqProvider.GetOwnedVehicle(VehicleType.RV);

                        vehicleName = vehicleOwned.Description.Title;

                        message = _localizer.GetLocalizedText("POPUP_VEHICLE_CONSTRAINT_REACH_LEVEL", new string[] { vehicleName, constraintLevel }, "You need to reach {0} level {1}.");
                    }
                    else
                    {
                        vehicleName = vehicle.Description.Title;

                        message = _localizer.GetLocalizedText("POPUP_VEHICLE_CONSTRAINT_UNKNOWN", new string[] { vehicleName }, "{0} is locked");
                    }
                }
                // The message label is looked up on each load instead of being cached in Awake.
                locked.FindChild("Message").GetComponent<UILabel>().text = message;
                
                
                // The root's color state marks the whole item as locked. The unlocked branch sets
                // Unlock instead.
                colorState.SetState(UIColorState.State.Lock);
            }
            else
            {
                locked.gameObject.SetActive(false);
            
                unlocked.FindChild("Message").GetComponent<UILabel>().text = vehicle.Description.Subtitle;

                // Build time is stored in seconds and formatted by the date provider. For example,
                // 5400 becomes a TimeSpan of 1 h 30 min before localization. Without a time
                // constraint the time sprite is hidden.
                if (vehicle.LevelPrice.HasTimeConstraint)
                {
                    TimeSpan time = TimeSpan.FromSeconds(vehicle.LevelPrice.TimeInSeconds);
                    string timeAsString = _dates.GetTimeSpanToLocalizedString(time);

                    timeSprite.GetComponentInChildren<UILabel>().text = timeAsString;
                }
                else
                {
                    timeSprite.gameObject.SetActive(false);
                }

                // Prefixing string.Empty makes the + operators concatenate, so owning 3 of at most
                // 5 shows "3/5".
                builtLabel.transform.Find("Amount").GetComponent<UILabel>().text = string.Empty + vehicle.CurrentOwnedCount + "/" + vehicle.MaxOwnedCount; 

                OnLoadPrice(vehicle);
                
                colorState.SetState(UIColorState.State.Unlock);
            }
        }

        /// <summary>
        /// Each slot is filled only when its currency amount is non-zero; otherwise the slot is
        /// hidden. A null price therefore hides all four slots. Math.Abs shows the magnitude, so an
        /// amount stored as -250 is displayed as 250.
        /// </summary>
        private void OnLoadPrice(IVehicleForSale vehicle)
        {
            Shop.Transaction tmpPrice = vehicle.LevelPrice.Price;

            if (tmpPrice != null && tmpPrice.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_1) != 0)
            {
                price0Transform.FindChild("Amount").GetComponent<UILabel>().text = Math.Abs(tmpPrice.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_1)).ToString();
            }
            else
            {
                price0Transform.gameObject.SetActive(false);
            }

            if (tmpPrice != null && tmpPrice.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_2) != 0)
            {
                price1Transform.FindChild("Amount").GetComponent<UILabel>().text = Math.Abs(tmpPrice.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_2)).ToString();
            }
            else
            {
                price1Transform.gameObject.SetActive(false);
            }

            if (tmpPrice != null && tmpPrice.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_3) != 0)
            {
                price2Transform.FindChild("Amount").GetComponent<UILabel>().text = Math.Abs(tmpPrice.GetItemValue(Shop.CurrencyType.CONSTRUCTION_CURRENCY_3)).ToString();
            }
            else
            {
                price2Transform.gameObject.SetActive(false);
            }

            if (tmpPrice != null && tmpPrice.GetItemValue(Shop.CurrencyType.STRONG_CURRENCY) != 0)
            {
                price3Transform.FindChild("Amount").GetComponent<UILabel>().text = Math.Abs(tmpPrice.GetItemValue(Shop.CurrencyType.STRONG_CURRENCY)).ToString();
            }
            else
            {
                price3Transform.gameObject.SetActive(false);
            }
        }
        
        /// <summary>
        /// Taps on a locked item, for either reason, do nothing. Otherwise the callback runs first,
        /// and only then is the shop's OnTouchBack called with null.
        /// </summary>
        public void OnTouch(Transform transform)
        {
            IVehicleForSale vehicle = (IVehicleForSale)GetData();
            
            if (vehicle.IsLocked || vehicle.IsLockedBecauseOfMaxCountReached) return;
            
            if (OnSelect != null)
            {
                OnSelect(this);
            }

            vehicleShop.OnTouchBack(null);
        }

        /// <summary>
        /// Puts the item back to its pre-OnLoad state: collider enabled, time sprite, all price
        /// slots and both panels active. Data and callback are cleared, so GetData returns null
        /// until the next SetData.
        /// </summary>
        public void Reset()
        {
            BoxCollider boxCollider = root.GetComponent<BoxCollider>();
            boxCollider.enabled = true;
            
            timeSprite.gameObject.SetActive(true);
            
            price0Transform.gameObject.SetActive(true);
            price1Transform.gameObject.SetActive(true);
            price2Transform.gameObject.SetActive(true);
            price3Transform.gameObject.SetActive(true);

            data = null;
            OnSelect = null;
            
            locked.gameObject.SetActive(true);
            unlocked.gameObject.SetActive(true);
        }
        
        /// <summary>
        /// Running Reset on destroy drops the OnSelect delegate, so the item no longer holds a
        /// reference to its subscriber.
        /// </summary>
        public void OnDestroy()
        {
            Reset();
        }
    }
}
