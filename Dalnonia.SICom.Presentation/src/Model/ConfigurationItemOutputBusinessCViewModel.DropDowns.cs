/*
 * Binds a set of dropdowns on a configuration screen to one output entry of a configuration file.
 * Selecting a state item for slots eleven to sixteen, or a logic door, writes an encoded value
 * into the file-item row at `_ConfigurationItem.Position` and into
 * `_ConfigurationFileItemTemplateOutput`, then raises `ChangedItem`. A row of `IsDropDown…` flags
 * reports each dropdown opening or closing through the shared `DropDownOpen` and `DropDownClose`
 * events. `InitData` builds the state list, finds the matching file item, loads the logic doors,
 * and then announces `LoadedItem`. The state setters index `_ConfigurationFileItemModel` without a
 * null check, so they expect `LoadStates` to have found a matching file item first.
 */
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;
using System;

namespace Dalnonia.SICom.Presentation.Model
{
    public partial class ConfigurationItemOutputBusinessCViewModel : ViewModelBase
    {
        /// <summary>
        /// Null is ignored, so the current selection cannot be cleared through this setter. For a
        /// non-null value the steps run in a fixed order: the backing field is set and
        /// `PropertyChanged` is raised, then the file row and template are written, and
        /// `ChangedItem` is raised last. `PropertyChanged` listeners therefore see the new
        /// selection before the file row is updated, while `ChangedItem` listeners see both. The
        /// row stores `Bit` plus one, so 0 can mean "no state": `Bit` 3 is stored as 4, and an item
        /// with a null `Position` is stored as 0 with a null template guid.
        /// </summary>
        public ConfigurationStateItemModel SelectedStateItemEleven
        {
            get
            {
                return _SelectedElevenConfigurationStateItemModel;
            }
            set
            {
                if (value != null)
                {
                    _SelectedElevenConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemEleven");
                    if (value.Position != null)
                    {
                        // This indexes `_ConfigurationFileItemModel` with no null check, so
                        // `LoadStates` must already have assigned it. The sum is computed as an
                        // int and cast back to ushort. In an unchecked context a `Bit` of 65535
                        // therefore wraps to 0, which is the same code as "no state".
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemEleven = (ushort)(1+(ushort)value.Bit);
                        _ConfigurationFileItemTemplateOutput.StateElevenItem = value.StateItemGuid;
                    }
                    else
                    {
                        // A null `Position` clears both the numeric slot and the template guid, so
                        // the two records stay in step.
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemEleven = 0;
                        _ConfigurationFileItemTemplateOutput.StateElevenItem = null;
                    }
                    // This fires on every non-null assignment, even when the same item is chosen
                    // again, because the setter has no equality check.
                    if (ChangedItem != null) { ChangedItem(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Uses the same scheme as slot eleven, but writes to `StateItemTwelve` and
        /// `StateTwelveItem`: null is ignored, `Bit` + 1 goes into the row, and a null `Position`
        /// stores 0 and a null guid.
        /// </summary>
        public ConfigurationStateItemModel SelectedStateItemTwelve
        {
            get
            {
                return _SelectedTwelveConfigurationStateItemModel;
            }
            set
            {
                if (value != null)
                {
                    _SelectedTwelveConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemTwelve");
                    if (value.Position != null)
                    {
                        // `Bit` 0 becomes 1 here. The row value is offset by one, so it never
                        // collides with the 0 used for a cleared slot, apart from the wrap case at
                        // `Bit` 65535.
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemTwelve = (ushort)(1 + (ushort)value.Bit);
                        _ConfigurationFileItemTemplateOutput.StateTwelveItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemTwelve = 0;
                        _ConfigurationFileItemTemplateOutput.StateTwelveItem = null;
                    }
                    if (ChangedItem != null) { ChangedItem(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Uses the same scheme as slot eleven, targeting `StateItemThirteen` and
        /// `StateThirteenItem`. It relies on `_ConfigurationFileItemModel` being set.
        /// </summary>
        public ConfigurationStateItemModel SelectedStateItemThirteen
        {
            get
            {
                return _SelectedThirteenConfigurationStateItemModel;
            }
            set
            {
                if (value != null)
                {
                    _SelectedThirteenConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemThirteen");
                    if (value.Position != null)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemThirteen = (ushort)(1 + (ushort)value.Bit);
                        _ConfigurationFileItemTemplateOutput.StateThirteenItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemThirteen = 0;
                        _ConfigurationFileItemTemplateOutput.StateThirteenItem = null;
                    }
                    if (ChangedItem != null) { ChangedItem(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Uses the same scheme as slot eleven, targeting `StateItemFourteen` and
        /// `StateFourteenItem`. `ChangedItem` is raised only after both targets are written.
        /// </summary>
        public ConfigurationStateItemModel SelectedStateItemFourteen
        {
            get
            {
                return _SelectedFourteenConfigurationStateItemModel;
            }
            set
            {
                if (value != null)
                {
                    _SelectedFourteenConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemFourteen");
                    if (value.Position != null)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemFourteen = (ushort)(1 + (ushort)value.Bit);
                        _ConfigurationFileItemTemplateOutput.StateFourteenItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemFourteen = 0;
                        _ConfigurationFileItemTemplateOutput.StateFourteenItem = null;
                    }
                    if (ChangedItem != null) { ChangedItem(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Uses the same scheme as slot eleven, targeting `StateItemFifteen` and
        /// `StateFifteenItem`.
        /// </summary>
        public ConfigurationStateItemModel SelectedStateItemFifteen
        {
            get
            {
                return _SelectedFifteenConfigurationStateItemModel;
            }
            set
            {
                if (value != null)
                {
                    _SelectedFifteenConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemFifteen");
                    if (value.Position != null)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemFifteen = (ushort)(1 + (ushort)value.Bit);
                        _ConfigurationFileItemTemplateOutput.StateFifteenItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemFifteen = 0;
                        _ConfigurationFileItemTemplateOutput.StateFifteenItem = null;
                    }
                    if (ChangedItem != null) { ChangedItem(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Uses the same scheme as slot eleven, targeting `StateItemSixteen` and
        /// `StateSixteenItem`. As in every slot, the guid comes from `StateItemGuid` and the
        /// numeric code from `Bit`.
        /// </summary>
        public ConfigurationStateItemModel SelectedStateItemSixteen
        {
            get
            {
                return _SelectedSixteenConfigurationStateItemModel;
            }
            set
            {
                if (value != null)
                {
                    _SelectedSixteenConfigurationStateItemModel = value;
                    RaisePropertyChanged("SelectedStateItemSixteen");
                    if (value.Position != null)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemSixteen = (ushort)(1 + (ushort)value.Bit);
                        _ConfigurationFileItemTemplateOutput.StateSixteenItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].StateItemSixteen = 0;
                        _ConfigurationFileItemTemplateOutput.StateSixteenItem = null;
                    }
                    if (ChangedItem != null) { ChangedItem(this, new EventArgs()); }
                }
            }
        }
        
        /// <summary>
        /// Unlike the state setters, this one stores null and raises `PropertyChanged` for it. Only
        /// a non-null door updates the template's `LogicGate`, updates the file row, and raises
        /// `ChangedItem`. The row write is guarded by a null check on
        /// `_ConfigurationFileItemModel`. A door chosen before a matching file item exists
        /// therefore still updates the template and raises `ChangedItem`.
        /// </summary>
        public LogicDoorModel SelectedLogicDoor
        {
            get
            {
                return _SelectedLogicDoor;
            }
            set
            {
                _SelectedLogicDoor = value;
                // The template guid is written before `PropertyChanged`, so listeners reading the
                // template during notification already see the new gate.
                if (value != null) { _ConfigurationFileItemTemplateOutput.LogicGate = value.LogicDoorGuid; }
                RaisePropertyChanged("SelectedLogicDoor");
                if (value != null)
                {
                    if (_ConfigurationFileItemModel != null)
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessCModels[_ConfigurationItem.Position].OperationLogicDoor = (ushort)value.Value;
                    if (ChangedItem != null) { ChangedItem(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// A plain notifying flag with no side effects in this file.
        /// </summary>
        public bool Fix
        {
            get
            {
                return _Fix;
            }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        /// <summary>
        /// This and every `IsDropDown…` property below follow one pattern: store the flag, notify,
        /// then raise `DropDownOpen` for true or `DropDownClose` for false. There is no equality
        /// check, so setting false twice raises `DropDownClose` twice. All the flags share the same
        /// two events and pass `this` as sender with empty args, so a listener cannot tell from the
        /// event which dropdown changed.
        /// </summary>
        public bool IsDropDownOne
        {
            get
            {
                return _IsDropDownOne;
            }
            set
            {
                _IsDropDownOne = value;
                RaisePropertyChanged("IsDropDownOne");
                // Open and close are chosen purely by the new value, not by comparing it with the
                // previous one.
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Follows the same open/close pattern as `IsDropDownOne`, raising the shared events.
        /// </summary>
        public bool IsDropDownTwo
        {
            get
            {
                return _IsDropDownTwo;
            }
            set
            {
                _IsDropDownTwo = value;
                RaisePropertyChanged("IsDropDownTwo");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }
        
        /// <summary>
        /// Follows the same open/close pattern as `IsDropDownOne`.
        /// </summary>
        public bool IsDropDownThree
        {
            get
            {
                return _IsDropDownThree;
            }
            set
            {
                _IsDropDownThree = value;
                RaisePropertyChanged("IsDropDownThree");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownFour
        {
            get
            {
                return _IsDropDownFour;
            }
            set
            {
                _IsDropDownFour = value;
                RaisePropertyChanged("IsDropDownFour");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownFive
        {
            get
            {
                return _IsDropDownFive;
            }
            set
            {
                _IsDropDownFive = value;
                RaisePropertyChanged("IsDropDownFive");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownSix
        {
            get
            {
                return _IsDropDownSix;
            }
            set
            {
                _IsDropDownSix = value;
                RaisePropertyChanged("IsDropDownSix");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownSeven
        {
            get
            {
                return _IsDropDownSeven;
            }
            set
            {
                _IsDropDownSeven = value;
                RaisePropertyChanged("IsDropDownSeven");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownEight
        {
            get
            {
                return _IsDropDownEight;
            }
            set
            {
                _IsDropDownEight = value;
                RaisePropertyChanged("IsDropDownEight");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Follows the same open/close pattern as `IsDropDownOne`. Because the events are shared,
        /// opening two dropdowns in a row raises `DropDownOpen` twice, with no matching close in
        /// between.
        /// </summary>
        public bool IsDropDownNine
        {
            get
            {
                return _IsDropDownNine;
            }
            set
            {
                _IsDropDownNine = value;
                RaisePropertyChanged("IsDropDownNine");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownTen
        {
            get
            {
                return _IsDropDownTen;
            }
            set
            {
                _IsDropDownTen = value;
                RaisePropertyChanged("IsDropDownTen");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownEleven
        {
            get
            {
                return _IsDropDownEleven;
            }
            set
            {
                _IsDropDownEleven = value;
                RaisePropertyChanged("IsDropDownEleven");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownTwelve
        {
            get
            {
                return _IsDropDownTwelve;
            }
            set
            {
                _IsDropDownTwelve = value;
                RaisePropertyChanged("IsDropDownTwelve");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownThirteen
        {
            get
            {
                return _IsDropDownThirteen;
            }
            set
            {
                _IsDropDownThirteen = value;
                RaisePropertyChanged("IsDropDownThirteen");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownFourteen
        {
            get
            {
                return _IsDropDownFourteen;
            }
            set
            {
                _IsDropDownFourteen = value;
                RaisePropertyChanged("IsDropDownFourteen");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownFifteen
        {
            get
            {
                return _IsDropDownFifteen;
            }
            set
            {
                _IsDropDownFifteen = value;
                RaisePropertyChanged("IsDropDownFifteen");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownSixteen
        {
            get
            {
                return _IsDropDownSixteen;
            }
            set
            {
                _IsDropDownSixteen = value;
                RaisePropertyChanged("IsDropDownSixteen");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// The `…Item` flags repeat the same open/close pattern as the numbered flags above, with
        /// their own backing fields but the same two shared events.
        /// </summary>
        public bool IsDropDownOneItem
        {
            get
            {
                return _IsDropDownOneItem;
            }
            set
            {
                _IsDropDownOneItem = value;
                RaisePropertyChanged("IsDropDownOneItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownTwoItem
        {
            get
            {
                return _IsDropDownTwoItem;
            }
            set
            {
                _IsDropDownTwoItem = value;
                RaisePropertyChanged("IsDropDownTwoItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownThreeItem
        {
            get
            {
                return _IsDropDownThreeItem;
            }
            set
            {
                _IsDropDownThreeItem = value;
                RaisePropertyChanged("IsDropDownThreeItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownFourItem
        {
            get
            {
                return _IsDropDownFourItem;
            }
            set
            {
                _IsDropDownFourItem = value;
                RaisePropertyChanged("IsDropDownFourItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownFiveItem
        {
            get
            {
                return _IsDropDownFiveItem;
            }
            set
            {
                _IsDropDownFiveItem = value;
                RaisePropertyChanged("IsDropDownFiveItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownSixItem
        {
            get
            {
                return _IsDropDownSixItem;
            }
            set
            {
                _IsDropDownSixItem = value;
                RaisePropertyChanged("IsDropDownSixItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownSevenItem
        {
            get
            {
                return _IsDropDownSevenItem;
            }
            set
            {
                _IsDropDownSevenItem = value;
                RaisePropertyChanged("IsDropDownSevenItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownEightItem
        {
            get
            {
                return _IsDropDownEightItem;
            }
            set
            {
                _IsDropDownEightItem = value;
                RaisePropertyChanged("IsDropDownEightItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as `IsDropDownOneItem`: true raises `DropDownOpen` and false
        /// raises `DropDownClose`, each time it is set.
        /// </summary>
        public bool IsDropDownNineItem
        {
            get
            {
                return _IsDropDownNineItem;
            }
            set
            {
                _IsDropDownNineItem = value;
                RaisePropertyChanged("IsDropDownNineItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownTenItem
        {
            get
            {
                return _IsDropDownTenItem;
            }
            set
            {
                _IsDropDownTenItem = value;
                RaisePropertyChanged("IsDropDownTenItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownElevenItem
        {
            get
            {
                return _IsDropDownElevenItem;
            }
            set
            {
                _IsDropDownElevenItem = value;
                RaisePropertyChanged("IsDropDownElevenItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownTwelveItem
        {
            get
            {
                return _IsDropDownTwelveItem;
            }
            set
            {
                _IsDropDownTwelveItem = value;
                RaisePropertyChanged("IsDropDownTwelveItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownThirteenItem
        {
            get
            {
                return _IsDropDownThirteenItem;
            }
            set
            {
                _IsDropDownThirteenItem = value;
                RaisePropertyChanged("IsDropDownThirteenItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownFourteenItem
        {
            get
            {
                return _IsDropDownFourteenItem;
            }
            set
            {
                _IsDropDownFourteenItem = value;
                RaisePropertyChanged("IsDropDownFourteenItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        public bool IsDropDownFifteenItem
        {
            get
            {
                return _IsDropDownFifteenItem;
            }
            set
            {
                _IsDropDownFifteenItem = value;
                RaisePropertyChanged("IsDropDownFifteenItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as the other `…Item` flags.
        /// </summary>
        public bool IsDropDownSixteenItem
        {
            get
            {
                return _IsDropDownSixteenItem;
            }
            set
            {
                _IsDropDownSixteenItem = value;
                RaisePropertyChanged("IsDropDownSixteenItem");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// The logic door dropdown flag follows the same pattern and shares the same open/close
        /// events as every state dropdown.
        /// </summary>
        public bool IsDropDownLogicDoor
        {
            get
            {
                return _IsDropDownLogicDoor;
            }
            set
            {
                _IsDropDownLogicDoor = value;
                RaisePropertyChanged("IsDropDownLogicDoor");
                if (value)
                {
                    if (DropDownOpen != null) { DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (DropDownClose != null) { DropDownClose(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Runs the loaders in a fixed order: `LoadStates` first, then `LoadLogicDoors`. `IsLoaded`
        /// is set before `LoadedItem` is raised, so handlers of that event already see `IsLoaded`
        /// as true.
        /// </summary>
        public void InitData()
        {
            LoadStates();
            LoadLogicDoors();
            IsLoaded = true;
            if (LoadedItem != null) { LoadedItem(this, new EventArgs()); }
        }

        /// <summary>
        /// Rebuilds `_States` from scratch on each call, so the list that bindings read is
        /// replaced, not appended to. It also looks up the file item matching the current
        /// configuration's `Criterion` and, if one exists, runs the sixteen per-slot loaders on it.
        /// It reads `_EquipmentData`, `_ConfigurationFileModel` and `_ConfigurationItem` without
        /// null checks, so those must be set beforehand.
        /// </summary>
        private void LoadStates()
        {
            _States = new List<ConfigurationStateModel>();
            // The first entry is always the N/A placeholder with a null id and guid. The
            // constructor overload used depends on whether memory addresses are available.
            if (_MemoryAddresses == null)
            {
                _States.Add(new ConfigurationStateModel(Resources.IdentifierNA, null, _EquipmentData, null));
            }
            else
            {
                _States.Add(new ConfigurationStateModel(Resources.IdentifierNA, null, _EquipmentData, _MemoryAddresses, null));
            }

            // Each equipment state is added at most once. An entry is skipped when `_States`
            // already holds one whose `Name` equals the state's `Name`, and only the first match
            // is checked.
            foreach (var state in _EquipmentData.States)
            {
                ConfigurationStateModel newState = _States.Where(x => x.Name == state.Name).FirstOrDefault();
                // When memory addresses exist, the state's RAM range is refreshed before the
                // duplicate check. A state skipped as a duplicate still gets its addresses
                // updated.
                if (_MemoryAddresses != null)
                {
                    // Matches memory by `Id` and takes the first entry with that id. A state with
                    // no matching memory keeps whatever addresses it already had.
                    ConfigurationItemMemoryModel memory = _MemoryAddresses.Where(x => x.Id == state.Id).FirstOrDefault();
                    if (memory != null)
                    {
                        // This writes into the state objects held by `_EquipmentData.States`, so
                        // the new addresses persist after this method returns. The high address is
                        // the low one plus 2: for example, `Address` 100 gives low 100 and high
                        // 102.
                        state.RamAddressLow = memory.Address;
                        state.RamAddressHigh = memory.Address + 2;
                    }
                    // New entries carry the translated name, the state's id and guid, and the
                    // memory list.
                    if (newState == null){ _States.Add(new ConfigurationStateModel(state.NameTranlated, state.Id, _EquipmentData, _MemoryAddresses, state.Guid)); }
                }
                else
                    if (newState == null) { _States.Add(new ConfigurationStateModel(state.NameTranlated, state.Id, _EquipmentData, state.Guid)); }               
            }
            // Raised once, after the whole list is built, so bindings re-read `States` a single
            // time.
            RaisePropertyChanged("States");
            // Takes the first file item whose `Criterion` equals the current configuration's
            // `Criterion`. If none matches, this field becomes null, the per-slot loaders are
            // skipped, and the state setters above would then fail when they index it.
            _ConfigurationFileItemModel = _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();
            if (_ConfigurationFileItemModel != null)
            {
                // The sixteen slot loaders run in order from one to sixteen, each given the same
                // matched file item.
                LoadStateOne(_ConfigurationFileItemModel);
                LoadStateTwo(_ConfigurationFileItemModel);
                LoadStateThree(_ConfigurationFileItemModel);
                LoadStateFour(_ConfigurationFileItemModel);
                LoadStateFive(_ConfigurationFileItemModel);
                LoadStateSix(_ConfigurationFileItemModel);
                LoadStateSeven(_ConfigurationFileItemModel);
                LoadStateEight(_ConfigurationFileItemModel);
                LoadStateNine(_ConfigurationFileItemModel);
                LoadStateTen(_ConfigurationFileItemModel);
                LoadStateEleven(_ConfigurationFileItemModel);
                LoadStateTwelve(_ConfigurationFileItemModel);
                LoadStateThirteen(_ConfigurationFileItemModel);
                LoadStateFourteen(_ConfigurationFileItemModel);
                LoadStateFifteen(_ConfigurationFileItemModel);
                LoadStateSixteen(_ConfigurationFileItemModel);
            }
        }
    }
}
