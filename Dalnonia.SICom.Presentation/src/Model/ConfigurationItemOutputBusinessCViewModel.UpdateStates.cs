/*
 * Keeps this item's output-business-C entry in step with the state models picked for slots two
 * through sixteen, and resets the logic door when no slot has a real state. Each UpdateState
 * method follows the same order: reload the slot's state items, publish them under the slot's
 * StateItems property, preselect the first item, then copy the selected state's criterion and its
 * memory address into the entry at _ConfigurationItem.Position, or zero both when nothing is
 * selected. The methods share _MemoryAddresses for the criterion-to-address lookup and each writes
 * only to the one entry indexed by position. CheckAllStates reads the names of all sixteen
 * selected state models, slot one included, and acts only when every name equals
 * Resources.IdentifierNA.
 */
namespace Dalnonia.SICom.Presentation.Model
{
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows.Controls;
    using Dalnonia.SICom.Presentation.Core;
    using Dalnonia.SICom.Presentation.Properties;

    public partial class ConfigurationItemOutputBusinessCViewModel : ViewModelBase
    {
        /// <summary>
        /// Needs _SelectedConfigurationStateModelTwo to be set before the call, since every step
        /// reads it; the result is a refreshed item list for the view and updated StateTwo and
        /// StateAdressTwo fields in this item's output entry.
        /// </summary>
        private void UpdateStateTwo()
        {
            // Called before StateItemModels is read on the next line, so the list taken is the one
            // present after loading.
            _SelectedConfigurationStateModelTwo.LoadStateItemModels();

            // The backing field is assigned directly, which skips any property setter, so the
            // change notification below has to be raised by hand.
            _TwoStateItems = _SelectedConfigurationStateModelTwo.StateItemModels;
            // The property name is passed as a plain string, so renaming StateItemsTwo means
            // changing this literal too or bindings stop refreshing.
            RaisePropertyChanged("StateItemsTwo");

            // Resets the selection to the first item of StateItemsTwo, or to null when that list
            // is empty, as FirstOrDefault returns the default for an empty sequence.
            SelectedStateItemTwo = StateItemsTwo.FirstOrDefault();

            // Branches on the state model's SelectedState, not on the item just preselected; both
            // fields of the output entry are written in either branch, so after the call they
            // reflect the current selection.
            if (_SelectedConfigurationStateModelTwo.SelectedState != null)
            {
                // The criterion is cast to ushort and stored in the entry at
                // _ConfigurationItem.Position; with a criterion of 7 the field becomes 7.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateTwo = (ushort)_SelectedConfigurationStateModelTwo.SelectedState.Criterion;
                // The address comes from the first _MemoryAddresses entry whose Id equals that
                // same criterion: with criterion 7 and an entry with Id 7 and Address 288,
                // StateAdressTwo becomes 288.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressTwo = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelTwo.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                // With no selected state both fields go to 0, clearing any criterion and address
                // stored by an earlier selection.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateTwo = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressTwo = 0;
            }
        }

        /// <summary>
        /// Same sequence as UpdateStateTwo for slot three: load the items of
        /// _SelectedConfigurationStateModelThree, publish them as StateItemsThree, preselect the
        /// first, then set StateThree and StateAdressThree from the selected state.
        /// </summary>
        private void UpdateStateThree()
        {
            _SelectedConfigurationStateModelThree.LoadStateItemModels();

            _ThreeStateItems = _SelectedConfigurationStateModelThree.StateItemModels;
            // Bindings on StateItemsThree are told by name because the list was stored through
            // _ThreeStateItems rather than the property.
            RaisePropertyChanged("StateItemsThree");

            SelectedStateItemThree = StateItemsThree.FirstOrDefault();

            // Only a non-null SelectedState yields real values; the null case falls through to
            // zeroing.
            if (_SelectedConfigurationStateModelThree.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateThree = (ushort)_SelectedConfigurationStateModelThree.SelectedState.Criterion;
                // The lookup matches Id against the same Criterion just written to StateThree, so
                // the criterion and address in the entry describe one state.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressThree = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelThree.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                // Zero in both fields marks slot three as having no state in the output entry.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateThree = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressThree = 0;
            }
        }

        /// <summary>
        /// Slot-four version of the same refresh, writing StateFour and StateAdressFour of the
        /// entry at _ConfigurationItem.Position.
        /// </summary>
        private void UpdateStateFour()
        {
            // Loading must precede the read of StateItemModels below so the published list is the
            // one present after loading.
            _SelectedConfigurationStateModelFour.LoadStateItemModels();

            _FourStateItems = _SelectedConfigurationStateModelFour.StateItemModels;
            RaisePropertyChanged("StateItemsFour");

            // Preselects the first slot-four item, or null for an empty list.
            SelectedStateItemFour = StateItemsFour.FirstOrDefault();
            // The check reads SelectedState on the state model itself, independent of the item
            // preselected on the line above.
            if (_SelectedConfigurationStateModelFour.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateFour = (ushort)_SelectedConfigurationStateModelFour.SelectedState.Criterion;
                // Where followed by FirstOrDefault scans _MemoryAddresses in order and stops at
                // the first match, so if two entries share an Id the earlier one supplies the
                // address.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressFour = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelFour.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                // Both slot-four fields are cleared together so the entry never keeps an address
                // without its criterion.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateFour = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressFour = 0;
            }
        }

        /// <summary>
        /// Refreshes slot five in the same order as the other UpdateState methods and writes
        /// StateFive and StateAdressFive.
        /// </summary>
        private void UpdateStateFive()
        {
            _SelectedConfigurationStateModelFive.LoadStateItemModels();

            _FiveStateItems = _SelectedConfigurationStateModelFive.StateItemModels;
            // Raised after the field assignment so bound views re-read StateItemsFive and see the
            // new list.
            RaisePropertyChanged("StateItemsFive");

            // Set through the SelectedStateItemFive property rather than a field, so that
            // property's setter runs for the newly chosen first item.
            SelectedStateItemFive = StateItemsFive.FirstOrDefault();
            if (_SelectedConfigurationStateModelFive.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateFive = (ushort)_SelectedConfigurationStateModelFive.SelectedState.Criterion;
                // The same criterion keys both the stored state and the address lookup; with
                // criterion 12 and a matching entry whose Address is 40, StateAdressFive becomes
                // 40.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressFive = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelFive.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                // No selected state on slot five leaves 0 in both fields.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateFive = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressFive = 0;
            }
        }

        /// <summary>
        /// Slot-six refresh; like its siblings it changes only the entry at
        /// _ConfigurationItem.Position and the slot-six list and selection.
        /// </summary>
        private void UpdateStateSix()
        {
            _SelectedConfigurationStateModelSix.LoadStateItemModels();

            _SixStateItems = _SelectedConfigurationStateModelSix.StateItemModels;
            RaisePropertyChanged("StateItemsSix");

            // Preselection uses the list just published, so the selected item always belongs to
            // the current StateItemsSix.
            SelectedStateItemSix = StateItemsSix.FirstOrDefault();
            if (_SelectedConfigurationStateModelSix.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateSix = (ushort)_SelectedConfigurationStateModelSix.SelectedState.Criterion;
                // Both the criterion and the looked-up address are cast to ushort before being
                // stored.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressSix = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelSix.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                // Clearing on the null branch keeps slot six from holding values of a state that
                // is no longer selected.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateSix = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressSix = 0;
            }
        }

        /// <summary>
        /// Slot-seven refresh writing StateSeven and StateAdressSeven.
        /// </summary>
        private void UpdateStateSeven()
        {
            _SelectedConfigurationStateModelSeven.LoadStateItemModels();

            _SevenStateItems = _SelectedConfigurationStateModelSeven.StateItemModels;
            RaisePropertyChanged("StateItemsSeven");

            // Picks the first item of StateItemsSeven, or null when slot seven's model loaded no
            // items.
            SelectedStateItemSeven = StateItemsSeven.FirstOrDefault();
            if (_SelectedConfigurationStateModelSeven.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateSeven = (ushort)_SelectedConfigurationStateModelSeven.SelectedState.Criterion;
                // Address lookup for slot seven keyed by the selected state's Criterion.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressSeven = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelSeven.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                // Resets slot seven's criterion and address to 0 when no state is selected.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateSeven = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressSeven = 0;
            }
        }

        /// <summary>
        /// Slot-eight refresh writing StateEight and StateAdressEight.
        /// </summary>
        private void UpdateStateEight()
        {
            _SelectedConfigurationStateModelEight.LoadStateItemModels();

            _EightStateItems = _SelectedConfigurationStateModelEight.StateItemModels;
            RaisePropertyChanged("StateItemsEight");

            SelectedStateItemEight = StateItemsEight.FirstOrDefault();
            // Decides from the state model's SelectedState whether slot eight gets real values or
            // zeros.
            if (_SelectedConfigurationStateModelEight.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateEight = (ushort)_SelectedConfigurationStateModelEight.SelectedState.Criterion;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressEight = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelEight.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateEight = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressEight = 0;
            }
        }

        /// <summary>
        /// Slot-nine refresh writing StateNine and StateAdressNine.
        /// </summary>
        private void UpdateStateNine()
        {
            _SelectedConfigurationStateModelNine.LoadStateItemModels();

            _NineStateItems = _SelectedConfigurationStateModelNine.StateItemModels;
            RaisePropertyChanged("StateItemsNine");

            // The first item of the reloaded slot-nine list becomes the selection, null if none.
            SelectedStateItemNine = StateItemsNine.FirstOrDefault();
            if (_SelectedConfigurationStateModelNine.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateNine = (ushort)_SelectedConfigurationStateModelNine.SelectedState.Criterion;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressNine = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelNine.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                // With no selected state slot nine's two fields are both set to 0.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateNine = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressNine = 0;
            }
        }

        /// <summary>
        /// Slot-ten refresh writing StateTen and StateAdressTen.
        /// </summary>
        private void UpdateStateTen()
        {
            _SelectedConfigurationStateModelTen.LoadStateItemModels();

            _TenStateItems = _SelectedConfigurationStateModelTen.StateItemModels;
            // Notifies StateItemsTen by name after _TenStateItems is replaced.
            RaisePropertyChanged("StateItemsTen");

            SelectedStateItemTen = StateItemsTen.FirstOrDefault();
            if (_SelectedConfigurationStateModelTen.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateTen = (ushort)_SelectedConfigurationStateModelTen.SelectedState.Criterion;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressTen = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelTen.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                // Zeroes slot ten's criterion and address when nothing is selected.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateTen = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressTen = 0;
            }
        }

        /// <summary>
        /// Slot-eleven refresh writing StateEleven and StateAdressEleven.
        /// </summary>
        private void UpdateStateEleven()
        {
            _SelectedConfigurationStateModelEleven.LoadStateItemModels();

            _ElevenStateItems = _SelectedConfigurationStateModelEleven.StateItemModels;
            RaisePropertyChanged("StateItemsEleven");

            SelectedStateItemEleven = StateItemsEleven.FirstOrDefault();
            if (_SelectedConfigurationStateModelEleven.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateEleven = (ushort)_SelectedConfigurationStateModelEleven.SelectedState.Criterion;
                // Looks up slot eleven's address by the same criterion stored in StateEleven just
                // above.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressEleven = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelEleven.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateEleven = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressEleven = 0;
            }
        }

        /// <summary>
        /// Slot-twelve refresh writing StateTwelve and StateAdressTwelve.
        /// </summary>
        private void UpdateStateTwelve()
        {
            _SelectedConfigurationStateModelTwelve.LoadStateItemModels();

            _TwelveStateItems = _SelectedConfigurationStateModelTwelve.StateItemModels;
            // Notifies StateItemsTwelve by name after _TwelveStateItems is replaced.
            RaisePropertyChanged("StateItemsTwelve");

            SelectedStateItemTwelve = StateItemsTwelve.FirstOrDefault();
            if (_SelectedConfigurationStateModelTwelve.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateTwelve = (ushort)_SelectedConfigurationStateModelTwelve.SelectedState.Criterion;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressTwelve = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelTwelve.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                // Zeroes slot twelve's fields when no state is selected.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateTwelve = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressTwelve = 0;
            }
        }

        /// <summary>
        /// Slot-thirteen refresh writing StateThirteen and StateAdressThirteen.
        /// </summary>
        private void UpdateStateThirteen()
        {
            _SelectedConfigurationStateModelThirteen.LoadStateItemModels();

            _ThirteenStateItems = _SelectedConfigurationStateModelThirteen.StateItemModels;
            RaisePropertyChanged("StateItemsThirteen");

            SelectedStateItemThirteen = StateItemsThirteen.FirstOrDefault();
            if (_SelectedConfigurationStateModelThirteen.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateThirteen = (ushort)_SelectedConfigurationStateModelThirteen.SelectedState.Criterion;

                // Address for slot thirteen comes from the first _MemoryAddresses entry whose Id
                // equals the selected criterion.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressThirteen = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelThirteen.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateThirteen = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressThirteen = 0;
            }
        }

        /// <summary>
        /// Slot-fourteen refresh writing StateFourteen and StateAdressFourteen.
        /// </summary>
        private void UpdateStateFourteen()
        {
            _SelectedConfigurationStateModelFourteen.LoadStateItemModels();

            _FourteenStateItems = _SelectedConfigurationStateModelFourteen.StateItemModels;
            RaisePropertyChanged("StateItemsFourteen");

            // Preselects the first slot-fourteen item, or null for an empty list.
            SelectedStateItemFourteen = StateItemsFourteen.FirstOrDefault();
            if (_SelectedConfigurationStateModelFourteen.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateFourteen = (ushort)_SelectedConfigurationStateModelFourteen.SelectedState.Criterion;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressFourteen = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelFourteen.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateFourteen = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressFourteen = 0;
            }
        }

        /// <summary>
        /// Slot-fifteen refresh writing StateFifteen and StateAdressFifteen.
        /// </summary>
        private void UpdateStateFifteen()
        {
            _SelectedConfigurationStateModelFifteen.LoadStateItemModels();

            _FifteenStateItems = _SelectedConfigurationStateModelFifteen.StateItemModels;
            RaisePropertyChanged("StateItemsFifteen");

            SelectedStateItemFifteen = StateItemsFifteen.FirstOrDefault();
            if (_SelectedConfigurationStateModelFifteen.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateFifteen = (ushort)_SelectedConfigurationStateModelFifteen.SelectedState.Criterion;
                // Slot fifteen's address lookup keyed by the selected state's Criterion.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressFifteen = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelFifteen.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                // Clears slot fifteen's criterion and address when no state is selected.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateFifteen = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressFifteen = 0;
            }
        }

        /// <summary>
        /// Slot-sixteen refresh writing StateSixteen and StateAdressSixteen; it is the last slot
        /// these methods cover.
        /// </summary>
        private void UpdateStateSixteen()
        {
            _SelectedConfigurationStateModelSixteen.LoadStateItemModels();

            _SixteenStateItems = _SelectedConfigurationStateModelSixteen.StateItemModels;
            // Notifies StateItemsSixteen by name after _SixteenStateItems is replaced.
            RaisePropertyChanged("StateItemsSixteen");

            SelectedStateItemSixteen = StateItemsSixteen.FirstOrDefault();
            if (_SelectedConfigurationStateModelSixteen.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateSixteen = (ushort)_SelectedConfigurationStateModelSixteen.SelectedState.Criterion;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressSixteen = (ushort)_MemoryAddresses.Where(x => x.Id == _SelectedConfigurationStateModelSixteen.SelectedState.Criterion).FirstOrDefault().Address;
            }
            else
            {
                // Zeroes slot sixteen's fields when no state is selected.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateSixteen = 0;
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels
                [_ConfigurationItem.Position].StateAdressSixteen = 0;
            }
        }

        /// <summary>
        /// Resets the logic door selection when every one of the sixteen slots names the
        /// IdentifierNA resource; if any slot names something else, SelectedLogicDoor is left
        /// unchanged.
        /// </summary>
        private void CheckAllStates()
        {
            // The sixteen comparisons are joined with && and stop at the first name that differs
            // from Resources.IdentifierNA; string == compares contents ordinally and
            // case-sensitively, so a name differing only in case counts as a real state.
            if ((_SelectedConfigurationStateModelOne.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelTwo.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelThree.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelFour.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelFive.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelSix.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelSeven.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelEight.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelNine.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelTen.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelEleven.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelTwelve.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelThirteen.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelFourteen.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelFifteen.Name == Resources.IdentifierNA &&
                _SelectedConfigurationStateModelSixteen.Name == Resources.IdentifierNA))
            {
                // Sets SelectedLogicDoor to the first entry of _LogicDoors, or null when
                // _LogicDoors is empty.
                SelectedLogicDoor = _LogicDoors.FirstOrDefault();
            }
        }
    }
}
