/*
 * Holds one float counter of a group. It is built from a single, already read nullable float, with
 * Id and Position set by the caller, and UpdateOFF later refreshes it from a list read, setting
 * IsChange by comparison with the stored value. CounterText applies Decimals when set, otherwise
 * the default text, and shows a dash for null.
 */
#region using

using System;
using System.Collections.Generic;
using Dalnonia.SICom.Infrastructure.Hardware;

#endregion

namespace Dalnonia.SICom.App.Engine.Dto
{
	public class CommandResponseCounterGroup
	{
		#region Constructors and Destructors

		public CommandResponseCounterGroup(float? dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType)
		{
			// The value must be non-null even for a failed read. On error, Counter stays null.
			if (dataResponse == null)
				throw new ArgumentNullException("dataResponse");

            IsChange = true;
			if (!error)
			{
				float valor = 0;
				// The float is turned into text and parsed back only as a test. On success the
				// original nullable value is stored unchanged.
				if (float.TryParse(dataResponse.ToString(), out valor))
					this.Counter = dataResponse;
				else
					Counter = null;
			}
			else
			{
			    ErrorDescription = errorDescription;
				ErrorType = errorType;
			}
		}
		#endregion

		#region Properties

		public float? Counter { get; private set; }

		public string CounterText { 
			get 
			{ 
                if (Decimals != null)
                    if (Counter != null)
                        return ((float)Counter).ToString("N" + Decimals).Trim();
                if (Counter != null)                
		            return Counter.ToString().Trim();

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

		public void UpdateOFF(List<object> dataResponse)
		{
			UpdateCounter(dataResponse);
		}

		/// <summary>
		/// Parses the first element as a float. An equal value sets IsChange false and a new value
		/// is stored; empty or unparsable input sets the value to null; a null list clears only a
		/// present value.
		/// </summary>
		private void UpdateCounter(List<object> dataResponse)
		{
			if (dataResponse != null)
			{
				float valor = 0;
				if (dataResponse.Count > 0)
				{
					if (float.TryParse(dataResponse[0].ToString(), out valor))
					{
						if (valor != Counter)
						{
                            IsChange = true;
							Counter = valor;
						}
						else
						{
                            IsChange = false;
						}
					}
					else
					{
                        IsChange = true;
						Counter = null;
					}
				}
				else
				{
                    IsChange = true;
					Counter = null;
				}
			}
			else
			{
				if (Counter != null)
				{
                    IsChange = true;
					Counter = null;
				}
				else
				{
                    IsChange = false;
				}
			}
		}
	}
}
