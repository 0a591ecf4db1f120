/*
 * Holds one float measure read from a list. The constructor parses the first element, stores null
 * for empty, unparsable or failed reads, and keeps the error details. Update parses later reads
 * again and sets IsChange to whether the value moved, and MeasureText shows the value with
 * optional Decimals or as a dash.
 */
#region using

using System;
using System.Collections.Generic;
using Dalnonia.SICom.Infrastructure.Hardware;

#endregion

namespace Dalnonia.SICom.App.Engine.Dto
{
	public class CommandResponseMeasure
	{
		#region Constructors and Destructors

		public CommandResponseMeasure(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType)
		{
			if (dataResponse == null)
				throw new ArgumentNullException("dataResponse");

			IsChange = true;
		    if (!error)
			{
				float valor = 0;
				if (dataResponse.Count > 0)
				{
					if (float.TryParse(dataResponse[0].ToString(), out valor))
						Measure = valor;
					else
						Measure = null;
				}
				else
				{
					Measure = null;
				}
			}
			else
			{
				Measure = null;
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
                // Unlike the counter texts, this result is not trimmed. Measure 2.5 with Decimals
                // 3 gives "2.500"; without Decimals it gives the default text "2.5".
                if (Decimals != null)
                    if (Measure != null)
                        return ((float)Measure).ToString("N" + Decimals);

                if (Measure != null)
                    return ((float)Measure).ToString();
                return "-";
			} 
		}
		#endregion

		#region Public Members

		public string Unit { get; set; }

		public int? Decimals { get; set; }

		public bool IsChange { get; private set; }

		#region Error

		public string ErrorDescription { get; set; }

		public AgentModbusErrorType ErrorType { get; set; }

		#endregion

		public void Update(List<object> dataResponse)
		{
			if (dataResponse != null)
			{
				float valor = 0;
				if (dataResponse.Count > 0)
				{
					if (float.TryParse(dataResponse[0].ToString(), out valor))
					{
						// Comparison is exact float equality, so any tiny difference between reads
						// counts as a change. A null Measure always differs from a parsed value.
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
		#endregion
	}
}
