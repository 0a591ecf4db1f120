using System;
using System.Linq.Expressions;
using Dalnonia.SICom.Domain.Core.Specification;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Especification to find a map command by name
    /// </summary>
    public class SiComModbusMapCommandByNameSpecification : Specification<SiComModbusMapCommand>
    {
        #region Attributes

        /// <summary>
        /// Command name to match exactly as given.
        /// </summary>
        private string _MapCommandName;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor of map command by name
        /// </summary>
        /// <param name="mapCommandName"></param>
        public SiComModbusMapCommandByNameSpecification(string mapCommandName)
        {
            this._MapCommandName = mapCommandName;
        }

        #endregion

        #region Methods

        public override Expression<Func<SiComModbusMapCommand, bool>> SatisfiedBy()
        {

           // Exact equality on Name; several commands sharing a name all match.
           return c => c.Name == this._MapCommandName;
        }
        #endregion 
    }
}
