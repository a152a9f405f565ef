/*
 * A rate-the-app popup with a five-star bar, a rate button, and either one large later button or a
 * no-thanks plus later pair. Awake caches the named child widgets and starts loading a texture
 * asynchronously; Show is only called once that texture arrives. Load sets the localized texts,
 * picks the button layout from the flag set by SetLayout, and locks or unlocks the stars according
 * to a game setting. When low ratings are in use, the player must tap a star first. The rate
 * button then opens a mail composer for ratings up to a configured threshold, or asks for the
 * review page.
 */
using UnityEngine;
using System.Collections.Generic;
using SOLDERA.Utility;
using System.Threading;
using Com.NordeVo.Core;
using Com.NordeVo.Core.Event;
using Com.NordeVo.Localization;
using GameSettings;

namespace SOLDERA.UI
{
    public class PopupRateThisApp : PopupBasic
    {
        /// <summary>
        /// Relative asset path loaded in Awake and released in OnDestroy under the same key.
        /// </summary>
        private const string path = "Textures/Map/popupzombie.png";

        private GameObject noButton;
        private GameObject laterButton;
        private GameObject bigLaterButton;

        public delegate void RateThisAppCallback();
        /// <summary>
        /// isShowReviewPage is false when a low rating was sent to the mail composer and true
        /// otherwise.
        /// </summary>
        public delegate void RateThisAppCallbackWithParameters(bool isShowReviewPage);
        public RateThisAppCallback OnNo;
        public RateThisAppCallback OnLater;
        public RateThisAppCallback OnDidAppear;
        public RateThisAppCallbackWithParameters OnYes;
        
        private UILabel noLabel;
        private UILabel yesLabel;
        private UILabel laterLabel;
        private UILabel bigLaterLabel;
        private UI2DSprite zombieSprite;
        private UILabel messageLabel;
        /// <summary>
        /// Chooses between the two button layouts; it must be set through SetLayout before Load,
        /// since only Load reads it.
        /// </summary>
        private bool needNoThanksLayout = false;
        /// <summary>
        /// Filled in Awake in order from Star0 to Star4, so a star's index plus one is the rating
        /// it gives.
        /// </summary>
        private IList<UIColorState> ratingStarColorStates = new List<UIColorState>();
        
        Plugin __plugin = null;
        /// <summary>
        /// Resolved on first use and cached afterwards; the dispatcher, localizer and settings
        /// manager below follow the same lazy pattern.
        /// </summary>
        private Plugin _plugin
        {
            get
            {
                if (__plugin != null) return __plugin;
                return __plugin = Plugin.Instance;
            }
        }
        
        IEventDispatcher __frontDispatcher = null;
        private IEventDispatcher _frontDispatcher
        {
            get
            {
                if (__frontDispatcher != null) return __frontDispatcher;
                return __frontDispatcher = _plugin.FrontDispatcher;
            }
        }

        /// <summary>
        /// One event object is reused for every mail request; its rate-this-app flag is set just
        /// before dispatch.
        /// </summary>
        private SOLDERA.Utility.MailComposerEvent _mailComposerEvent = new MailComposerEvent();
        
        private ILocalizer __localizer = null;
        private ILocalizer _localizer
        {
            get
            {
                if (__localizer != null) return __localizer;
                return __localizer = _plugin.GetGameActor<ILocalizer>();
            }
        }
        
        private GameSettingsManager __gameSettingsManager = null;
        private GameSettingsManager _gameSettingsManager
        {
            get
            {
                if (__gameSettingsManager != null) return __gameSettingsManager;
                return __gameSettingsManager = _plugin.GetGameActor<GameSettingsManager>();
            }
        }



        public PopupRateThisApp()
        {

            

        }
        
        // Use this for initialization
        public override void Awake()
        {
            base.Awake();
            
            // Each widget is looked up by name under the popup's root through the utility's Find,
            // so renaming a child in the hierarchy breaks the lookup.
            messageLabel = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gameObject.transform, "Message").GetComponent<UILabel>();
            zombieSprite = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gameObject.transform, "ZombieIcon").GetComponent<UI2DSprite>();
            noButton = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gameObject.transform, "NoButton").gameObject;
            laterButton = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gameObject.transform, "LaterButton").gameObject;
            bigLaterButton = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gameObject.transform, "BigLaterButton").gameObject;
            yesLabel = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gameObject.transform, "YesLabel").GetComponent<UILabel>();
            // The rate button's color state is kept, rather than the button itself, so it can be
            // shown locked until a star is picked.
            yesButtonColorState = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gameObject.transform, "YesButton").GetComponent<UIColorState>();
            noLabel = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gameObject.transform, "NoLabel").GetComponent<UILabel>();
            laterLabel = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gameObject.transform, "LaterLabel").GetComponent<UILabel>();
            bigLaterLabel = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gameObject.transform, "BigLaterLabel").GetComponent<UILabel>();
            
            ratingBarTransform = SOLDERA.Utility.NGUIUtility.GetInstance().Find(gameObject.transform, "RatingBar");
            
            // Stars are looked up as direct children of RatingBar; the order they are added here
            // defines the rating each star gives.
            ratingStarColorStates.Add(ratingBarTransform.FindChild("Star0").GetComponent<UIColorState>());
            ratingStarColorStates.Add(ratingBarTransform.FindChild("Star1").GetComponent<UIColorState>());
            ratingStarColorStates.Add(ratingBarTransform.FindChild("Star2").GetComponent<UIColorState>());
            ratingStarColorStates.Add(ratingBarTransform.FindChild("Star3").GetComponent<UIColorState>());
            ratingStarColorStates.Add(ratingBarTransform.FindChild("Star4").GetComponent<UIColorState>());
            
            // Show is only called from this callback, so the popup appears once the texture has
            // loaded.
            StreamingAssetUtility.LoadTextureAsync(path, true, ShowPopup, "Map");
        }

        void ShowPopup(Texture2D texture)
        {
            // A fresh material is built from the sprite's own shader before OnDidAppear, Show and
            // the sprite assignment.
            zombieSprite.material = new Material(zombieSprite.shader);
            if (OnDidAppear != null)
            {
                OnDidAppear.Invoke();
            }
            Show();
            // The sprite covers the whole texture, with its pivot at the bottom-left corner
            // (Vector2.zero).
            zombieSprite.sprite2D = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero);
        }

        public void SetMessage(string message)
        {
            messageLabel.text = message;
        }

        public void SetLayout(bool needNoThanksLayout)
        {
            this.needNoThanksLayout = needNoThanksLayout;
        }
        
        public override void Load()
        {
            base.Load();

            
            string title = _localizer.GetLocalizedText("RATE_APP_POPUP_TITLE", "HOW'S YOUR APOCALYPSE?");
            SetTitle(title);

            yesLabel.text = _localizer.GetLocalizedText("RATE_APP_POPUP_VALIDATE_BUTTON", "RATE ZOMBIE ZONE");
            laterLabel.text = _localizer.GetLocalizedText("RATE_APP_POPUP_LATER_BUTTON", "Maybe later");
            bigLaterLabel.text = _localizer.GetLocalizedText("RATE_APP_POPUP_LATER_BUTTON", "Maybe later");

            // With needNoThanksLayout true, No and Later appear side by side; with false, only the
            // big Later button shows.
            noButton.SetActive(needNoThanksLayout);
            laterButton.SetActive(needNoThanksLayout);
            bigLaterButton.SetActive(!needNoThanksLayout);
            
            if(needNoThanksLayout)
            {
                noLabel.text = _localizer.GetLocalizedText("RATE_APP_POPUP_NEVER_BUTTON", "No thanks");
            }

            // When low ratings are disabled, every star and the rate button start unlocked and
            // taps on stars are ignored. Otherwise they all start locked until the player picks a
            // star.
            if(_gameSettingsManager.IsDoNotUseLowRating)
            {
                for (int i = ratingStarColorStates.Count - 1; i >= 0; --i)
                {
                    var star = ratingStarColorStates[i];
                    
                    star.SetState(UIColorState.State.Unlock);
                }
                
                yesButtonColorState.SetState(UIColorState.State.Unlock);
            }
            else
            {
                for (int i = ratingStarColorStates.Count - 1; i >= 0; --i)
                {
                    var star = ratingStarColorStates[i];
                    
                    star.SetState(UIColorState.State.Lock);
                }
                
                yesButtonColorState.SetState(UIColorState.State.Lock);
            }
        }

        private Color enableColor = Color.white;
        private Color disableColor = new Color(0.28f, 0.28f, 0.25f, 1f);

        /// <summary>
        /// Rating chosen by the player, 1 to 5; zero means no star has been tapped yet, which
        /// blocks the rate button.
        /// </summary>
        private int fakeRateCounter = 0;
        private UIColorState yesButtonColorState;
        private Transform ratingBarTransform;
        
        public void OnTouchStar(Transform transform)
        {
            if(_gameSettingsManager.IsDoNotUseLowRating)
            {
                return;
            }
            
            // Walks from the last star to the first; once the tapped star is reached, it and every
            // star before it are unlocked and the later ones locked. For example, tapping Star2
            // locks Star4 and Star3, then unlocks Star2, Star1 and Star0 and sets the rating to 3.
            bool isSearchActive = false;
            for (int i = ratingStarColorStates.Count - 1; i >= 0; --i)
            {
                var star = ratingStarColorStates[i];
                
                if (star.transform == transform)
                {
                    isSearchActive = true;
                    fakeRateCounter = i + 1;
                    // Unlocking the rate button here makes it look usable as soon as any star has
                    // been picked.
                    yesButtonColorState.SetState(UIColorState.State.Unlock);
                }

                if (isSearchActive)
                {
                    star.SetState(UIColorState.State.Unlock);
                }
                else
                {
                    star.SetState(UIColorState.State.Lock);
                }
                
            }
        }

        public void OnTouchRateThisApp()
        {
            // With low ratings in use, the outcome depends on the picked rating; with them
            // disabled, the review page is always requested.
            if(!_gameSettingsManager.IsDoNotUseLowRating)
            {
                // No star picked: a toast is shown and the method returns without hiding, so the
                // popup stays open.
                if (fakeRateCounter <= 0)
                {
                    string label = _localizer.GetLocalizedText("RATE_APP_POPUP_TAP_STARS", "Tap the stars to give us a rating first.");

                    ToastManager.GetInstance().CreateToast(label);

                    return ;
                }
                else if (fakeRateCounter <= _gameSettingsManager.RangeLowRating)
                {
                    // Ratings up to RangeLowRating inclusive, for example 2 with a threshold of 2,
                    // open the mail composer through the front dispatcher and tell OnYes not to
                    // show the review page. A rating of 3 would take the else branch instead.
                    _mailComposerEvent.isRateThisAppMail = true;

                    _frontDispatcher.DispatchEvent("EVT_CTR_MAIL_SHOW", _mailComposerEvent);

                    if (OnYes != null)
                    {
                        OnYes.Invoke(false);
                    }
                }
                else
                {
                    if (OnYes != null)
                    {
                        OnYes.Invoke(true);
                    }
                }
            }
            else
            {
                if (OnYes != null)
                {
                    OnYes.Invoke(true);
                }
            }
            
            // Reached on every path except the no-rating toast.
            Hide();
        }
        
        /// <summary>
        /// OnNo and OnLater each fire their delegate first and then hide the popup.
        /// </summary>
        public void OnTouchNo()
        {
            if (OnNo != null)
            {
                OnNo.Invoke();
            }
            Hide();
        }

        public void OnTouchLater()
        {
            if (OnLater != null)
            {
                OnLater.Invoke();
            }
            Hide();
        }


        public override void OnDestroy()
        {
            OnYes = null;
            OnNo = null;
            OnLater = null;

            // Releases the texture loaded in Awake, using the same path key.
            StreamingAssetUtility.UnloadTexture (path);
            
            base.OnDestroy();
        }





    }
}
