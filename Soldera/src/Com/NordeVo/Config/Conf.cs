/*
 * Reads the device language and platform once and exposes the resulting language codes and data
 * folder paths. InitGameActor is the entry point: it fills the language fields through
 * _initLanguages, runs the base initializer and then signals readiness, and a second call returns
 * at once because of the _isInit guard. The two path properties are computed lazily on first read
 * and cached in protected fields, so they work whether or not InitGameActor has run. The language
 * properties return null until initialization has filled their backing fields.
 */
using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Model;
using UnityEngine;

namespace Com.NordeVo.Config
{
    public class Conf : BasicModel, IConfig, ILocalPathsConfig, ILocalizationConfig
    {

        public Conf()
        {
        }


        /// <summary>
        /// Languages are set before the base initializer and before the ready signal, so every
        /// language property already holds a value by the time the object reports itself ready.
        /// </summary>
        public override void InitGameActor()
        {
            if (_isInit)
            {
                return;
            }

            // Configuration order

       
            _initLanguages();
            
            base.InitGameActor();

            // Init complete
            _setReadyForGameInit();
        }

        #region LANGUAGE LABELS
        /// <summary>
        /// The code derived from the device's system language, even when that language is not
        /// supported; for example Japanese gives "ja" here while UsedLanguage falls back to "en".
        /// </summary>
        public string RealLanguage
        {
            get
            {
                return _realLanguage;
            }
        }
        /// <summary>
        /// The language actually used for text: RealLanguage when it is in SupportedLanguages,
        /// otherwise DefaultLanguage.
        /// </summary>
        public string UsedLanguage
        {
            get
            {
                return _usedLanguage;
            }
        }
        public string DefaultLanguage
        {
            get
            {
                return _defaultLanguage;
            }
        }
        /// <summary>
        /// Returns the list instance itself, so callers that change it change the list this object
        /// checks against.
        /// </summary>
        public List<string> SupportedLanguages
        {
            get
            {
                return _supportedLanguages;
            }
        }
        #endregion 

        #region PATHS

        #region BUNDLE PATH

        /// <summary>
        /// OUT: Path of the game data (read-only).
        /// </summary>
        public virtual string BundleDataPath
        {
            get
            {
                // Once computed, the path is reused for the life of the instance, so a later
                // platform check is never made.
                if (_bundleDataPath != null)
                {
                    return _bundleDataPath;
                }

                if (Application.platform == RuntimePlatform.IPhonePlayer)
                {
                    // On iOS, streaming data lives in the Raw folder inside the application data
                    // path.
                    _bundleDataPath = Application.dataPath + "/Raw";
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    _bundleDataPath = "jar:file://" + Application.dataPath + "!/assets";
                }
                else
                {
                    // All other platforms, including the editor, use the StreamingAssets folder
                    // under the data path.
                    _bundleDataPath = Application.dataPath + "/StreamingAssets";
                }

                return _bundleDataPath;
            }
        }

        #endregion 

        #region READ WRITE DATAS PATH
        /// <summary>
        /// OUT: Path of the device where the application data should be stored.
        /// </summary>
        public virtual string DevicePersistentDataPath
        {
            get
            {
                if (_devicePersistentDataPath != null)
                {
                    return _devicePersistentDataPath;
                }

                // Cached like the bundle path, so the value Unity reports on the first read is the
                // one returned afterwards.
                _devicePersistentDataPath = Application.persistentDataPath;

                return _devicePersistentDataPath;
            }
        }
        #endregion
        #endregion

        #region Disposable

        public override void Dispose()
        {
            if (_isInit)
            {
                
            }

            base.Dispose();
        }
        #endregion




        #region LANGUAGES
        /// <summary>
        /// Creates langages list.
        /// Init the userLanguage field.
        /// </summary>
        protected void _initLanguages()
        {
            // The order here has no effect on selection, which only uses Contains; "en" must stay
            // in the list because it is the default.
            _supportedLanguages = new List<string>(new string[]
            {
                "en",
                "fr",
				"de",
				"es",
				"it",
				"pt"
            });

            _defaultLanguage = "en";

            // Example: a device set to German maps to "de", which is in the supported list, so
            // both the real and the used language are "de"; a device set to Korean maps to "ko",
            // which is not, so the real language stays "ko" and the used language becomes "en".
            _realLanguage = _systemLanguageToCode(Application.systemLanguage);
            _usedLanguage = _supportedLanguages.Contains(_realLanguage) ? _realLanguage : _defaultLanguage;
        }

        /// <summary>
        /// Converts System languages to language codes.
        /// </summary>
        /// <param name="systemLanguage"></param>
        /// <returns></returns>
        protected string _systemLanguageToCode(SystemLanguage systemLanguage)
        {
            // Maps each listed Unity SystemLanguage value to a two-letter code.
            switch (systemLanguage)
            {
                case SystemLanguage.Afrikaans:
                    return "af";
                case SystemLanguage.Arabic:
                    return "ar";
                case SystemLanguage.Basque:
                    return "eu";
                case SystemLanguage.Belarusian:
                    return "be";
                case SystemLanguage.Bulgarian:
                    return "bg";
                case SystemLanguage.Catalan:
                    return "ca";
                case SystemLanguage.Chinese:
                    return "zh";
                case SystemLanguage.Czech:
                    return "cs";
                case SystemLanguage.Danish:
                    return "da";
                case SystemLanguage.Dutch:
                    return "nl";
                case SystemLanguage.English:
                    return "en";
                case SystemLanguage.Estonian:
                    return "et";
                case SystemLanguage.Faroese:
                    return "fo";
                case SystemLanguage.Finnish:
                    return "fi";
                case SystemLanguage.French:
                    return "fr";
                case SystemLanguage.German:
                    return "de";
                case SystemLanguage.Greek:
                    return "el";
                case SystemLanguage.Hebrew:
                    return "he";
                case SystemLanguage.Hugarian:
                    return "hu";
                case SystemLanguage.Icelandic:
                    return "is";
                case SystemLanguage.Indonesian:
                    return "id";
                case SystemLanguage.Italian:
                    return "it";
                case SystemLanguage.Japanese:
                    return "ja";
                case SystemLanguage.Korean:
                    return "ko";
                case SystemLanguage.Latvian:
                    return "lv";
                case SystemLanguage.Lithuanian:
                    return "lt";
                case SystemLanguage.Norwegian:
                    return "no";
                case SystemLanguage.Polish:
                    return "pl";
                case SystemLanguage.Portuguese:
                    return "pt";
                case SystemLanguage.Romanian:
                    return "ro";
                case SystemLanguage.Russian:
                    return "ru";
                case SystemLanguage.SerboCroatian:
                    return "hr";
                case SystemLanguage.Slovak:
                    return "sk";
                case SystemLanguage.Slovenian:
                    return "sl";
                case SystemLanguage.Spanish:
                    return "es";
                case SystemLanguage.Swedish:
                    return "sv";
                case SystemLanguage.Thai:
                    return "th";
                case SystemLanguage.Turkish:
                    return "tr";
                case SystemLanguage.Ukrainian:
                    return "uk";
                case SystemLanguage.Vietnamese:
                    return "vi";
                default:
                    // Any language without a case, including Unknown, is reported as "en", so
                    // RealLanguage can read "en" even when the device is set to something else.
                    return "en";
            }
        }
        #endregion
        #region PATHS
        protected string _bundleDataPath;
        protected string _devicePersistentDataPath;
        #endregion

        #region LANGUAGES
        protected List<string> _supportedLanguages;
        protected string _defaultLanguage;
        protected string _usedLanguage;
        protected string _realLanguage;

        #endregion
    }

  
}
