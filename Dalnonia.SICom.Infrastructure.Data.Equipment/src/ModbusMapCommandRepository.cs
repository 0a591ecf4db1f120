/*
 * Reads Modbus map commands and two related lookup entities from the equipment context that the
 * base GenericRepository holds as StoreContext. Each query casts StoreContext to
 * IEquipmentContext, filters a set with a specification's SatisfiedBy expression or with an id,
 * and uses Include to eagerly load the navigation paths it needs, so returned commands can carry
 * their read streams, function and operation. Multi-row lookups that end in AsEnumerable are
 * deferred and run only when the caller enumerates them, so the context must still be open at that
 * point. Single lookups use FirstOrDefault and return null when no row matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Contracts;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.Equipment.Context;

namespace Dalnonia.SICom.Infrastructure.Data.Equipment.Repositories
{
    public class ModbusMapCommandRepository : GenericRepository<ModbusMapCommand>, IModbusMapCommandRepository
    {
        public ModbusMapCommandRepository(IEquipmentContext context):
            base(context)
        {
        }

        /// <summary>
        /// Throws ArgumentNullException for a null specification before any query is built; the
        /// last Include path also loads the operation of each read stream, not only the command's
        /// own operation.
        /// </summary>
        public IEnumerable<ModbusMapCommand> FindMapCommandsByName(ModbusMapCommandByNameSpecification specification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            var modbusMapCommandByName = (StoreContext as IEquipmentContext).ModbusMapCommands.
                Where(specification.SatisfiedBy()).Include("ModbusMapCommandReadStreams").Include("ModbusMapFunction").Include("ModbusMapOperation").Include("ModbusMapCommandReadStreams.ModbusMapOperation")
                .Select(mapCommand => mapCommand)
                .AsEnumerable();

            return modbusMapCommandByName;
        }

        /// <summary>
        /// Each specification is checked for null separately, and the two are applied as
        /// consecutive Where calls, so a command is returned only when it satisfies the name filter
        /// and the map version filter together.
        /// </summary>
        public IEnumerable<ModbusMapCommand> FindMapCommandInModbusMapVersionByName(ModbusMapCommandByNameSpecification specification,
            ModbusMapCommandByModbusMapVersionIdSpecification secondSpecification)
        {
            if (specification == null)
                throw new ArgumentNullException("specification");

            if (secondSpecification == null)
                throw new ArgumentNullException("secondSpecification");

            var findMapCommand = (StoreContext as IEquipmentContext).ModbusMapCommands.
                Where(specification.SatisfiedBy()).Where(secondSpecification.SatisfiedBy()).Include("ModbusMapCommandReadStreams").Include("ModbusMapFunction").Include("ModbusMapOperation").Include("ModbusMapCommandReadStreams.ModbusMapOperation")
                .Select(mapCommand => mapCommand)
                .AsEnumerable();

            return findMapCommand;
        }

        /// <summary>
        /// Ends in ToList, so the query runs inside this method and the caller receives a
        /// materialized list; commands are matched on the Id of their ModbusMapVersion navigation,
        /// and the same four paths as in the name lookups are loaded.
        /// </summary>
        public IEnumerable<ModbusMapCommand> FindMapCommandByModbusMapVersionId(int modbusMapVersionId)
        {
            var findMapCommand = (StoreContext as IEquipmentContext).ModbusMapCommands.
                Include(x => x.ModbusMapCommandReadStreams).Include("ModbusMapFunction").Include("ModbusMapOperation").Include("ModbusMapCommandReadStreams.ModbusMapOperation").Where(x => x.ModbusMapVersion.Id == modbusMapVersionId)
                .Select(modbusMapCommandSelected => modbusMapCommandSelected)
                .ToList();

            return findMapCommand;
        }

        /// <summary>
        /// Loads no navigation paths, so read streams, function and operation are not filled in by
        /// this query; returns null when no command matches.
        /// </summary>
        public ModbusMapCommand FindMapCommandById(ModbusMapCommandByIdSpecification specification)
        {
            var modbusMapCommandById = (StoreContext as IEquipmentContext).ModbusMapCommands.
                Where(specification.SatisfiedBy()).Select(selected => selected).FirstOrDefault();

            return modbusMapCommandById;
        }

        /// <summary>
        /// Same id lookup as FindMapCommandById, except that the read streams are eagerly loaded;
        /// function and operation are not.
        /// </summary>
        public ModbusMapCommand FindMapCommandWithStreamById(ModbusMapCommandByIdSpecification specification)
        {
            var modbusMapCommandWithStream = (StoreContext as IEquipmentContext).ModbusMapCommands.
                Include(x => x.ModbusMapCommandReadStreams).Where(specification.SatisfiedBy())
                .Select(selected => selected).FirstOrDefault();

            return modbusMapCommandWithStream;
        }

        /// <summary>
        /// Only reads the operation with the given id from the context and returns it, or null if
        /// no operation has that id.
        /// </summary>
        public ModbusMapOperation AddModbusMapOperationToRepository(int modbusMapOperationId)
        {
            var modbusMapOperation = (StoreContext as IEquipmentContext).ModbusMapOperations.
                Where(x => x.Id == modbusMapOperationId).Select(selected => selected).FirstOrDefault();

            return modbusMapOperation;
        }

        /// <summary>
        /// Only reads the function with the given id from the context and returns it, or null if no
        /// function has that id.
        /// </summary>
        public ModbusMapFunction AddModbusMapFunctionToRespository(int mosbuaMapFunctionId)
        {
            var modbusMapFunction = (StoreContext as IEquipmentContext).ModbusMapFunctions.
                Where(x => x.Id == mosbuaMapFunctionId).Select(selected => selected).FirstOrDefault();

            return modbusMapFunction;
        }
    }
}
