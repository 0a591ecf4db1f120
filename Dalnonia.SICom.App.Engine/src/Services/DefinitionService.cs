/*
 * Looks up equipment definitions and firmware for one named piece of equipment, and adds firmware
 * to it. Each method asks IoCFactory for the domain service registered under the equipment name,
 * so every call works against that equipment's own data. The methods share no state.
 * FindDefinitionVectors lists the distinct definition versions. GetFirmwaresAmount follows a
 * definition version through its base structure to that structure's firmware set and counts the
 * set's vector positions. AddFirmwareToDefinition checks the version strings, adds any missing
 * firmware entries and a combination to a firmware set, and then saves the changed set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.App.Engine.Exceptions;
using System.Text.RegularExpressions;

namespace Dalnonia.SICom.App.Engine.Services {
    public class DefinitionService : IDefinitionService {
        /// <summary>
        /// Recovers the definition vectors of an equipment
        /// </summary>
        /// <param name="equipmentName">Equipment name</param>
        /// <returns>List of DefinitionVector DTO</returns>
        public List<DefinitionVector> FindDefinitionVectors(string equipmentName) {
            // Grouping by Version collapses set versions that share a version into one vector. For
            // example, versions "2", "1", "2" give two vectors, sorted by Version.
            List<DefinitionVector> list = IoCFactory.Resolve<IDefinitionSetVersionService>(equipmentName).FindDefintionSetVersions().
                 GroupBy(definitionVerison => definitionVerison.Version).
                 Select(vector => new DefinitionVector(vector.Key)).
                 OrderBy(x => x.Version).ToList();
            
            return list;
        }

        /// <summary>
        /// Recovers the amount of vector firmwares for definition.
        /// </summary>
        /// <param name="equipmentName">Equipment name</param>
        /// <param name="version">Version of the definition</param>
        /// <returns>the amount of the vector firmware</returns>
        public int GetFirmwaresAmount(string equipmentName, string version, out FirmwareSetVersion firmwareSetVersion) {
            // Only base structures are considered when a definition version is matched to its
            // firmware set.
            List<Structure> structureBase = IoCFactory.Resolve<IStructureService>(equipmentName).FindStructures().Where(x=>x.IsBase).ToList();
            List<DefinitionSetVersion> definition = IoCFactory.Resolve<IDefinitionSetVersionService>(equipmentName).FindDefintionSetVersions()
                .Where(x=>x.Version==version).ToList();
            Structure structure = null;
            // The first base structure, in the order FindStructures returns them, whose definition
            // set Id matches any set with the requested version is chosen; later matches are
            // ignored.
            foreach(Structure item in structureBase){
                if(definition.Where(x=>x.Id==item.DefinitionSetVersion.Id).FirstOrDefault()!=null){
                    structure = item;break;
                }
            }
            // No matching base structure, or one that names no firmware set, gives no firmware.
            FirmwareSetVersion firmware = structure == null || structure.FirmwareSetVersion == null ? null : IoCFactory.Resolve<IFirmwareSetVersionService>(equipmentName).FindFirmwareSetVersionById(structure.FirmwareSetVersion.Id);
            if (firmware != null) {
                // The result counts distinct positions, not firmwares. For example, firmwares at
                // positions 1, 1 and 2 give 2.
                List<int> vectors = firmware.Firmwares.GroupBy(firmwareItem => firmwareItem.Position)
                    .Select(vector => vector.Key).ToList();
                firmwareSetVersion = firmware;
                return vectors.Count();
            }
            // When no structure or firmware set is found, the out value is null and the count is
            // 0.
            firmwareSetVersion = null;
            return 0;
        }


        /// <summary>
        /// If no firmware set has the given Id, the method returns without validating or changing
        /// anything.
        /// </summary>
        public void AddFirmwareToDefinition(string equipmentName, int selectedFirwareSetVersionId, string firmwareFirst, string firmwareSecond, string firmwareThird) {
            IFirmwareSetVersionService firmwareSetVersionService =IoCFactory.Resolve<IFirmwareSetVersionService>(equipmentName);
            FirmwareSetVersion firmware = firmwareSetVersionService.FindFirmwareSetVersionById(selectedFirwareSetVersionId);
            if (firmware != null) {
                // The first and second versions are required and the third is optional. The
                // exception argument names the slot that failed: "1", "2" or "3".
                if (firmwareFirst==null) {
                    throw new InvalidFirmwareException("1");
                }
                // The pattern is not anchored, so any text containing digits, a dot and digits
                // passes; "v1.2b" matches.
                if(!new Regex(@"\d+\.\d+").Match(firmwareFirst).Success)
                {
                    throw new InvalidFirmwareException("1");
                }
                if(firmwareSecond==null)
                {
                    throw new InvalidFirmwareException("2");
                }
                if(!new Regex(@"\d+\.\d+").Match(firmwareSecond).Success)
                {
                    throw new InvalidFirmwareException("2");
                }
                if(firmwareThird!=null && !new Regex(@"\d+\.\d+").Match(firmwareThird).Success)
                {
                    throw new InvalidFirmwareException("3");
                }
                // An entry is added only if none with the same InternalVersion already sits at
                // this position. The same version at another position does not count as a match.
                if (firmware.Firmwares.Where(x => x.InternalVersion == firmwareFirst).Where(x => x.Position == 1).FirstOrDefault() == null) {
                    Firmware firstFirmware = new Firmware();
                    firstFirmware.InternalVersion = firmwareFirst;
                    firstFirmware.IsVector = true;
                    firstFirmware.Description = "-";
                    firstFirmware.Position = 1;
                    firstFirmware.Name = "U1";
                    firmware.Firmwares.Add(firstFirmware);
                }
                if (firmware.Firmwares.Where(x => x.InternalVersion == firmwareSecond).Where(x => x.Position == 2).FirstOrDefault() == null) {
                    Firmware secondFirmware = new Firmware();
                    secondFirmware.InternalVersion = firmwareSecond;
                    secondFirmware.IsVector = true;
                    secondFirmware.Description = "-";
                    secondFirmware.Position = 2;
                    secondFirmware.Name = "U2";
                    firmware.Firmwares.Add(secondFirmware);
                }
                if (firmwareThird != null) {
                    Firmware thirdFirmware = firmware.Firmwares.Where(x => x.InternalVersion == firmwareThird).Where(x => x.Position == 3).FirstOrDefault();
                    if (thirdFirmware == null) {
                        thirdFirmware = new Firmware();
                        thirdFirmware.InternalVersion = firmwareThird;
                        thirdFirmware.IsVector = true;
                        thirdFirmware.Description = "-";
                        thirdFirmware.Position = 3;
                        thirdFirmware.Name = "U3";
                        firmware.Firmwares.Add(thirdFirmware);
                    }
                }
                // With three versions the name reads like "1.0 - 2.3 - 4.1"; otherwise only the
                // first two are joined.
                string combinationName = firmwareFirst + " - " + firmwareSecond;
                if (firmwareThird != null) {
                    combinationName = combinationName + " - " + firmwareThird;
                }
                FirmwareCombination combination = new FirmwareCombination();
                combination.Name = combinationName;
                combination.Id = 300;
                // A new combination is appended on every call, even when one with the same name
                // already exists.
                firmware.FirmareCombinations.Add(combination);
                // Saves the whole set, including the firmwares and the combination added above.
                firmwareSetVersionService.ChangeFirmwareSetVersion(firmware);

            }
        }
    }
}
