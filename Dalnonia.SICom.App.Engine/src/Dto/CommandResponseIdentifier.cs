/*
 * Tracks a text identifier read from a device. The constructor takes the text of the first list
 * element, or null on error or empty input. Update compares each new read with the stored text to
 * set IsChange.
 */
#region using

using System;
using System.Collections.Generic;

#endregion

namespace Dalnonia.SICom.App.Engine.Dto
{
	public class CommandResponseIdentifier
	{
		#region Constructors and Destructors

		public CommandResponseIdentifier(List<object> dataResponse, bool error)
		{
			if (dataResponse == null)
				throw new ArgumentNullException("dataResponse");

            IsChange = true;
			if (!error)
			{
				if (dataResponse.Count > 0)
					Identifier = dataResponse[0].ToString();
				else
					Identifier = null;
			}
			else
			{
				Identifier = null;
			}
		}
		#endregion

		#region Properties

		public string Identifier { get; set; }

		/// <summary>
		/// Es cierto si hay diferencia entre el identificador actual y el que se había anteriormente.
		/// </summary>
        public bool IsChange { get; private set; }

		#endregion

		#region Public Members

		public void Update(List<object> dataResponse)
		{
			if (dataResponse != null)
			{
				if (dataResponse.Count > 0)
				{
					// This is ordinal string equality on the element's text. An unchanged
					// identifier keeps the stored value and only sets IsChange false, while a null
					// list clears a present identifier.
					if (Identifier == dataResponse[0].ToString())
					{
                        IsChange = false;
					}
					else
					{
                        IsChange = true;
						Identifier = dataResponse[0].ToString();
					}
				}
				else
				{
                    IsChange = true;
					Identifier = null;
				}
			}
			else
			{
                if (Identifier != null)
				{
                    IsChange = true;
					Identifier = null;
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
