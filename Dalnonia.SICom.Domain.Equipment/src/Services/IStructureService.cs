/*
 * Declares reads of Structure entities, either all, by id, by production equipment version id,
 * with feature values for such a version, or singly by firmware set version id, plus update and
 * delete.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface IStructureService
	{
		List<Structure> FindStructures();
		Structure FindStructureById(int id);
		List<Structure> FindStructuresByProductionEquipmentVersionId(int productionEquipmentVersionId);
		List<Structure> FindStructuresWithFeatureValuesByProductionEquipmentVersionId(int productionEquipmentVersionId);
		string UpdateStructure(Structure structure);
		string DeleteStructure(Structure structure);
		Structure FindStructureByFirmwareSetVersionId(int firmwareSetVersionId);
	}
}
