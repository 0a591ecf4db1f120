/*
 * Declares the configuration atom repository contract on top of IRepository. Lookups are keyed by
 * definition set version, by atom id or by criterion, each taking either a specification object or
 * a raw int. Several come in plain, _Include and _Only variants that share a signature, so the
 * contract alone does not show how their results differ. A DefinitionSetVersion can also be
 * obtained for an id.
 */
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;

namespace Dalnonia.SICom.Domain.Equipment.Contracts
{
    /// <summary>
    ///     Interfaz del repositorio de configuration atoms
    /// </summary>
    public interface IConfigurationAtomRepository : IRepository<ConfigurationAtom>
    {
        IEnumerable<ConfigurationAtom> FindConfigurationsAtomInDefinitionSetVersion(
            ConfigurationAtomByDefinitionSetVersionIdSpecification definitionSetVersionId);

        IEnumerable<ConfigurationAtom> FindConfigurationsAtomInDefinitionSetVersion_Include(
            ConfigurationAtomByDefinitionSetVersionIdSpecification definitionSetVersionId);

        IEnumerable<ConfigurationAtom> FindConfigurationsAtomInDefinitionSetVersion_Only(
            ConfigurationAtomByDefinitionSetVersionIdSpecification definitionSetVersionId);

        IEnumerable<ConfigurationAtom> FindConfigurationAtomById(ConfigurationAtomByIdSpecification specification);

        IEnumerable<ConfigurationAtom> FindConfigurationAtomById_Only(ConfigurationAtomByIdSpecification specification);

        IEnumerable<ConfigurationAtom> FindConfigurationAtomById_Include(
            ConfigurationAtomByIdSpecification specification);

        /// <summary>
        /// Criterion is the only key here that is neither a definition set version nor an atom id.
        /// </summary>
        IEnumerable<ConfigurationAtom> FindConfigurationAtomByCriterion(
            ConfigurationAtomByCriterionSpecification specification);

        /// <summary>
        /// Raw-int counterparts of the specification overloads above, in the same three variants.
        /// </summary>
        IEnumerable<ConfigurationAtom> FindConfigurationsAtomByDefinitionSetVersion(int definitionSetVersionId);

        IEnumerable<ConfigurationAtom> FindConfigurationsAtomByDefinitionSetVersion_Only(int definitionSetVersionId);

        IEnumerable<ConfigurationAtom> FindConfigurationsAtomByDefinitionSetVersion_Include(int definitionSetVersionId);

        /// <summary>
        /// The same member is declared on the channel repository, so both contracts expose a
        /// DefinitionSetVersion for an id.
        /// </summary>
        DefinitionSetVersion AddDefinitionSetVersionToRepository(int definitionSetVersionId);
    }
}
