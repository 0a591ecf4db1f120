/*
 * Carries a firmware combination's display name with optional identifiers, creation date and
 * production-version details. Each constructor fills a different subset and leaves the other
 * members at null or zero.
 */
namespace Dalnonia.SICom.App.Engine.Dto
{
    public class FirmwareVector
    {
        public FirmwareVector(string firstFirmware, string secondFirmware, string thirdFirmware, string creationDate)
        {
            Name = firstFirmware;

            // Null parts are skipped when the name is built; the firmwares "1.0", null and "2.0"
            // give "1.0 - 2.0".
            if (secondFirmware != null)
                Name = Name + " - " + secondFirmware;

            if (thirdFirmware != null)
                Name = Name + " - " + thirdFirmware;

            CreationDate = creationDate;
        }

        /// <summary>
        /// CreationDate and both production-version members keep their defaults here.
        /// </summary>
        public FirmwareVector(string name, int firmwareCombinationId)
        {
            Name = name;
            FirmwareCombinationId = firmwareCombinationId;
        }

        public FirmwareVector(string name, int firmwareCombinationId, string productionEquipmentVersionName, int productionEquipmentVersionId)
        {
            Name = name;
            FirmwareCombinationId = firmwareCombinationId;
            ProductEquipmentVersionId = productionEquipmentVersionId;
            ProductEquipmentVersionName = productionEquipmentVersionName;
        }

        public int FirmwareCombinationId { get; private set; }
        public string Name { get; private set; }
        public string CreationDate { get; private set; }
        public int ProductEquipmentVersionId { get; private set; }
        public string ProductEquipmentVersionName { get; private set; }
    }
}
