using System;
using Com.NordeVo.Config;
using Com.NordeVo.Calls.Dto;
using Com.NordeVo.Core.Event;
using UnityEngine;
using Com.NordeVo.Version;

namespace Com.NordeVo.Localization
{
	/// <summary>
	/// This interface defines how client can communicate with a text database provider
	/// </summary>
	public interface ITextDbProvider : IDisposable, IEventDispatcher, IDbProvider 
	{
		/// <summary>
		/// Gets the data containing all localized text for c# part of the project.
		/// </summary>
		/// <value>The data.</value>
		LocalizedLabels LocalizedLabels { get;}

		/// <summary>
		/// Gets the text categ.
		/// </summary>
		/// <value>The text categ.</value>
		string Categ { get;}

		/// <summary>
		/// Gets the text language.
		/// </summary>
		/// <value>The text language.</value>
		string Language { get;}
	}
}
