/*
 * Wraps a button read result. The constructor rejects a null list, keeps the values only when the
 * read had no error and the list is not empty, and otherwise stores the error type; Update
 * replaces the values on later reads.
 */
#region using

using System;
using System.Collections.Generic;
using Dalnonia.SICom.Infrastructure.Hardware;

#endregion

namespace Dalnonia.SICom.App.Engine.Dto
{
	public class CommandResponseButton
	{
		#region Constructors and Destructors

		public CommandResponseButton(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType)
		{
			if (dataResponse == null)
				throw new ArgumentNullException("dataResponse");

            IsChange = true;
		    if (!error)
			{
				DataResponse = dataResponse.Count > 0
								? dataResponse
								: null;
			}
			else
			{
				ErrorType = errorType;
			}
		}
		#endregion

		#region Properties

		public List<object> DataResponse { get; set; }

		public bool IsChange { get; private set; }

		/// <summary>
		/// Se obtiene el tipo de error
		/// </summary>
		public AgentModbusErrorType ErrorType { get; set; }
		#endregion

		#region Public Members

		/// <summary>
		/// A null list is ignored and leaves IsChange as it was. Any other list, even one equal to
		/// the current values, sets IsChange to true, and an empty list sets DataResponse to null.
		/// </summary>
		public void Update(List<object> dataResponse)
		{
			if (dataResponse != null)
			{
				DataResponse = dataResponse.Count > 0
								? dataResponse
								: null;
                IsChange = true;
			}
		}
		#endregion

	}
}
