using System;
using System.Collections.Generic;
using Com.NordeVo.Core.Event;

namespace Com.NordeVo.Localization
{
	/// <summary>
	/// This interface defines nordevo localizer mechanisms.
	/// The nordevo localization is based on the Unity localization thank to the use of ILocalizationConfigProvider and ITextDbProvider but add some features.
	/// One of those feature is the fallback mechanism.
	/// 
	/// FALLBACKS
	/// When a localized text is asked to the localizer you have to specify a key os this text from the files downloaded from the server.
	/// But sometimes we need to specify a text which main vocation will be localized while we're prototyping.
	/// To avoid overhead on overriding the localisation files or deploying special localisation files on the server side, we prefered to set
	/// a fallback that is a mean to specify a default text to be returned if the sepcified key could not be found in the loaded localization files.
	/// 
	/// INJECTED PARAMETERS
	/// Some texts need to have additional injected parameters.  The text is formated with the given parameters.
	/// The injected parameters are define this way for example : "hello my name is {yourname}"
	/// Injection is performed by inserting delimiters {} aournd the wanted parameters. If one asks for a given injection, he mus also give
	/// a dictionnary of the parameter as a string to object pair (where the string shoulb be the same as the one used in the parameter).
	/// Examples :
	/// hello my name is John       ==></arameters>
	/// hello my name is {yourname} ==><"yourname", "John"></arameters>
	/// hello my name is {yourname} ==>
	/// </summary>
	public interface ILocalizer : IDisposable, IEventDispatcher
	{
		/// <summary>
		/// Get the localized text found in the loaded localization files named default.lang, categ.lang, lang.categ and lang.categ.default
		/// by giving it a localization key.
		/// Calls GetLocalizedText with given key as kay to search for and no fallback nor injected parameters.
		/// </summary>
		/// <returns>
		/// The localized text corresponding to the given key, or the key if text has not been found.
		/// </returns>
		/// <param name='key'>
		/// The localization key to search for in loaded localization files.
		/// </param>
		string GetLocalizedText(string key);

		/// <summary>
		/// Get the localized text found in the loaded localization files named default.lang, categ.lang, lang.categ and lang.categ.default
		/// by giving it a localization key.
		/// This localized text returned with the first default localization regarding the localization files read order.
		/// If the text with the given key's value is found, this text is immediatly returned.
		/// If the text is not found, the given key is also returned.
		/// The localized text will be injected with the given parmaters by using _TextInjector.
		/// </summary>
		/// <returns>
		/// The localized text corresponding to the given key, or the key if text has not been found..
		/// The localized text will be injected with the given parmaters by using _TextInjector.
		/// </returns>
		/// <param name='key'>
		/// The localization key to search for in loaded localization files.
		/// </param>
		/// <param name='injectParams'>
		/// Parameters to be injected in the localized text.
		/// Injected parameters are specified in the localized text using curly braces {} and injected parameters
		/// names must match parameters names contained in the given dictionnary.
		/// See _TextInjector for more details about injection.
		/// </param>
		string GetLocalizedText(string key, Dictionary<string, object> injectParams);

        /// <summary>
        /// Get the localized text found in the loaded localization files named default.lang, categ.lang, lang.categ and lang.categ.default
        /// by giving it a localization key.
        /// This localized text returned with the first default localization regarding the localization files read order.
        /// If the text with the given key's value is found, this text is immediatly returned.
        /// If the text is not found, the given key is also returned.
        /// The localized text will be injected with the given parameters by enumerating them in the text to compose and injecting them in the given order.
        /// <br><br>
        /// Example :
        /// <br>
        /// Let's say we want the text injected with parameters :<br>
        /// - name : "Judge Dred"   <br>
        /// - caseNumber : 187   <br>
        /// - misdemeanour : "catching bad guys"   <br>
        /// We should call the ILocalizer's method like this :
        /// <br>
        /// clientLocalizer.GetText("dredBio", new object[<br>
        ///		"Judge Dred",   <br>
        ///		187,    <br>
        ///		"bringin' law &amp; order into the Big Meg"   <br>
        ///		]);
        /// <br>
        /// If a text in a localization file is defined like this :
        /// <br>
        /// dredBio=Hi, my name is %s and I'm on duty for case %d. I've been dedicated to %s.
        /// <br>
        /// > It would be formated like this :
        /// <br>
        /// "Hi, my name is Judge Dred and I'm on duty for case 187. I've been dedicated to bringin' law &amp; order into the Big Meg."
        /// </summary>
        /// <returns>
        /// The localized text corresponding to the given key, or the key if text has not been found..
        /// The localized text will be injected with the given parameters by enumerating them in the text to compose and injecting them in the given order.
        /// </returns>
        /// <param name='key'>
        /// The localization key to search for in loaded localization files.
        /// </param>
        /// <param name='injectParams'>
        /// Parameters to be injected in the localized text.
        /// Injected parameters are specified in the localized text by enumerating them in the text to compose.
        /// If no parameterre given in the array, no injection is performed.
        /// </param>
        string GetLocalizedText(string key, Object[] injectParams);

        /// <summary>
        /// Get the localized text found in the loaded localization files named default.lang, categ.lang, lang.categ and lang.categ.default
        /// by giving it a localization key.
        /// This localized text returned with the first default localization regarding the localization files read order.
        /// If the text with the given key's value is found, this text is immediatly returned.
        /// If the text is not found, the given default value is  returned.
        /// </summary>
        /// <returns>
        /// The localized text corresponding to the given key, or the default value if text has not been found.
        /// </returns>
        /// <param name='key'>
        /// The localization key to search for in loaded localization files.
        /// </param>
        /// <param name='defaultText'>
        /// Default text to be used if nothing has been found with the given key..
        /// </param>
        string GetLocalizedText(string key, string defaultText);

        /// <summary>
        /// Get the localized text found in the loaded localization files named default.lang, categ.lang, lang.categ and lang.categ.default
        /// by giving it a localization key.
        /// This localized text returned with the first default localization regarding the localization files read order.
        /// If the text with the given key's value is found, this text is immediatly returned.
        /// If the text is not found, the given default value is  returned.
        /// If the text is found, it will be injected with the given injected parameters using the TextInjector class.
        /// </summary>
        /// <returns>
        /// The localized text corresponding to the given key, or the key if text has not been found..
        /// The localized text will be injected with the given parmaters by using _TextInjector.
        /// </returns>
        /// <param name='key'>
        /// The localization key to search for in loaded localization files.
        /// </param>
        /// <param name='injectParams'>
        /// Parameters to be injected in the localized text.
        /// Injected parameters are specified in the localized text using curly braces {} and injected parameters
        /// names must match parameters names contained in the given dictionnary.
        /// See _TextInjector for more details about injection.
        /// </param>
        /// <param name='defaultText'>
        /// Default text to be used if nothing has been found with the given key.
        /// </param>
        string GetLocalizedText(string key, Dictionary<string, object> injectParams, string defaultText);

        /// <summary>
        /// Get the localized text found in the loaded localization files named default.lang, categ.lang, lang.categ and lang.categ.default
        /// by giving it a localization key.
        /// This localized text returned with the first default localization regarding the localization files read order.
        /// If the text with the given key's value is found, this text is immediatly returned.
        /// If the text is not found, the given default value is returned.
        /// If the text is found,  it will be injected with the given parameters by enumerating them in the text to compose and injecting them in the given order.
        /// <br><br>
        /// Example :
        /// Please refer to the GetText(String, Object[]) method for an example.
        /// </summary>
        /// <returns>
        /// The localized text corresponding to the given key, or the default value if text has not been found.
        /// </returns>
        /// <param name='key'>
        /// The localization key to search for in loaded localization files.
        /// </param>
        /// <param name='injectParams'>
        /// Parameters to be injected in the localized text.
        /// Injected parameters are specified in the localized text by enumerating them in the text to compose.
        /// </param>
        /// <param name='defaultText'>
        /// Default text to be used if nothing has been found with the given key.
        /// </param>
        string GetLocalizedText(string key, object[] injectParams, string defaultText);

		/// <summary>
        /// Adds a key without localized text into the the default category. The default category might be defined in the loaded localization files.
        /// </summary>
        void AddIntoDefaultCategory(string key, string value);

		/// <summary>
		/// Gets a value indicating whether this instance is ready (Is localizer ready to process localization text request).
		/// </summary>
		/// <value><c>true</c> if this instance is ready; otherwise, <c>false</c>.</value>
		bool IsReady { get; }
	}
}
