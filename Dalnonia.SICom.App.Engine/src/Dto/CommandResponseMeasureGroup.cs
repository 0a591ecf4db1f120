/*
 * Holds one float measure of a group. It is built from a single, already read nullable float, with
 * Id and Position set by the caller. UpdateOFF refreshes it from a list read and reports through
 * IsChange whether the value changed, and MeasureText formats like the single measure, with
 * optional Decimals or a dash for null.
 */
#region using

using System;
using System.Collections.Generic;
using Dalnonia.SICom.Infrastructure.Hardware;

#endregion

namespace Dalnonia.SICom.App.Engine.Dto
{
	public class CommandResponseMeasureGroup
	{
		#region Constructors and Destructors

		public CommandResponseMeasureGroup(float? dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType)
		{
			// A null value throws even when error is true. On error, Measure stays null and only
			// the error details are set.
			if (dataResponse == null)
				throw new ArgumentNullException("dataResponse");

		    IsChange = true;
			if (!error)
			{
				float valor = 0;
				if (float.TryParse(dataResponse.ToString(), out valor))
					Measure = valor;
				else
					Measure = null;
			}
			else
			{
			    ErrorDescription = errorDescription;
				ErrorType = errorType;
			}
		}
		#endregion

		#region Properties

		public float? Measure { get; set; }

		public string MeasureText { 
			get 
			{           
                if (Decimals != null)
                    if (Measure != null)
                        return ((float)Measure).ToString("N" + Decimals);

                if (Measure != null)
                    return ((float)Measure).ToString();
                return "-";
			} 
		}

		public int Id { get; set; }

		#endregion

		#region Public Members

		public int Position { get; set; }

		public string Unit { get; set; }

		public int? Decimals { get; set; }

		public bool IsChange { get; private set; }

		#region Error

		public string ErrorDescription { get; set; }

		public AgentModbusErrorType ErrorType { get; set; }

		#endregion

		#endregion

		/// <summary>
		/// Parses the first element as a float. An equal value sets IsChange false and a new value
		/// is stored; empty or unparsable input sets the value to null with IsChange true; a null
		/// list clears only a present value.
		/// </summary>
		public void UpdateOFF(List<object> dataResponse)
		{

			if (dataResponse != null)
			{
				float valor = 0;
				if (dataResponse.Count > 0)
				{
					if (float.TryParse(dataResponse[0].ToString(), out valor))
					{
						if (valor != Measure)
						{
							IsChange = true;
							Measure = valor;
						}
						else
						{
							IsChange = false;
						}
					}
					else
					{
						IsChange = true;
						Measure = null;
					}
				}
				else
				{
					IsChange = true;
					Measure = null;
				}
			}
			else
			{
				if (Measure != null)
				{
					IsChange = true;
					Measure = null;
				}
				else
				{
					IsChange = false;
				}
			}
		}
	}
}
