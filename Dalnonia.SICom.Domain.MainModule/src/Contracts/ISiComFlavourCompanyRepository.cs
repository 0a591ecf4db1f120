using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Contracts
{
    /// <summary>
    /// Flavour company queries; lookups take typed specifications, so a wrong filter kind fails at
    /// compile time.
    /// </summary>
    public interface ISiComFlavourCompanyRepository: IRepository<SiComFlavourCompany>
    {
        /// <summary>
        /// Queries all flavour companies
        /// </summary>
        /// <returns></returns>
        IEnumerable<SiComFlavourCompany> FindFlavours();

        /// <summary>
        /// Queries flavour company by id
        /// </summary>
        /// <param name="specification"></param>
        /// <returns></returns>
        IEnumerable<SiComFlavourCompany> FindFlavourById(SiComFlavourCompanyByIdSpecification specification);

        /// <summary>
        /// Queries flavour company by guid
        /// </summary>
        /// <param name="specification"></param>
        /// <returns></returns>
        IEnumerable<SiComFlavourCompany> FindFlavourByGuid(SiComFlavourCompanyByGuidSpecification specification);
    }
}
