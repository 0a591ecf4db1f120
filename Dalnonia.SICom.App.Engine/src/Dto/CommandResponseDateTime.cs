/*
 * Wraps an equipment date-time read in a nullable DateTime with error details, and tracks whether
 * a later read differs. The constructor takes the first read and sets IsChange to true, so the
 * first result always counts as a change. Update then compares each new read against the stored
 * value. EquipmentDate and EquipmentTime format the stored value for display, and both give null
 * when no value is held.
 */
using System;
using System.Collections.Generic;

using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Infrastructure.Hardware;

namespace Dalnonia.SICom.App.Engine.Dto
{
	public class CommandResponseDateTime
    {        
        public CommandResponseDateTime(List<object> dataResponse, bool error, string errorDescription, AgentModbusErrorType errorType)
        {
            // The list must be non-null even when error is true, although its contents are not
            // read in that case.
            if (dataResponse == null)
                throw new ArgumentNullException("dataResponse");

            IsChange = true;

            // ErrorDescription and ErrorType are filled only on this branch; after a successful
            // read they keep their defaults.
            if (error)
            {
                EquipmentDateTime = null;
                ErrorDescription = errorDescription;
                ErrorType = errorType;

            }
            else
            {                
                if (dataResponse.Count > 0)
                {
                    // A first element that is not a DateTime gives a null value instead of an
                    // exception.
                    if (dataResponse[0] is DateTime)
                        EquipmentDateTime = (DateTime)dataResponse[0];
                    else
                        EquipmentDateTime = null;
                }
                else
                    EquipmentDateTime = null;
            }
        }

        public DateTime? EquipmentDateTime { get; private set; }

        public string EquipmentDate
        {
            get
            {
                // ToShortDateString follows the current culture, so the text depends on the
                // machine's regional settings.
                if (!EquipmentDateTime.HasValue)
                    return null;
                else
                    return EquipmentDateTime.Value.ToShortDateString();
            }
        }

        public string EquipmentTime
        {
            get
            {
                // Each part is padded to two digits and joined with General.SeparatorItemTime; for
                // 9:05:07 the parts are 09, 05 and 07.
                if (!EquipmentDateTime.HasValue)
                    return null;
                else
                    return EquipmentDateTime.Value.Hour.ToString().PadLeft(2, '0') + General.SeparatorItemTime + EquipmentDateTime.Value.Minute.ToString().PadLeft(2, '0') + General.SeparatorItemTime + EquipmentDateTime.Value.Second.ToString().PadLeft(2, '0');
            }
        }        

        public bool IsChange { get; private set; }

        public string ErrorDescription { get; set; }

        public AgentModbusErrorType ErrorType { get; set; }

        public void Update(List<object> dataResponse)
        {                       
            UpdateDateTime(dataResponse);
        }

        private void UpdateDateTime(List<object> dataResponse)
        {
            if (dataResponse != null)
            {
                if (dataResponse.Count > 0)
                {
                    DateTime tempDateTime = (DateTime)dataResponse[0];

                    if (EquipmentDateTime.HasValue)
                    {
                        // Only year through second are compared. A read that differs only in
                        // milliseconds, such as 10:00:00.100 against 10:00:00.900, sets IsChange
                        // to false and keeps the earlier stored value.
                        if (tempDateTime.Year == EquipmentDateTime.Value.Year &&
                            tempDateTime.Month == EquipmentDateTime.Value.Month &&
                            tempDateTime.Day == EquipmentDateTime.Value.Day &&
                            tempDateTime.Hour == EquipmentDateTime.Value.Hour &&
                            tempDateTime.Minute == EquipmentDateTime.Value.Minute &&
                            tempDateTime.Second == EquipmentDateTime.Value.Second)
                            IsChange = false;
                        else
                        {
                            IsChange = true;
                            EquipmentDateTime = tempDateTime;
                        }
                    }
                    else
                    {
                        IsChange = true;
                        EquipmentDateTime = tempDateTime;
                    }
                }
                else
                {
                    // An empty or null list clears the value and reports a change, even when
                    // nothing was held before.
                    IsChange = true;
                    EquipmentDateTime = null;
                }
            }
            else
            {
                IsChange = true;
                EquipmentDateTime = null;
            }
        }
    }
}
