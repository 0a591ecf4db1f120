/*
 * Fills the view model's logic-gate list and its four state slots, and chooses what each one
 * starts with. There are two modes. When `_IndependentFile` is set, choices come from the Guids
 * stored on `_ConfigurationFileItemTemplateOutput`, and each state slot writes its Criterion and
 * memory address into `_ConfigurationFileItemModel` at `_ConfigurationItem.Position`. Otherwise,
 * choices come from the `match` item's stored numbers, and the chosen state's Guid is written back
 * to the template. Each state loader runs the same steps in order: pick a state model, raise its
 * change, load and publish its items, then pick an item.
 */
namespace Dalnonia.SICom.Presentation.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Dalnonia.SICom.Domain.Equipment.Entities;
    using Dalnonia.SICom.Presentation.Core;
    using Dalnonia.SICom.Presentation.Properties;

    public partial class ConfigurationItemOutputBusinessCViewModel : ViewModelBase
    {
        #region Methods - Private

        /// <summary>
        /// Builds a new gate list with an N/A entry first, followed by one entry per equipment
        /// logic gate in source order. It then selects a gate using the template Guid or the file's
        /// stored gate value.
        /// </summary>
        private void LoadLogicDoors()
        {
            // The list is replaced rather than cleared, so bindings only see the new entries
            // because of the change raised below.
            _LogicDoors = new List<LogicDoorModel>();
            // The N/A entry has value 0 and a null Guid. Because it sits first, `FirstOrDefault`
            // returns it in both default branches.
            _LogicDoors.Add(new LogicDoorModel(Resources.IdentifierNA, 0, @"/SICom;component/Images/Special/Empty.png", false, null));

            foreach (var logicDoor in _EquipmentData.LogicGates)
            {
                // The image path is the fixed Special images folder with the gate's Image name
                // appended. For example, an Image of "Gate.png" gives
                // "/SICom;component/Images/Special/Gate.png".
                _LogicDoors.Add(new LogicDoorModel(logicDoor.Name, logicDoor.Value, @"/SICom;component/Images/Special/" + logicDoor.Image, logicDoor.Time, logicDoor.Guid));
            }
            // The change is raised before any selection is made, so the selected item is already
            // in the bound list.
            RaisePropertyChanged("LogicDoors");

            if (_IndependentFile)
            {
                if (_ConfigurationFileItemTemplateOutput.LogicGate == null)
                {
                    SelectedLogicDoor = _LogicDoors.FirstOrDefault();
                }
                else
                {
                    // A Guid that matches no gate gives null, so nothing is selected rather than
                    // the N/A entry.
                    SelectedLogicDoor = _LogicDoors.Where(x => x.LogicDoorGuid == _ConfigurationFileItemTemplateOutput.LogicGate).FirstOrDefault();
                }
            }
            else
            {
                // Finds the file's configuration item with the same Criterion as the one being
                // edited. If several share it, only the first is used.
                var match = _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();

                if (match != null)
                {
                    // Gates are matched by numeric Value, not Guid. A stored `OperationLogicDoor`
                    // of 0 selects the N/A entry, even when a real gate also has value 0, because
                    // N/A comes first. A value matching no gate leaves the selection null.
                    SelectedLogicDoor = _LogicDoors.Where(x => x.Value == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].OperationLogicDoor).FirstOrDefault();
                }
                else
                {
                    SelectedLogicDoor = _LogicDoors.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Sets slot one's state, items and selected item. In file mode `match` is dereferenced
        /// without a check, so callers must pass the matching file item. In independent mode
        /// `match` is not read.
        /// </summary>
        private void LoadStateOne(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                // Looks the state up by the template's Guid and falls back to the entry named
                // `IdentifierNA`. The calls below assume `_States` contains that entry, because
                // the result is dereferenced.
                _SelectedConfigurationStateModelOne = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateOne).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                // This raise must come before the items are loaded, so the UI shows the new state
                // before its item list changes.
                RaisePropertyChanged("SelectedStateOne");

                // The item models must be loaded before `StateItemModels` is read, or the
                // published list would not belong to this state.
                _SelectedConfigurationStateModelOne.LoadStateItemModels();
                _OneStateItems = _SelectedConfigurationStateModelOne.StateItemModels;
                RaisePropertyChanged("StateItemsOne");

                // An item Guid that is null or unknown leaves `SelectedStateItemOne` null.
                SelectedStateItemOne = StateItemsOne.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateOneItem).FirstOrDefault();

                // Reads `SelectedState` on the state model itself, which is separate from the
                // selected item. It decides whether a real criterion and address are written for
                // this output position.
                if (_SelectedConfigurationStateModelOne.SelectedState != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateOne = (ushort)_SelectedConfigurationStateModelOne.SelectedState.Criterion;
                    // Finds the address in `_MemoryAddresses` by the entry whose Id equals the
                    // same Criterion. An entry must exist, because `FirstOrDefault` is
                    // dereferenced directly.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressOne = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelOne.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    // Without a selected state, both the criterion and the address are written as
                    // 0 for this position.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateOne = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressOne = 0;
                }
            }
            else
            {
                // Compares the number stored in the file for slot one at this position against
                // each equipment state's Criterion.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateOne).FirstOrDefault();

                if (matchState != null)
                {
                    // Equipment states and selectable states are linked only by Name. The stored
                    // Criterion first picks the equipment state, and its translated name then picks
                    // the entry in _States.
                    _SelectedConfigurationStateModelOne = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    // Copies the chosen state's Guid into the template, so the template follows
                    // what the file selected.
                    _ConfigurationFileItemTemplateOutput.StateOne = _SelectedConfigurationStateModelOne.StateGuid;
                    RaisePropertyChanged("SelectedStateOne");

                    _SelectedConfigurationStateModelOne.LoadStateItemModels();
                    _OneStateItems = _SelectedConfigurationStateModelOne.StateItemModels;
                    RaisePropertyChanged("StateItemsOne");

                    // The stored item number is one-based and Position is zero-based. A stored 3
                    // selects the item at Position 2, while a stored 0 looks for Position -1 and
                    // normally selects nothing.
                    SelectedStateItemOne = StateItemsOne.Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemOne - 1)).FirstOrDefault();
                    // Returning here skips the fallback below, which would clear the template Guid
                    // and select the first item.
                    return;
                }
                else
                {
                    // No equipment state carries the stored number, so the slot falls back to the
                    // N/A state.
                    _SelectedConfigurationStateModelOne = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                }

                // Clears the template's Guid, so it no longer points at a state that the file does
                // not use.
                _ConfigurationFileItemTemplateOutput.StateOne = null;
                RaisePropertyChanged("SelectedStateOne");

                _SelectedConfigurationStateModelOne.LoadStateItemModels();
                _OneStateItems = _SelectedConfigurationStateModelOne.StateItemModels;
                RaisePropertyChanged("StateItemsOne");

                // In the fallback, the item is chosen by position in the list, not by any stored
                // value, so the first item of the N/A state is taken.
                SelectedStateItemOne = StateItemsOne.FirstOrDefault();
            }
        }

        /// <summary>
        /// Works the same way as slot one, but uses the Two fields: `StateTwo`, `StateAdressTwo`,
        /// `StateItemTwo` and `StateTwoItem`. A change to one slot's logic has to be repeated in
        /// all four.
        /// </summary>
        private void LoadStateTwo(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                // The Guid lookup falls back to the N/A state, so the dereference on the next
                // lines depends on that entry being in `_States`.
                _SelectedConfigurationStateModelTwo = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateTwo).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                RaisePropertyChanged("SelectedStateTwo");

                _SelectedConfigurationStateModelTwo.LoadStateItemModels();
                _TwoStateItems = _SelectedConfigurationStateModelTwo.StateItemModels;
                RaisePropertyChanged("StateItemsTwo");

                // Selection is by item Guid. A missing match leaves `SelectedStateItemTwo` null.
                SelectedStateItemTwo = StateItemsTwo.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateTwoItem).FirstOrDefault();

                if (_SelectedConfigurationStateModelTwo.SelectedState != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateTwo = (ushort)_SelectedConfigurationStateModelTwo.SelectedState.Criterion;
                    // The address is taken from the `_MemoryAddresses` entry whose Id equals the
                    // state's Criterion, and is written next to that criterion.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressTwo = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelTwo.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    // Writes zeros for both values when the state model has no selected state.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateTwo = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressTwo = 0;
                }
            }
            else
            {
                // Matches the file's stored `StateTwo` number to an equipment state by Criterion.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateTwo).FirstOrDefault();

                if (matchState != null)
                {
                    // Uses the translated name to find the selectable state, as slot one does.
                    _SelectedConfigurationStateModelTwo = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    _ConfigurationFileItemTemplateOutput.StateTwo = _SelectedConfigurationStateModelTwo.StateGuid;
                    RaisePropertyChanged("SelectedStateTwo");

                    _SelectedConfigurationStateModelTwo.LoadStateItemModels();
                    _TwoStateItems = _SelectedConfigurationStateModelTwo.StateItemModels;
                    RaisePropertyChanged("StateItemsTwo");

                    // Converts the stored one-based item number to a zero-based Position. For
                    // example, a stored 1 selects Position 0.
                    SelectedStateItemTwo = StateItemsTwo.Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemTwo - 1)).FirstOrDefault();
                    return;
                }
                else
                {
                    _SelectedConfigurationStateModelTwo = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                }
                // Reached only when no equipment state matched, because the matched branch has
                // already returned.
                _ConfigurationFileItemTemplateOutput.StateTwo = null;
                RaisePropertyChanged("SelectedStateTwo");

                _SelectedConfigurationStateModelTwo.LoadStateItemModels();
                _TwoStateItems = _SelectedConfigurationStateModelTwo.StateItemModels;
                RaisePropertyChanged("StateItemsTwo");

                // In this fallback the first item is chosen without using any stored item number.
                SelectedStateItemTwo = StateItemsTwo.FirstOrDefault();
            }
        }

        /// <summary>
        /// Handles slot three with the Three fields, following the same steps and order as slots
        /// one and two.
        /// </summary>
        private void LoadStateThree(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                _SelectedConfigurationStateModelThree = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateThree).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                RaisePropertyChanged("SelectedStateThree");

                _SelectedConfigurationStateModelThree.LoadStateItemModels();
                _ThreeStateItems = _SelectedConfigurationStateModelThree.StateItemModels;
                RaisePropertyChanged("StateItemsThree");

                // Picks the slot three item by the template's `StateThreeItem` Guid. With no
                // match, the item stays null.
                SelectedStateItemThree = StateItemsThree.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateThreeItem).FirstOrDefault();

                if (_SelectedConfigurationStateModelThree.SelectedState != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateThree = (ushort)_SelectedConfigurationStateModelThree.SelectedState.Criterion;
                    // The address for slot three comes from the memory-address entry whose Id is
                    // that state's Criterion.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressThree = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelThree.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    // Zeros mark this output position as having no state for slot three.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateThree = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressThree = 0;
                }
            }
            else
            {
                // Looks up slot three's stored criterion among the equipment states.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateThree).FirstOrDefault();

                if (matchState != null)
                {
                    _SelectedConfigurationStateModelThree = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    // Writes back the Guid of the chosen selectable state, so the template records
                    // slot three's choice.
                    _ConfigurationFileItemTemplateOutput.StateThree = _SelectedConfigurationStateModelThree.StateGuid;
                    RaisePropertyChanged("SelectedStateThree");

                    _SelectedConfigurationStateModelThree.LoadStateItemModels();
                    _ThreeStateItems = _SelectedConfigurationStateModelThree.StateItemModels;
                    RaisePropertyChanged("StateItemsThree");

                    // The stored `StateItemThree`, minus one, is compared with each item's
                    // zero-based Position.
                    SelectedStateItemThree = StateItemsThree.Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemThree - 1)).FirstOrDefault();
                    return;
                }
                else
                {
                    _SelectedConfigurationStateModelThree = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                }
                // No state was matched, so the template keeps no Guid for slot three.
                _ConfigurationFileItemTemplateOutput.StateThree = null;
                RaisePropertyChanged("SelectedStateThree");

                _SelectedConfigurationStateModelThree.LoadStateItemModels();
                _ThreeStateItems = _SelectedConfigurationStateModelThree.StateItemModels;
                RaisePropertyChanged("StateItemsThree");

                // The first item of the N/A state's list becomes the selection.
                SelectedStateItemThree = StateItemsThree.FirstOrDefault();
            }
        }

        /// <summary>
        /// Handles slot four with the Four fields, following the same steps and order as the other
        /// slots.
        /// </summary>
        private void LoadStateFour(ConfigurationFileItemModel match)
        {
            if (_IndependentFile)
            {
                _SelectedConfigurationStateModelFour = _States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFour).FirstOrDefault()
                    ?? _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                RaisePropertyChanged("SelectedStateFour");

                _SelectedConfigurationStateModelFour.LoadStateItemModels();
                _FourStateItems = _SelectedConfigurationStateModelFour.StateItemModels;
                RaisePropertyChanged("StateItemsFour");

                // Selects slot four's item by the template's `StateFourItem` Guid. A Guid that is
                // not found leaves the selection null.
                SelectedStateItemFour = StateItemsFour.Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFourItem).FirstOrDefault();

                if (_SelectedConfigurationStateModelFour.SelectedState != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFour = (ushort)_SelectedConfigurationStateModelFour.SelectedState.Criterion;
                    // The address is found by Criterion in `_MemoryAddresses` and is written next
                    // to `StateFour`.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressFour = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelFour.SelectedState.Criterion).FirstOrDefault().Address;
                }
                else
                {
                    // Without a selected state, slot four's criterion and address are both written
                    // as 0.
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFour = 0;
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateAdressFour = 0;
                }
            }
            else
            {
                // Compares the file's stored `StateFour` value with each equipment state's
                // Criterion.
                var matchState = _EquipmentData.States.Where(x => x.Criterion == match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateFour).FirstOrDefault();

                if (matchState != null)
                {
                    _SelectedConfigurationStateModelFour = _States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    // Stores the chosen state's Guid in the template for slot four.
                    _ConfigurationFileItemTemplateOutput.StateFour = _SelectedConfigurationStateModelFour.StateGuid;
                    RaisePropertyChanged("SelectedStateFour");

                    _SelectedConfigurationStateModelFour.LoadStateItemModels();
                    _FourStateItems = _SelectedConfigurationStateModelFour.StateItemModels;
                    RaisePropertyChanged("StateItemsFour");

                    // A stored `StateItemFour` of 2 selects the item whose Position is 1.
                    SelectedStateItemFour = StateItemsFour.Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemFour - 1)).FirstOrDefault();
                    return;
                }
                else
                {
                    _SelectedConfigurationStateModelFour = _States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                }
                // The template's slot four Guid is cleared because no equipment state matched.
                _ConfigurationFileItemTemplateOutput.StateFour = null;
                RaisePropertyChanged("SelectedStateFour");

                _SelectedConfigurationStateModelFour.LoadStateItemModels();
                _FourStateItems = _SelectedConfigurationStateModelFour.StateItemModels;
                RaisePropertyChanged("StateItemsFour");

                // Falls back to the first item of slot four's list.
                SelectedStateItemFour = StateItemsFour.FirstOrDefault();
            }
        }
        
        #endregion Methods - Private
    }
}
