/*
 * Declares reads of TableInformation entities by id and as lists keyed by a definition set version
 * id, plus update and delete, each write returning a string.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Entities;


namespace Dalnonia.SICom.Domain.Equipment.Services
{
	public interface ITableInformationService
	{
		List<TableInformation> FindTableInformationsByDefintionVersionSetId(int id);
		TableInformation FindTableInformationById(int id);
		List<TableInformation> FindTableInformationsByDefinitionSetVersionId(int definitionSetVersionId);
        string UpdateTableInformation(TableInformation tableInformation);
        string DeleteTableInformation(TableInformation tableInformation);
	}
}
