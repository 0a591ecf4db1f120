/*
 * Looks up Modbus map commands whose rows satisfy a name specification, returning each match
 * together with its read streams, function and operation. The specification supplies the filter
 * expression, and the context passed to the constructor supplies the command set.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.Domain.MainModule.Contracts;
using Dalnonia.SICom.Infrastructure.Data.Core;
using Dalnonia.SICom.Infrastructure.Data.MainModule.Context;

namespace Dalnonia.SICom.Infrastructure.Data.MainModule.Repositories
{
    /// <summary>
    /// Classe que implementa os contratos do repositorios de SiComModbusMapCommands.
    /// </summary>
    public class SiComModbusMapCommandRepository : GenericRepository<SiComModbusMapCommand>, ISiComModbusMapCommandRepository
    {
        public SiComModbusMapCommandRepository(IMainModuleContext context) : base(context)
        {

        }

        /// <summary>
        /// Retorna o comando de mapa modbus pelo nome.
        /// </summary> 
        /// <param name="specification">Especificação do mapa modbus pelo nome.</param>
        /// <returns>IEnumerable<SiComModbusMapCommand>.</returns>       
        public IEnumerable<SiComModbusMapCommand> FindMapCommandsByName(SiComModbusMapCommandByNameSpecification specification)
        {
            if (specification == null)
            {
                // Failing early here gives callers an ArgumentNullException naming the parameter
                // instead of a NullReferenceException from SatisfiedBy.
                throw new System.ArgumentNullException("specification");
            }

            // Filter first, then request the three related navigations so each returned command
            // arrives with them populated; the final identity Select only retypes the result, and
            // a name with no match yields an empty sequence.
            return (StoreContext as IMainModuleContext).SiComModbusMapCommands
                                                       .Where(specification.SatisfiedBy())
                                                       .Include(x => x.SiComModbusMapCommandReadStreams)
                                                       .Include(x => x.SiComModbusMapFunction)
                                                       .Include(x => x.SiComModbusMapOperation)
                                                       .Select<SiComModbusMapCommand, SiComModbusMapCommand>
                                                                (mapCommand => mapCommand).AsEnumerable();
        }
    }
}
