using System;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.MainModule.Entities;

namespace Dalnonia.SICom.Domain.MainModule.Services
{
    /// <summary>
    /// Service layer over flavour companies; lookups return single entities, while update and
    /// delete report their outcome as a string instead of throwing a typed result.
    /// </summary>
    public interface ISiComFlavourCompanyService
    {
        /// <summary>
        /// Find list SICode FlavourCompany
        /// </summary>
        /// <returns>List of FlavourCompany</returns>
        List<SiComFlavourCompany> FindFlavours();

        /// <summary>
        /// Find a FlavourCompany by Id
        /// </summary>
        /// <param name="id">FlavourCompany id</param>
        /// <returns>SiComFlavourCompany </returns>
        SiComFlavourCompany FindFlavourById(int id);

        /// <summary>
        /// Find a FlavourCompany by guid
        /// </summary>
        /// <param name="guid">FlavourCompany guid</param>
        /// <returns>SiComFlavourCompany</returns>
        SiComFlavourCompany FindFlavourByGuid(Guid guid);

        /// <summary>
        /// Update Sicom FlavourCompany
        /// </summary>
        /// <param name="siComFlavourCompany"></param>
        /// <returns>String with exit operations</returns>
        string UpdateFlavourCompany(SiComFlavourCompany siComFlavourCompany);

        /// <summary>
        /// Delete Sicom FlavourCompany
        /// </summary>
        /// <param name="siComFlavourCompany"></param>
        /// <returns>String with exit operations</returns>
        string DeleteFlavourCompany(SiComFlavourCompany siComFlavourCompany);
    }
}
