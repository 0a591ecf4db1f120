/*
 * Loads state slots thirteen to sixteen of one output item and refreshes state one after its state
 * model changes. Each LoadState method takes one of two paths, chosen by _IndependentFile. With
 * the flag set, it starts from the GUIDs stored in _ConfigurationFileItemTemplateOutput and writes
 * the chosen criterion and memory address into _ConfigurationFileItemModel. Otherwise it starts
 * from the criterion stored in the matched file item and writes the resolved GUID back into the
 * template. Every path loads the state's item models before picking a selected item, and all slots
 * use the entry at _ConfigurationItem.Position.
 */
#region

using System;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.Properties;

#endregion

namespace Dalnonia.SICom.Presentation.Model
{
    public partial class ConfigurationItemOutputBusinessCViewModel : ViewModelBase
    {
        #region Methods
	
        /// <summary>
        /// Resolves slot thirteen. With _IndependentFile set, match is ignored: the template GUID
        /// picks the state and the item model is updated from it. Otherwise the state and item come
        /// from match's criterion and 1-based item index, and the template is updated instead.
        /// </summary>
        private void LoadStateThirteen(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                // Falls back to the state named Resources.IdentifierNA when the template GUID is
                // null or not in _States. _States must contain that entry, since the result is
                // dereferenced without a check from here on.
                _SelectedConfigurationStateModelThirteen = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateThirteen).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                // The state notification is raised before the item list is rebuilt, so the view
                // sees the new state first and the new item list second.
                RaisePropertyChanged("SelectedStateThirteen");

                // LoadStateItemModels has to run before StateItemModels is read; otherwise the
                // list may belong to an earlier load or be empty.
                _SelectedConfigurationStateModelThirteen.LoadStateItemModels();
                // The backing field is set directly, so the StateItemsThirteen change has to be
                // announced by hand on the next line.
                _ThirteenStateItems = _SelectedConfigurationStateModelThirteen.StateItemModels;
                RaisePropertyChanged("StateItemsThirteen");

                // The item is matched by the GUID stored in the template. If that GUID is null or
                // not in the freshly loaded list, FirstOrDefault yields null and the property is
                // set to null.
                SelectedStateItemThirteen = StateItemsThirteen.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateThirteenItem).FirstOrDefault();

                // The criterion written to the item model comes from the state model's
                // SelectedState, not from the selected item. With no SelectedState, the slot is
                // cleared to zero.
                if (_SelectedConfigurationStateModelThirteen.SelectedState != null)
                {
                    // Example: a Criterion of 7 with a _MemoryAddresses entry { Id = 7, Address =
                    // 0x120 } stores StateThirteen = 7 and StateAdressThirteen = 0x120. The UInt16
                    // casts keep only the low 16 bits of larger values in the default unchecked
                    // context.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateThirteen = (UInt16)_SelectedConfigurationStateModelThirteen.SelectedState.Criterion;
                    // _MemoryAddresses must hold an entry whose Id equals the criterion;
                    // FirstOrDefault returns null otherwise and reading Address then throws.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressThirteen = (UInt16)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelThirteen.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    // Zero in both fields marks the slot as having no state.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateThirteen = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressThirteen = 0;
                }
            }
            else
            {
                // The criterion is read from match at the same position, not from
                // _ConfigurationFileItemModel, and looked up among the equipment's states. If no
                // equipment state carries that criterion, the method falls through to the
                // Resources.IdentifierNA branch.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateThirteen).FirstOrDefault();
                if (matchState != null)
                {
                    // The equipment state is mapped to a view-model state by its translated name,
                    // not by GUID or criterion, so the names in both lists must agree.
                    _SelectedConfigurationStateModelThirteen = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    // Copies the resolved state's GUID into the template, so the template now
                    // reflects what the matched file contains.
                    _ConfigurationFileItemTemplateOutput.StateThirteen = _SelectedConfigurationStateModelThirteen.StateGuid;
                    RaisePropertyChanged("SelectedStateThirteen");

                    _SelectedConfigurationStateModelThirteen.LoadStateItemModels();
                    _ThirteenStateItems = _SelectedConfigurationStateModelThirteen.StateItemModels;
                    RaisePropertyChanged("StateItemsThirteen");

                    // StateItemThirteen is stored 1-based while Position is 0-based. A stored
                    // value of 3 selects Position 2, and a stored 0 looks for Position -1, which
                    // leaves the selection null.
                    SelectedStateItemThirteen = StateItemsThirteen.Where(x => x.Position == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemThirteen - 1).FirstOrDefault();
                    // The return skips the reset steps below; they serve only the unmatched case.
                    return;
                }
                else
                {
                    // This branch is taken when the stored criterion matches no equipment state.
                    _SelectedConfigurationStateModelThirteen = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                }
                // The template GUID is cleared to null, not set to the GUID of the
                // Resources.IdentifierNA state. Together with the fallback on the independent
                // path, this makes a later load resolve to the same Resources.IdentifierNA state.
                _ConfigurationFileItemTemplateOutput.StateThirteen = null;
                RaisePropertyChanged("SelectedStateThirteen");

                _SelectedConfigurationStateModelThirteen.LoadStateItemModels();
                _ThirteenStateItems = _SelectedConfigurationStateModelThirteen.StateItemModels;
                RaisePropertyChanged("StateItemsThirteen");

                // With no stored item to restore, the first item of the Resources.IdentifierNA
                // state is chosen; this is null if that state has no items.
                SelectedStateItemThirteen = StateItemsThirteen.FirstOrDefault();
            }
        }

        /// <summary>
        /// Follows the same two paths as LoadStateThirteen for slot fourteen, using the Fourteen
        /// fields, properties and notification names. It carries the same preconditions: a
        /// Resources.IdentifierNA entry in _States and a _MemoryAddresses entry for the selected
        /// criterion.
        /// </summary>
        private void LoadStateFourteen(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                _SelectedConfigurationStateModelFourteen = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFourteen).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                RaisePropertyChanged("SelectedStateFourteen");

                // Item models are loaded before StateItemModels is read, as in slot thirteen.
                _SelectedConfigurationStateModelFourteen.LoadStateItemModels();
                _FourteenStateItems = _SelectedConfigurationStateModelFourteen.StateItemModels;
                RaisePropertyChanged("StateItemsFourteen");

                SelectedStateItemFourteen = StateItemsFourteen.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFourteenItem).FirstOrDefault();

                // As in slot thirteen, the written criterion depends on SelectedState, which may
                // differ from the item just selected.
                if (_SelectedConfigurationStateModelFourteen.SelectedState != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFourteen = (UInt16)_SelectedConfigurationStateModelFourteen.SelectedState.Criterion;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressFourteen = (UInt16)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelFourteen.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFourteen = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressFourteen = 0;
                }
            }
            else
            {
                // Looks up the criterion stored in match for slot fourteen among the equipment
                // states; a miss leads to the Resources.IdentifierNA fallback below.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFourteen).FirstOrDefault();
                if (matchState != null)
                {
                    // The equipment state is matched to a view-model state by its translated name.
                    _SelectedConfigurationStateModelFourteen = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateFourteen = _SelectedConfigurationStateModelFourteen.StateGuid;
                    RaisePropertyChanged("SelectedStateFourteen");

                    _SelectedConfigurationStateModelFourteen.LoadStateItemModels();
                    _FourteenStateItems = _SelectedConfigurationStateModelFourteen.StateItemModels;
                    RaisePropertyChanged("StateItemsFourteen");

                    // The 1-based stored index becomes a 0-based Position: a stored value of 1
                    // selects Position 0.
                    SelectedStateItemFourteen = StateItemsFourteen.Where(x => x.Position ==
                        match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemFourteen - 1
                        ).FirstOrDefault();
                    return;
                }
                else
                {
                    _SelectedConfigurationStateModelFourteen = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                }
                // Clearing the GUID keeps the template consistent with the Resources.IdentifierNA
                // fallback used on the independent path.
                _ConfigurationFileItemTemplateOutput.StateFourteen = null;
                RaisePropertyChanged("SelectedStateFourteen");

                _SelectedConfigurationStateModelFourteen.LoadStateItemModels();
                _FourteenStateItems = _SelectedConfigurationStateModelFourteen.StateItemModels;
                RaisePropertyChanged("StateItemsFourteen");

                SelectedStateItemFourteen = StateItemsFourteen.FirstOrDefault();
            }
        }

        /// <summary>
        /// Same flow as LoadStateThirteen for slot fifteen, touching only the Fifteen fields and
        /// the item-model entry at _ConfigurationItem.Position.
        /// </summary>
        private void LoadStateFifteen(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                _SelectedConfigurationStateModelFifteen = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFifteen).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                RaisePropertyChanged("SelectedStateFifteen");

                _SelectedConfigurationStateModelFifteen.LoadStateItemModels();
                _FifteenStateItems = _SelectedConfigurationStateModelFifteen.StateItemModels;
                RaisePropertyChanged("StateItemsFifteen");

                SelectedStateItemFifteen = StateItemsFifteen.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFifteenItem).FirstOrDefault();

                if (_SelectedConfigurationStateModelFifteen.SelectedState != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFifteen = (UInt16)_SelectedConfigurationStateModelFifteen.SelectedState.Criterion;
                    // The address comes from the _MemoryAddresses entry whose Id equals the
                    // criterion; that entry must exist.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressFifteen = (UInt16)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelFifteen.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFifteen = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressFifteen = 0;
                }
            }
            else
            {
                // The criterion comes from match, so match must hold an entry at
                // _ConfigurationItem.Position.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFifteen).FirstOrDefault();
                if (matchState != null)
                {
                    _SelectedConfigurationStateModelFifteen = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateFifteen = _SelectedConfigurationStateModelFifteen.StateGuid;
                    RaisePropertyChanged("SelectedStateFifteen");

                    _SelectedConfigurationStateModelFifteen.LoadStateItemModels();
                    _FifteenStateItems = _SelectedConfigurationStateModelFifteen.StateItemModels;
                    RaisePropertyChanged("StateItemsFifteen");

                    // The stored StateItemFifteen minus one gives the 0-based Position; an index
                    // past the end leaves the selection null.
                    SelectedStateItemFifteen = StateItemsFifteen.Where(x => x.Position ==
                        match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemFifteen - 1
                        ).FirstOrDefault();
                    return;
                }
                else
                {
                    _SelectedConfigurationStateModelFifteen = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                }
                _ConfigurationFileItemTemplateOutput.StateFifteen = null;
                RaisePropertyChanged("SelectedStateFifteen");

                _SelectedConfigurationStateModelFifteen.LoadStateItemModels();
                _FifteenStateItems = _SelectedConfigurationStateModelFifteen.StateItemModels;
                RaisePropertyChanged("StateItemsFifteen");

                SelectedStateItemFifteen = StateItemsFifteen.FirstOrDefault();
            }
        }

        /// <summary>
        /// Same flow as LoadStateThirteen for slot sixteen, on the Sixteen fields, properties and
        /// notification names.
        /// </summary>
        private void LoadStateSixteen(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                _SelectedConfigurationStateModelSixteen = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateSixteen).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                RaisePropertyChanged("SelectedStateSixteen");

                _SelectedConfigurationStateModelSixteen.LoadStateItemModels();
                _SixteenStateItems = _SelectedConfigurationStateModelSixteen.StateItemModels;
                RaisePropertyChanged("StateItemsSixteen");

                SelectedStateItemSixteen = StateItemsSixteen.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateSixteenItem).FirstOrDefault();

                // Zero is written to both fields when the state model has no SelectedState.
                if (_SelectedConfigurationStateModelSixteen.SelectedState != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateSixteen = (UInt16)_SelectedConfigurationStateModelSixteen.SelectedState.Criterion;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressSixteen = (UInt16)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelSixteen.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateSixteen = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressSixteen = 0;
                }
            }
            else
            {
                // Unlike the independent path, this path never writes to
                // _ConfigurationFileItemModel; it only updates the template and the selections.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateSixteen).FirstOrDefault();
                if (matchState != null)
                {
                    _SelectedConfigurationStateModelSixteen = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateSixteen = _SelectedConfigurationStateModelSixteen.StateGuid;
                    RaisePropertyChanged("SelectedStateSixteen");

                    _SelectedConfigurationStateModelSixteen.LoadStateItemModels();
                    _SixteenStateItems = _SelectedConfigurationStateModelSixteen.StateItemModels;
                    RaisePropertyChanged("StateItemsSixteen");

                    // The 1-based stored StateItemSixteen is converted to a 0-based Position
                    // before matching.
                    SelectedStateItemSixteen = StateItemsSixteen.Where(x => x.Position ==
                        match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemSixteen - 1
                        ).FirstOrDefault();
                    return;
                }
                else
                {
                    _SelectedConfigurationStateModelSixteen = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                }
                _ConfigurationFileItemTemplateOutput.StateSixteen = null;
                RaisePropertyChanged("SelectedStateSixteen");

                _SelectedConfigurationStateModelSixteen.LoadStateItemModels();
                _SixteenStateItems = _SelectedConfigurationStateModelSixteen.StateItemModels;
                RaisePropertyChanged("StateItemsSixteen");

                // The first item is the default after falling back to the Resources.IdentifierNA
                // state.
                SelectedStateItemSixteen = StateItemsSixteen.FirstOrDefault();
            }
        }

        /// <summary>
        /// Rebuilds the item list for state one from the current
        /// _SelectedConfigurationStateModelOne and rewrites that slot's criterion and address.
        /// Unlike the load methods, it ignores _IndependentFile and stored item GUIDs or indices.
        /// It always resets the item selection and always writes to _ConfigurationFileItemModel.
        /// </summary>
        private void UpdateStateOne()
        {
            _SelectedConfigurationStateModelOne.LoadStateItemModels();
            _OneStateItems = _SelectedConfigurationStateModelOne.StateItemModels;
            RaisePropertyChanged("StateItemsOne");

            // Any previously selected item belonged to the old state's list, so the selection is
            // reset to the first item, or null if the list is empty.
            SelectedStateItemOne = StateItemsOne.FirstOrDefault();

            // The same rule as the load methods applies: without a SelectedState, both fields of
            // slot one are zeroed.
            if (_SelectedConfigurationStateModelOne.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateOne = (UInt16)_SelectedConfigurationStateModelOne.SelectedState.Criterion;
                // Requires a _MemoryAddresses entry whose Id equals SelectedState.Criterion,
                // because Address is read from the FirstOrDefault result without a check.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressOne = (UInt16)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelOne.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateOne = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressOne = 0;
            }
        }
        #endregion Methods
    }
}
