/*
 * Holds an equipment serial number parsed from a read and tracks whether later reads change it.
 * The parsed value is private, so callers see only SerialText, which shows the number or "-" when
 * none is held.
 */
using System;
using System.Collections.Generic;

namespace Dalnonia.SICom.App.Engine.Dto
{
	public class CommandResponseSerial
    {
        public CommandResponseSerial(List<object> dataResponse, bool error)
        {
            if (dataResponse == null)
                throw new ArgumentNullException("dataResponse");

            IsChange = true;

            if (error)
                Serial = null;
            else
            {
                uint serial = 0;
                if (dataResponse.Count > 0)
                {
                    // The first element's text must parse as an unsigned integer; anything else, a
                    // negative number for example, leaves Serial null.
                    if (uint.TryParse(dataResponse[0].ToString(), out serial))
                        Serial = serial;
                    else
                        Serial = null;
                }
                else
                    Serial = null;
            }
        }

        private uint? Serial { get; set; }

        public string SerialText
        {
            get
            {
                if (Serial.HasValue)
                    return Serial.ToString();
                else
                    return "-";
            }
        }

        public bool IsChange { get; private set; }

        public void Update(List<object> dataResponse)
        {
            if (dataResponse != null)
            {
                uint serial = 0;
                if (dataResponse.Count > 0)
                {
                    if (uint.TryParse(dataResponse[0].ToString(), out serial))
                    {
                        // HasValue is required because GetValueOrDefault gives 0 when nothing is
                        // held; without it, a first parsed 0 would look unchanged and would never
                        // be stored.
                        if (serial == Serial.GetValueOrDefault() && Serial.HasValue)
                            IsChange = false;
                        else
                        {
                            IsChange = true;
                            Serial = serial;
                        }
                    }
                    else
                    {
                        IsChange = true;              
                        Serial = null;
                    }                    
                }
                else
                {                    
                    IsChange = true;  
                    Serial = null; 
                }
            }
            else
            {
                // A null list reports a change only when a held serial is cleared. An empty list
                // always reports a change.
                if (!Serial.HasValue)
                    IsChange = false;
                else
                {
                    IsChange = true;                       
                    Serial = null; 
                }
            }           
        }
    }
}
