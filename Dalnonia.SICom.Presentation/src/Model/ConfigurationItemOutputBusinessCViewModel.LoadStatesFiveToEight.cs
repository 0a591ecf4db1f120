/*
 * Restores the selections for output states five to eight of one business-component output entry,
 * with one method per state and the same steps in each. Each method picks a configuration state
 * model from _States and raises PropertyChanged for it. It then calls LoadStateItemModels, copies
 * the resulting StateItemModels into the matching item field, and picks a selected item from that
 * list. In an independent file, the choice is read from GUIDs in
 * _ConfigurationFileItemTemplateOutput and written back as numbers into the entry of
 * _ConfigurationFileItemModel at _ConfigurationItem.Position. When configuring a device, the
 * choice is read from the numbers stored in match, and the chosen GUID is written into the
 * template instead.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Linq;

namespace Dalnonia.SICom.Presentation.Model
{
    public partial class ConfigurationItemOutputBusinessCViewModel : ViewModelBase
    {

        #region Private methods for state five

        /// <summary>
        /// Sets the state model, item list and selected item for output state five. Which source is
        /// read and which target is written depends only on _IndependentFile.
        /// </summary>
        private void LoadStateFive(ConfigurationFileItemModel match)
        {
            //si és un fitxer independent
            if (_IndependentFile)
            {
                // When no state carries the template's StateFive GUID, the lookup falls back to
                // the state named Resources.IdentifierNA. The model used in the lines below is
                // then the NA entry.
                _SelectedConfigurationStateModelFive = (from x in _States where x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFive select x).FirstOrDefault()
                    ?? (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                RaisePropertyChanged("SelectedStateFive");

                // LoadStateItemModels has to run before StateItemModels is read, so the list
                // copied into _FiveStateItems belongs to the state just chosen. StateItemsFive is
                // announced only after the field holds that list.
                _SelectedConfigurationStateModelFive.LoadStateItemModels();
                _FiveStateItems = _SelectedConfigurationStateModelFive.StateItemModels;
                RaisePropertyChanged("StateItemsFive");

                // The item is matched by the GUID saved in the template. When no item carries it,
                // SelectedStateItemFive gets null.
                SelectedStateItemFive = (from x in StateItemsFive where x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFiveItem select x).FirstOrDefault();

                //si l'estat no és NA
                if (_SelectedConfigurationStateModelFive.SelectedState != null)
                {
                    // The selected state's Criterion serves twice: it is stored as the state
                    // number, and it is the Id used to find the entry in _MemoryAddresses whose
                    // Address becomes StateAdressFive. Both values are cast to UInt16.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFive = (UInt16)_SelectedConfigurationStateModelFive.SelectedState.Criterion;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressFive = (UInt16)(from x in _MemoryAddresses where x.Id == _SelectedConfigurationStateModelFive.SelectedState.Criterion select x).FirstOrDefault().Address;
                }
                //si l'estat és NA
                else
                {
                    // For the NA state, both the state number and its memory address in this
                    // output entry are set to zero.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFive = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressFive = 0;
                }

            }//si configurem un equip BusinessComponent
            else
            {
                //guarda estat
                State matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFive).FirstOrDefault();

                // A criterion stored in match that no state in _EquipmentData.States carries goes
                // to the NA branch below.
                if (matchState != null)
                {
                    // The device state is matched to a configuration state by its translated name,
                    // the name the entries carry, not by GUID, because the device data carries
                    // only the criterion and the name.
                    _SelectedConfigurationStateModelFive = (from x in _States where x.Name == matchState.NameTranlated select x).FirstOrDefault();
                    // The template takes the GUID of the state found by name, so an independent
                    // load later reads the same selection.
                    _ConfigurationFileItemTemplateOutput.StateFive = _SelectedConfigurationStateModelFive.StateGuid;

                    RaisePropertyChanged("SelectedStateFive");

                    _SelectedConfigurationStateModelFive.LoadStateItemModels();
                    _FiveStateItems = _SelectedConfigurationStateModelFive.StateItemModels;
                    // The stored StateItemFive counts from one while Position counts from zero, so
                    // the query below subtracts one. For example, a stored value of 3 selects the
                    // item at Position 2, and a stored 0 looks for Position -1.
                    RaisePropertyChanged("StateItemsFive");

                    //guarda state item
                    #region Guardar state item

                    SelectedStateItemFive = (from x in StateItemsFive
                                             where x.Position == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemFive - 1
                                             select x).FirstOrDefault();

                    #endregion
                }
                //l'estat és N/A
                else
                {
                    // With no matching device state, the NA state is chosen and the template's
                    // StateFive is cleared to null rather than left holding an earlier GUID.
                    _SelectedConfigurationStateModelFive = (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateFive = null;

                    RaisePropertyChanged("SelectedStateFive");
                    _SelectedConfigurationStateModelFive.LoadStateItemModels();
                    _FiveStateItems = _SelectedConfigurationStateModelFive.StateItemModels;

                    RaisePropertyChanged("StateItemsFive");
                    // Here the first item of the NA state's list is selected, or null if that list
                    // is empty.
                    SelectedStateItemFive = StateItemsFive.FirstOrDefault();
                }

            }
        }
        #endregion

        #region Private methods for state six

        /// <summary>
        /// Same steps as for state five, applied to state six: the StateSix, StateSixItem and
        /// StateItemSix values, the _SixStateItems field and the Six properties.
        /// </summary>
        private void LoadStateSix(ConfigurationFileItemModel match)
        {
            //si és un fitxer independent
            if (_IndependentFile)
            {
                // If the template's StateSix GUID matches no state in _States, the NA state named
                // Resources.IdentifierNA is used instead.
                _SelectedConfigurationStateModelSix = (from x in _States where x.StateGuid == _ConfigurationFileItemTemplateOutput.StateSix select x).FirstOrDefault()
                    ?? (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                RaisePropertyChanged("SelectedStateSix");

                // Items are loaded before StateItemModels is copied, so _SixStateItems and the
                // later GUID search see the chosen state's list.
                _SelectedConfigurationStateModelSix.LoadStateItemModels();
                _SixStateItems = _SelectedConfigurationStateModelSix.StateItemModels;
                RaisePropertyChanged("StateItemsSix");

                SelectedStateItemSix = (from x in StateItemsSix where x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateSixItem select x).FirstOrDefault();

                //si l'estat no és NA
                if (_SelectedConfigurationStateModelSix.SelectedState != null)
                {
                    // The criterion of the selected state is written as StateSix. It also keys the
                    // _MemoryAddresses lookup that supplies StateAdressSix.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateSix = (UInt16)_SelectedConfigurationStateModelSix.SelectedState.Criterion;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressSix = (UInt16)(from x in _MemoryAddresses where x.Id == _SelectedConfigurationStateModelSix.SelectedState.Criterion select x).FirstOrDefault().Address;
                }
                //si l'estat és NA
                else
                {
                    // The NA state leaves zero as both the state number and the address for this
                    // entry.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateSix = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressSix = 0;
                }

            }//si configurem un equip BusinessComponent
            else
            {
                //guarda estat
                State matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateSix).FirstOrDefault();

                // The device criterion for state six is taken from match at the same
                // _ConfigurationItem.Position that indexes the entry being configured.
                if (matchState != null)
                {
                    _SelectedConfigurationStateModelSix = (from x in _States where x.Name == matchState.NameTranlated select x).FirstOrDefault();
                    // The GUID of the state matched by translated name is copied into the
                    // template's StateSix.
                    _ConfigurationFileItemTemplateOutput.StateSix = _SelectedConfigurationStateModelSix.StateGuid;

                    RaisePropertyChanged("SelectedStateSix");

                    // The list must be loaded and copied before StateItemsSix is queried for the
                    // stored item number.
                    _SelectedConfigurationStateModelSix.LoadStateItemModels();
                    _SixStateItems = _SelectedConfigurationStateModelSix.StateItemModels;
                    RaisePropertyChanged("StateItemsSix");

                    //guarda state item
                    #region Guardar state item

                    SelectedStateItemSix = (from x in StateItemsSix
                                            where x.Position == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemSix - 1
                                            select x).FirstOrDefault();

                    #endregion
                }
                //l'estat és N/A
                else
                {
                    // When the stored criterion matches no device state, the NA state is used and
                    // the template's StateSix becomes null.
                    _SelectedConfigurationStateModelSix = (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateSix = null;

                    RaisePropertyChanged("SelectedStateSix");
                    _SelectedConfigurationStateModelSix.LoadStateItemModels();
                    _SixStateItems = _SelectedConfigurationStateModelSix.StateItemModels;

                    RaisePropertyChanged("StateItemsSix");
                    // The first item of the NA list is selected, or null when that list has no
                    // items.
                    SelectedStateItemSix = StateItemsSix.FirstOrDefault();
                }

            }
        }

        #endregion

        #region Private methods for state seven
        /// <summary>
        /// Handles state seven in the same way as states five and six, through the StateSeven and
        /// StateSevenItem template values, the StateSeven and StateAdressSeven entry values, and
        /// _SevenStateItems.
        /// </summary>
        private void LoadStateSeven(ConfigurationFileItemModel match)
        {
            //si és un fitxer independent
            if (_IndependentFile)
            {
                // Looks up by the template's StateSeven GUID and falls back to the
                // Resources.IdentifierNA state when nothing matches.
                _SelectedConfigurationStateModelSeven = (from x in _States where x.StateGuid == _ConfigurationFileItemTemplateOutput.StateSeven select x).FirstOrDefault()
                    ?? (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                RaisePropertyChanged("SelectedStateSeven");

                // LoadStateItemModels fills StateItemModels, which is copied into _SevenStateItems
                // before StateItemsSeven is announced and searched.
                _SelectedConfigurationStateModelSeven.LoadStateItemModels();
                _SevenStateItems = _SelectedConfigurationStateModelSeven.StateItemModels;
                RaisePropertyChanged("StateItemsSeven");

                SelectedStateItemSeven = (from x in StateItemsSeven where x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateSevenItem select x).FirstOrDefault();

                //si l'estat no és NA
                if (_SelectedConfigurationStateModelSeven.SelectedState != null)
                {
                    // In an independent file, the selected state's criterion and the Address
                    // registered under that criterion in _MemoryAddresses are stored as UInt16
                    // values.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateSeven = (UInt16)_SelectedConfigurationStateModelSeven.SelectedState.Criterion;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressSeven = (UInt16)(from x in _MemoryAddresses where x.Id == _SelectedConfigurationStateModelSeven.SelectedState.Criterion select x).FirstOrDefault().Address;
                }
                //si l'estat és NA
                else
                {
                    // With the NA state, StateSeven and StateAdressSeven are both stored as zero.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateSeven = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressSeven = 0;
                }

            }//si configurem un equip BusinessComponent
            else
            {
                //guarda estat
                State matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateSeven).FirstOrDefault();

                // Only a stored criterion found in _EquipmentData.States selects a named state;
                // any other value leads to NA.
                if (matchState != null)
                {
                    _SelectedConfigurationStateModelSeven = (from x in _States where x.Name == matchState.NameTranlated select x).FirstOrDefault();
                    // Writes the found state's GUID to the template's StateSeven.
                    _ConfigurationFileItemTemplateOutput.StateSeven = _SelectedConfigurationStateModelSeven.StateGuid;

                    RaisePropertyChanged("SelectedStateSeven");

                    // The item list is refreshed for the new state before the one-based
                    // StateItemSeven is turned into a zero-based Position, so that a stored 1
                    // selects Position 0.
                    _SelectedConfigurationStateModelSeven.LoadStateItemModels();
                    _SevenStateItems = _SelectedConfigurationStateModelSeven.StateItemModels;
                    RaisePropertyChanged("StateItemsSeven");

                    //guarda state item
                    #region Guardar state item

                    SelectedStateItemSeven = (from x in StateItemsSeven
                                              where x.Position == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemSeven - 1
                                              select x).FirstOrDefault();

                    #endregion
                }
                //l'estat és N/A
                else
                {
                    // With no device state for the stored criterion, the NA state is chosen and
                    // the template's StateSeven is set to null.
                    _SelectedConfigurationStateModelSeven = (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateSeven = null;

                    RaisePropertyChanged("SelectedStateSeven");
                    _SelectedConfigurationStateModelSeven.LoadStateItemModels();
                    _SevenStateItems = _SelectedConfigurationStateModelSeven.StateItemModels;

                    RaisePropertyChanged("StateItemsSeven");
                    // Selects the NA list's first item, or null if the list is empty.
                    SelectedStateItemSeven = StateItemsSeven.FirstOrDefault();
                }

            }
        }

        #endregion

        #region Private methods for state eight
        /// <summary>
        /// Handles state eight in the same way as the other three, through StateEight,
        /// StateEightItem, StateItemEight, StateAdressEight and _EightStateItems.
        /// </summary>
        private void LoadStateEight(ConfigurationFileItemModel match)
        {
            //si és un fitxer independent
            if (_IndependentFile)
            {
                // Uses the state whose GUID equals the template's StateEight, or the
                // Resources.IdentifierNA state if none does.
                _SelectedConfigurationStateModelEight = (from x in _States where x.StateGuid == _ConfigurationFileItemTemplateOutput.StateEight select x).FirstOrDefault()
                    ?? (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                RaisePropertyChanged("SelectedStateEight");

                // The list is loaded and copied into _EightStateItems before StateItemsEight is
                // announced or searched by GUID.
                _SelectedConfigurationStateModelEight.LoadStateItemModels();
                _EightStateItems = _SelectedConfigurationStateModelEight.StateItemModels;
                RaisePropertyChanged("StateItemsEight");

                SelectedStateItemEight = (from x in StateItemsEight where x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateEightItem select x).FirstOrDefault();

                //si l'estat no és NA
                if (_SelectedConfigurationStateModelEight.SelectedState != null)
                {
                    // Stores the selected state's criterion as StateEight, and stores the Address
                    // of the _MemoryAddresses entry with that Id as StateAdressEight.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateEight = (UInt16)_SelectedConfigurationStateModelEight.SelectedState.Criterion;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressEight = (UInt16)(from x in _MemoryAddresses where x.Id == _SelectedConfigurationStateModelEight.SelectedState.Criterion select x).FirstOrDefault().Address;
                }
                //si l'estat és NA
                else
                {
                    // For NA, zero is written to both the state number and its address.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateEight = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressEight = 0;
                }

            }//si configurem un equip BusinessComponent
            else
            {
                //guarda estat
                State matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateEight).FirstOrDefault();

                // A device state was found for the stored criterion, so the configuration state is
                // looked up by its translated name.
                if (matchState != null)
                {
                    _SelectedConfigurationStateModelEight = (from x in _States where x.Name == matchState.NameTranlated select x).FirstOrDefault();
                    // Keeps the template's StateEight equal to the GUID of the state just matched.
                    _ConfigurationFileItemTemplateOutput.StateEight = _SelectedConfigurationStateModelEight.StateGuid;

                    RaisePropertyChanged("SelectedStateEight");

                    // Loads the state's items before the one-based StateItemEight is matched
                    // against the zero-based Position: a stored 4 selects Position 3.
                    _SelectedConfigurationStateModelEight.LoadStateItemModels();
                    _EightStateItems = _SelectedConfigurationStateModelEight.StateItemModels;
                    RaisePropertyChanged("StateItemsEight");

                    //guarda state item
                    #region Guardar state item

                    SelectedStateItemEight = (from x in StateItemsEight
                                              where x.Position == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemEight - 1
                                              select x).FirstOrDefault();

                    #endregion
                }
                //l'estat és N/A
                else
                {
                    // No device state matches the stored criterion, so the NA state is used and
                    // the template's StateEight is set to null.
                    _SelectedConfigurationStateModelEight = (from x in _States where x.Name == Resources.IdentifierNA select x).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateEight = null;

                    RaisePropertyChanged("SelectedStateEight");
                    _SelectedConfigurationStateModelEight.LoadStateItemModels();
                    _EightStateItems = _SelectedConfigurationStateModelEight.StateItemModels;

                    RaisePropertyChanged("StateItemsEight");
                    // Chooses the first item of the NA list, or null if the list is empty.
                    SelectedStateItemEight = StateItemsEight.FirstOrDefault();
                }

            }
        }

        #endregion
    }
}
