/*
 * Loads display selections for state slots nine to twelve of one output configuration item, using
 * the same routine for each slot. When _IndependentFile is set, the slot's state and item come
 * from the Guids stored in _ConfigurationFileItemTemplateOutput. The chosen Criterion and its
 * memory address are then written into the _ConfigurationFileItemModel entry at
 * _ConfigurationItem.Position. Otherwise the slot is rebuilt from the Criterion and item number
 * stored in the match item, and the template's state Guid is rewritten to agree. Each slot must
 * have its state chosen and LoadStateItemModels run before its item list is published and an item
 * is selected.
 */
using System.Linq;
using Dalnonia.SICom.Presentation.Core;



namespace Dalnonia.SICom.Presentation.Model
{
    public partial class ConfigurationItemOutputBusinessCViewModel : ViewModelBase
    {
        #region Build State Nine
        /// <summary>
        /// Fills slot nine from one of two sources chosen by _IndependentFile. The match argument
        /// is read only in the non-independent branch, and only its entry at
        /// _ConfigurationItem.Position is used.
        /// </summary>
        private void LoadStateNine(ConfigurationFileItemModel match)
        {
            // The template's Guids decide the selection here, and the result flows outward into
            // the file item model rather than the other way round.
            if (_IndependentFile)
            {
                // A template Guid missing from _States falls back to the N/A entry, so
                // LoadStateItemModels below always has a state.
                _SelectedConfigurationStateModelNine = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateNine).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Properties.Resources.IdentifierNA).FirstOrDefault();
                // The backing field is assigned directly, so the change notification is raised by
                // hand for bindings on SelectedStateNine.
                RaisePropertyChanged("SelectedStateNine");

                // The item list is read only after LoadStateItemModels has run, so _NineStateItems
                // and the StateItemsNine notification reflect the state that was just chosen.
                _SelectedConfigurationStateModelNine.LoadStateItemModels();
                _NineStateItems = _SelectedConfigurationStateModelNine.StateItemModels;
                RaisePropertyChanged("StateItemsNine");

                // Unlike the fields above, the item goes through the public setter, reading the
                // list just announced; a template item Guid not found in that list leaves the
                // selection null.
                SelectedStateItemNine = StateItemsNine.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateNineItem).FirstOrDefault();

                // SelectedState is read only after the item selection above. When it is null, both
                // the Criterion slot and the address slot are reset to 0, so no values from an
                // earlier state remain in the output entry.
                if (_SelectedConfigurationStateModelNine.SelectedState != null)
                {
                    // The Criterion is narrowed to ushort for the output slot. The address is
                    // found by matching that same Criterion against the Id values in
                    // _MemoryAddresses, so a Criterion of 5 stores the Address of the entry whose
                    // Id is 5.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateNine =
                       (ushort)_SelectedConfigurationStateModelNine.SelectedState.Criterion;
                 
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressNine =
                        (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelNine.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateNine = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressNine = 0;
                }
            }
            else
            {
                // This branch reads the slot back from an existing file item and then makes the
                // template agree with what the file holds.
                var setItemsErrors = true;

                // The stored StateNine is a Criterion value, not a Guid. It is resolved through
                // _EquipmentData.States, and the first equipment state with that Criterion is
                // used.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateNine).FirstOrDefault();

                if (matchState != null)
                {
                    // The state is matched by its translated name only. If two entries in _States
                    // share a name, the first one wins. If none matches, the StateGuid read on the
                    // next line throws a NullReferenceException.
                    _SelectedConfigurationStateModelNine = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    // Writing the Guid back means the template value that the independent branch
                    // reads now names the same state that was loaded from the file.
                    _ConfigurationFileItemTemplateOutput.StateNine = _SelectedConfigurationStateModelNine.StateGuid;
                    RaisePropertyChanged("SelectedStateNine");

                    _SelectedConfigurationStateModelNine.LoadStateItemModels();
                    _NineStateItems = _SelectedConfigurationStateModelNine.StateItemModels;
                    RaisePropertyChanged("StateItemsNine");

                    if (setItemsErrors)
                    {
                        // Stored item numbers are one-based, while Position is zero-based. A
                        // stored StateItemNine of 3 selects the item at Position 2, and a number
                        // with no matching Position leaves the selection null.
                        SelectedStateItemNine = StateItemsNine.Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemNine - 1)).FirstOrDefault();
                    }
                    else
                    {
                        SelectedStateItemNine = StateItemsNine.Where(x => x.Position == ((match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemNine - 1) + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    // No equipment state carries the stored Criterion, so the slot falls back to
                    // the N/A entry and the template's state Guid is cleared to null.
                    _SelectedConfigurationStateModelNine = _States.Where(x => x.Name == Properties.Resources.IdentifierNA).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateNine = null;
                    RaisePropertyChanged("SelectedStateNine");

                    _SelectedConfigurationStateModelNine.LoadStateItemModels();
                    _NineStateItems = _SelectedConfigurationStateModelNine.StateItemModels;
                    RaisePropertyChanged("StateItemsNine");

                    // No stored item applies to N/A, so the first item in its list is taken, or
                    // null if the list is empty.
                    SelectedStateItemNine = StateItemsNine.FirstOrDefault();
                }
            }
        }

        #endregion Build State Nine

        #region Build State Ten
        /// <summary>
        /// Performs the same steps as LoadStateNine for slot ten, using StateTen, StateTenItem,
        /// StateItemTen, StateAdressTen and _TenStateItems.
        /// </summary>
        private void LoadStateTen(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                // An unknown template Guid falls back to the N/A entry, as it does for slot nine.
                _SelectedConfigurationStateModelTen = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateTen).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Properties.Resources.IdentifierNA).FirstOrDefault();
                RaisePropertyChanged("SelectedStateTen");

                _SelectedConfigurationStateModelTen.LoadStateItemModels();
                _TenStateItems = _SelectedConfigurationStateModelTen.StateItemModels;
                RaisePropertyChanged("StateItemsTen");

                SelectedStateItemTen = StateItemsTen.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateTenItem).FirstOrDefault();

                // This runs after SelectedStateItemTen is set, and a null SelectedState zeroes
                // both the Criterion and the address for slot ten.
                if (_SelectedConfigurationStateModelTen.SelectedState != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateTen =
                        (ushort)_SelectedConfigurationStateModelTen.SelectedState.Criterion;
                    // The address lookup uses the same Criterion that was just written, matched
                    // against _MemoryAddresses by Id.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressTen =
                        (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelTen.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateTen = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressTen = 0;
                }
            }
            else
            {
                var setItemsErrors = true;

                // Slot ten's Criterion in match is looked up in the equipment's state list, and
                // the first state with that Criterion is used.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateTen).FirstOrDefault();

                if (matchState != null)
                {
                    // The equipment state is mapped onto a configuration state by translated name.
                    // The Guid of that state then replaces the template's StateTen.
                    _SelectedConfigurationStateModelTen = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateTen = _SelectedConfigurationStateModelTen.StateGuid;
                    RaisePropertyChanged("SelectedStateTen");

                    _SelectedConfigurationStateModelTen.LoadStateItemModels();
                    _TenStateItems = _SelectedConfigurationStateModelTen.StateItemModels;
                    RaisePropertyChanged("StateItemsTen");

                    if (setItemsErrors)
                    {
                        // The one-based StateItemTen is shifted to a zero-based Position, so a
                        // stored 1 selects Position 0.
                        SelectedStateItemTen = StateItemsTen
                            .Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemTen - 1)).FirstOrDefault();
                    }
                    else
                    {
                        SelectedStateItemTen = StateItemsTen
                                    .Where(x => x.Position == ((match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemTen - 1) + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    // With no matching equipment state, the slot resets to N/A and StateTen in the
                    // template becomes null.
                    _SelectedConfigurationStateModelTen = _States.Where(x => x.Name == Properties.Resources.IdentifierNA).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateTen = null;
                    RaisePropertyChanged("SelectedStateTen");

                    _SelectedConfigurationStateModelTen.LoadStateItemModels();
                    _TenStateItems = _SelectedConfigurationStateModelTen.StateItemModels;
                    RaisePropertyChanged("StateItemsTen");

                    // The first item of the N/A list is selected, or null if the list is empty.
                    SelectedStateItemTen = StateItemsTen.FirstOrDefault();
                }

            }
        }
        #endregion Build State Ten

        #region Build State Eleven
        /// <summary>
        /// Performs the same steps as LoadStateNine for slot eleven, using StateEleven,
        /// StateElevenItem, StateItemEleven, StateAdressEleven and _ElevenStateItems.
        /// </summary>
        private void LoadStateEleven(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                // An unknown template Guid falls back to the N/A entry.
                _SelectedConfigurationStateModelEleven = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateEleven).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Properties.Resources.IdentifierNA).FirstOrDefault();
                RaisePropertyChanged("SelectedStateEleven");

                _SelectedConfigurationStateModelEleven.LoadStateItemModels();
                _ElevenStateItems = _SelectedConfigurationStateModelEleven.StateItemModels;
                RaisePropertyChanged("StateItemsEleven");

                SelectedStateItemEleven = StateItemsEleven.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateElevenItem).FirstOrDefault();

                // A null SelectedState clears slot eleven's Criterion and address to 0 instead of
                // leaving older values in place.
                if (_SelectedConfigurationStateModelEleven.SelectedState != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateEleven =
                        (ushort)_SelectedConfigurationStateModelEleven.SelectedState.Criterion;
                    // The address is the _MemoryAddresses entry whose Id equals the selected
                    // Criterion, narrowed to ushort.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressEleven =
                        (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelEleven.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateEleven = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressEleven = 0;
                }
            }
            else
            {
                var setItemsErrors = true;

                // Resolves match's stored StateEleven Criterion to the first equipment state that
                // carries it.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateEleven).FirstOrDefault();

                if (matchState != null)
                {
                    // The equipment state is matched to a configuration state by translated name.
                    // Its Guid is copied into the template so the independent branch finds the
                    // same state.
                    _SelectedConfigurationStateModelEleven = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateEleven = _SelectedConfigurationStateModelEleven.StateGuid;
                    RaisePropertyChanged("SelectedStateEleven");

                    _SelectedConfigurationStateModelEleven.LoadStateItemModels();
                    _ElevenStateItems = _SelectedConfigurationStateModelEleven.StateItemModels;
                    RaisePropertyChanged("StateItemsEleven");

                    if (setItemsErrors)
                    {
                        // Converts the stored one-based item number to a zero-based Position, so a
                        // stored 4 selects Position 3.
                        SelectedStateItemEleven = StateItemsEleven
                                   .Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemEleven - 1)).FirstOrDefault();
                    }
                    else
                    {
                        SelectedStateItemEleven = StateItemsEleven
                                     .Where(x => x.Position == ((match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemEleven - 1) + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    // No equipment state matches, so slot eleven falls back to N/A and the
                    // template Guid is cleared.
                    _SelectedConfigurationStateModelEleven = _States.Where(x => x.Name == Properties.Resources.IdentifierNA).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateEleven = null;
                    RaisePropertyChanged("SelectedStateEleven");

                    _SelectedConfigurationStateModelEleven.LoadStateItemModels();
                    _ElevenStateItems = _SelectedConfigurationStateModelEleven.StateItemModels;
                    RaisePropertyChanged("StateItemsEleven");

                    // The first item of the N/A list is selected, or null if the list is empty.
                    SelectedStateItemEleven = StateItemsEleven.FirstOrDefault();
                }
            }
        }
        #endregion Build State Eleven

        #region Build State Twelve
        /// <summary>
        /// Performs the same steps as LoadStateNine for slot twelve, using StateTwelve,
        /// StateTwelveItem, StateItemTwelve, StateAdressTwelve and _TwelveStateItems.
        /// </summary>
        private void LoadStateTwelve(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                // An unknown template Guid falls back to the N/A entry.
                _SelectedConfigurationStateModelTwelve = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateTwelve).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Properties.Resources.IdentifierNA).FirstOrDefault();
                RaisePropertyChanged("SelectedStateTwelve");

                _SelectedConfigurationStateModelTwelve.LoadStateItemModels();
                _TwelveStateItems = _SelectedConfigurationStateModelTwelve.StateItemModels;
                RaisePropertyChanged("StateItemsTwelve");

                SelectedStateItemTwelve = StateItemsTwelve.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateTwelveItem).FirstOrDefault();

                // A null SelectedState writes 0 to both slot twelve fields of the output entry at
                // _ConfigurationItem.Position.
                if (_SelectedConfigurationStateModelTwelve.SelectedState != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateTwelve =
                        (ushort)_SelectedConfigurationStateModelTwelve.SelectedState.Criterion;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressTwelve =
                        (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelTwelve.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateTwelve = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressTwelve = 0;
                }
            }
            else
            {
                var setItemsErrors = true;

                // Resolves match's stored StateTwelve Criterion through _EquipmentData.States, and
                // the first state with that Criterion is used.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateTwelve).FirstOrDefault();

                if (matchState != null)
                {
                    // The configuration state is found by translated name. Its Guid then becomes
                    // the template's StateTwelve.
                    _SelectedConfigurationStateModelTwelve = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateTwelve = _SelectedConfigurationStateModelTwelve.StateGuid;
                    RaisePropertyChanged("SelectedStateTwelve");

                    _SelectedConfigurationStateModelTwelve.LoadStateItemModels();
                    _TwelveStateItems = _SelectedConfigurationStateModelTwelve.StateItemModels;
                    RaisePropertyChanged("StateItemsTwelve");

                    if (setItemsErrors)
                    {
                        // Stored item numbers start at 1 while Position starts at 0, so a stored 2
                        // selects Position 1.
                        SelectedStateItemTwelve = StateItemsTwelve.Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemTwelve - 1)).FirstOrDefault();
                    }
                    else
                    {
                        SelectedStateItemTwelve = StateItemsTwelve
                                    .Where(x => x.Position == ((match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemTwelve - 1) + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    // With no matching equipment state, slot twelve resets to N/A and its template
                    // Guid is cleared to null.
                    _SelectedConfigurationStateModelTwelve = _States.Where(x => x.Name == Properties.Resources.IdentifierNA).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateTwelve = null;
                    RaisePropertyChanged("SelectedStateTwelve");

                    _SelectedConfigurationStateModelTwelve.LoadStateItemModels();
                    _TwelveStateItems = _SelectedConfigurationStateModelTwelve.StateItemModels;
                    RaisePropertyChanged("StateItemsTwelve");

                    // The first item of the N/A list is selected, or null if the list is empty.
                    SelectedStateItemTwelve = StateItemsTwelve.FirstOrDefault();
                }

            }
        }

        #endregion Build State Twelve
    }
}
