using System.Collections.Generic;
using UnityEngine;

namespace Com.NordeVo.Config
{
	/// <summary>
	/// This interface defines how client can communicate with a localization config.
	/// </summary>
	public interface ILocalizationConfig
    {
        /// <summary>
        /// Returns the implicit code of the user's language on the device
        /// Example : in China, this function will return "zh"
        /// </summary>
        /// <value>The language.</value>
        string RealLanguage { get; }

        /// <summary>
        /// Returns the code of the supported language that represents the user's implicit language code.
        /// Example : in China, this function will return the supported language code equivalent which is "FP" (Fake Poltergeist).
        /// If no equivalent is found, the game's default system language is returned (en for now).
        /// </summary>
        /// <value>The language.</value>
        string UsedLanguage { get; }

        /// <summary>
        /// Gets the default language which is the forced supported language due to the lack of corresponding language in the game's supported languages.
        /// </summary>
        /// <value>The default language.</value>
        string DefaultLanguage { get; }

        /// <summary>
        /// Gets the supported languages (have at least 1 loca file in the StreamingAssets path).
        /// List of the languages identity codes that the game supports.
        /// Example : "en" for English, "fr" for French, "es" for Spanish, etc...
        /// </summary>
        /// <value>The supported languages.</value>
        List<string> SupportedLanguages { get; }
    }
}
