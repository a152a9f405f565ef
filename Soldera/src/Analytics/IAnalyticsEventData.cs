using System;
using System.Collections.Generic;

namespace Analytics
{
	/// <summary>
	/// This interface represent an instance that contains all the data for an eaction event
	/// </summary>
	public interface IAnalyticsEventData
	{
		/// <summary>
		/// Gets the action of the event
		/// </summary>
		/// <value>
		/// The action name
		/// </value>
		String Action { get; }

		/// <summary>
		/// Gets the dictionnary of all the parameters of the event, with in first the parameter name, and then the parameter value.
		/// </summary>
		/// <value>
		/// The parameters.
		/// </value>
		Dictionary<string, object> Parameters { get; }

		/// <summary>
		/// Determines whether the specified parameter is contained by the event.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the parameter with the given name is contained in the event; otherwise, <c>false</c>.
		/// </returns>
		/// <param name='name'>
		/// the parameter name
		/// </param>
		bool ContainsParameter(string name);

		/// <summary>
		/// Gets the parameter value.
		/// </summary>
		/// <returns>
		/// The parameter value.
		/// </returns>
		/// <param name='name'>
		/// the parameter name
		/// </param>
		object GetParameterValue(string name);

		/// <summary>
		/// Adds a new parameter to the event, if a parameter with the same name already exists, its value will be overridden.
		/// </summary>
		/// <param name='name'>
		/// the new parameter name
		/// </param>
		/// <param name='value'>
		/// the new parameter value
		/// </param>
		void AddParameter(string name, object value);
	}
}
