/*
 * Turns a general-information read into an equipment name and up to three version strings, then
 * composes them into one display version. The constructor does all the parsing: it converts each
 * raw value to text, turns placeholders into null and strips trailing semicolons from the
 * versions. EquipmentVersion joins whichever versions are present with " - ".
 */
using System;
using System.Collections.Generic;

namespace Dalnonia.SICom.App.Engine.Dto
{
	public class CommandResponseGeneralInfo
    {
        public CommandResponseGeneralInfo(List<object> dataResponse, bool error)
        {
            if (dataResponse == null)
                throw new ArgumentNullException("dataResponse");

            IsChange = true;

            // On error all four strings stay null, so EquipmentVersion returns an empty string.
            if (error)
            {
                EquipmentName = null;
                FirstVersion = null;
                SecondVersion = null;
                ThirdVersion = null;
            }
            else
            {
                List<string> listStringDataResponse = new List<string>();

                foreach (object data in dataResponse)
                {
                    // The texts 0.00 and 00.00 are stored as null, so EquipmentVersion treats them
                    // as absent.
                    if (data.ToString() == "0.00" || data.ToString() == "00.00")
                        listStringDataResponse.Add(null);
                    else
                        listStringDataResponse.Add(data.ToString());
                }

                // A non-empty list is read at positions 0, 2, 3 and 4, so it needs at least five
                // entries; position 1 is not used.
                if (listStringDataResponse.Count > 0)
                {
                    EquipmentName = listStringDataResponse[0];
                    FirstVersion = listStringDataResponse[2];
                    SecondVersion = listStringDataResponse[3];
                    ThirdVersion = listStringDataResponse[4];

                    // Trailing whitespace is trimmed before the check for a final semicolon, so
                    // "V1.0; " becomes "V1.0". Text without a final semicolon is kept as it was,
                    // untrimmed.
                    if (!String.IsNullOrEmpty(FirstVersion) && FirstVersion.TrimEnd().Substring(FirstVersion.TrimEnd().Length - 1, 1) == ";")
                        FirstVersion = FirstVersion.TrimEnd().Substring(0, FirstVersion.TrimEnd().Length - 1);

                    if (!String.IsNullOrEmpty(SecondVersion) && SecondVersion.TrimEnd().Substring(SecondVersion.TrimEnd().Length - 1, 1) == ";")
                        SecondVersion = SecondVersion.TrimEnd().Substring(0, SecondVersion.TrimEnd().Length - 1);

                    if (!String.IsNullOrEmpty(ThirdVersion) && ThirdVersion.TrimEnd().Substring(ThirdVersion.TrimEnd().Length - 1, 1) == ";")
                        ThirdVersion = ThirdVersion.TrimEnd().Substring(0, ThirdVersion.TrimEnd().Length - 1);
                }
            }
        }

        public string EquipmentName { get; private set; }

        public string EquipmentVersion
        {
            get
            {
                // Empty parts are skipped and the rest are joined in order; for First "1.2",
                // Second null and Third "3" the result is "1.2 - 3".
                string equipmentVersion = String.IsNullOrEmpty(FirstVersion) ? String.Empty : FirstVersion;

                if (String.IsNullOrEmpty(equipmentVersion))
                    equipmentVersion = String.IsNullOrEmpty(SecondVersion) ? String.Empty : SecondVersion;
                else
                    equipmentVersion = equipmentVersion + (String.IsNullOrEmpty(SecondVersion) ? String.Empty : " - " + SecondVersion);

                if (String.IsNullOrEmpty(equipmentVersion))                
                    equipmentVersion = String.IsNullOrEmpty(ThirdVersion) ? String.Empty : ThirdVersion;                
                else
                    equipmentVersion = equipmentVersion + (String.IsNullOrEmpty(ThirdVersion) ? String.Empty : " - " + ThirdVersion);

                return equipmentVersion;
            }
        }

        public string FirstVersion { get; private set; }
        
        public string SecondVersion { get; private set; }

        public string ThirdVersion { get; private set; }

        public bool IsChange { get; private set; }

        public void Update(List<object> dataResponse)
        {
            IsChange = false;
        }
    }
}
