/*
 * Keeps the display and edit state of one relay configuration block and turns that state into the
 * byte frames sent to the device. The constructor builds at most one sub view model, chosen by
 * comparing the string form of the atom item's Type with resource identifiers, and subscribes to
 * that sub view model's events. A normal cycle calls LoadProgress to show the spinner, then
 * LoadRead or LoadWrite to apply the device response and clear it. ImportConfigurationItem and
 * LoadDefaultConfiguration fill the same sub view model from a file model or from defaults. Each
 * Data* getter reads only the sub view model for its own type. Edits and drop-down events from the
 * sub view model are raised again through this class's events, with the block as sender.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// View model for one configuration block of the relay. Only the sub view model that matches
    /// SelectedConfigurationAtomItem.Type is created, so every other sub view model field stays
    /// null for the life of the instance. The Data* getters for a type must only be read when the
    /// block is of that type.
    /// </summary>
    public class ConfigurationAtomItemBusinessGViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts true, so a new block shows the spinner until LoadRead, LoadWrite, a default-load
        /// method or LoadConfigurationItemError clears it. Within this class, only LoadProgress
        /// sets it back to true.
        /// </summary>
        private bool _IsSpin = true;
        /// <summary>
        /// Stored only so it can be passed to the 104 binary, measurement and counter list view
        /// models. No other member of this class reads it.
        /// </summary>
        private object _Parent;
        /// <summary>
        /// Content starts collapsed. It becomes visible after a successful read with isVisible
        /// true, after any LoadWrite, and after either default-load method. LoadProgress or a
        /// failed read collapses it again.
        /// </summary>
        private Visibility _VisibilityConfigurationItem = Visibility.Collapsed;
        /// <summary>
        /// Only a failed read in LoadRead shows the error view. LoadWrite, both default-load
        /// methods and LoadProgress collapse it.
        /// </summary>
        private Visibility _VisibilityConfigurationItemError = Visibility.Collapsed;
        /// <summary>
        /// Nothing in this class changes it, so it stays collapsed unless a caller sets
        /// VisibilityDebugInfo.
        /// </summary>
        private Visibility _VisibilityDebugInfo = Visibility.Collapsed;
        /// <summary>
        /// Starts expanded without raising ConfigurationItemExpanded. The event fires only when the
        /// IsExpanded setter runs.
        /// </summary>
        private bool _IsExpanded = true;
        /// <summary>
        /// True while no drop-down of the sub view model is open. The two drop-down handlers switch
        /// it off and back on.
        /// </summary>
        private bool _Fix = true;
        /// <summary>
        /// Holds either the idle text (progress text 1, restored by LoadWrite and the default-load
        /// methods) or the busy text that LoadProgress sets (progress text 2).
        /// </summary>
        private string _MessageProgress;
        /// <summary>
        /// The field is public, so outside code can write it directly. Such a write skips the
        /// "MessageError" change notification that the MessageError setter raises.
        /// </summary>
        public string _MessageError;
        private int _AmountErrors;
        /// <summary>
        /// Only ConfigurationSubItem_UserUpdated writes this field, and it raises no property
        /// change when it does, so readers get the new value by reading AmountUserUpdates after the
        /// forwarded event.
        /// </summary>
        private int _AmountUserUpdates;
        /// <summary>
        /// Passed to every sub view model constructor except the mask-events one. That constructor
        /// takes the block Position in the same argument slot.
        /// </summary>
        private bool _Offline;
        private string _Name;
        /// <summary>
        /// Becomes true on any file import, and on an output edit while the outputs sub view model
        /// reports IsNeedReset. No member of this class sets it back to false.
        /// </summary>
        private bool _IsNeedReset;
        /// <summary>
        /// Starts true, so WhithoutError reads true until the first LoadWrite assigns the result of
        /// a write.
        /// </summary>
        private bool _WhithoutError = true;

        /// <summary>
        /// Supplies the Culture for the translated Name and is passed to every sub view model
        /// constructor. The constructor dereferences it, so a null value throws before any sub view
        /// model is built.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// The output, demand, state, channel, name-value and relay-model fields hold single-value
        /// sub view models with IsReadingFromEquipment, UserUpdate and VisibilityStatus. The other
        /// nine fields hold list sub view models with their own LoadRead, a UserUpdated flag, and a
        /// list property that can still be null before it is built.
        /// </summary>
        private ConfigurationAtomSubItemOutputBusinessGViewModel _ConfigurationAtomSubItemOutput;
        private ConfigurationAtomSubItemDemandBusinessGViewModel _ConfigurationAtomSubItemDemand;
        private ConfigurationAtomSubItemStateBusinessGViewModel _ConfigurationAtomSubItemState;
        private ConfigurationAtomSubItemChannelBusinessGViewModel _ConfigurationAtomSubItemChannel;
        private ConfigurationAtomItemDNP3BusinessGViewModel _ConfigurationAtomItemListDNP3;
        private ConfigurationAtomItemDNP3AnalogBusinessGViewModel _ConfigurationAtomItemListDNP3Analog;
        private ConfigurationAtomSubItemNameValueBusinessGViewModel _ConfigurationAtomSubItemNameValue;
        private ConfigurationAtomSubItemRelayModelBusinessGViewModel _ConfigurationAtomSubItemRelayModel;
        private ConfigurationAtomItem103BusinessGViewModel _ConfigurationAtomItemList103;
        private ConfigurationAtomItem104BinaryBusinessGViewModel _ConfigurationAtomItemList104Binary;
        private ConfigurationAtomItem104MeasurementsBusinessGViewModel _ConfigurationAtomItemList104Measurement;
        private ConfigurationAtomItem104CountersBusinessGViewModel _ConfigurationAtomItemList104Counter;
        private ConfigurationAtomItem104ManeuversBusinessGViewModel _ConfigurationAtomItemList104Maneuver;
        private ConfigurationAtomItemMeasuresBusinessGViewModel _ConfigurationAtomItemListMeasures;
        private ConfigurationAtomItemDNP3AnalogMultiplierBusinessGViewModel _ConfigurationAtomItemListDNP3AnalogMultipliers;
        /// <summary>
        /// Built on the first read of CloseConfigurationCommand and reused after that.
        /// </summary>
        private RelayCommand _CloseConfigurationCommand;

        /// <summary>
        /// Raised from ConfigurationSubItem_UserUpdated after IsUserUpdated and the update count
        /// have been set, so a handler already sees the new values.
        /// </summary>
        public event EventHandler ConfigurationItemUserUpdated;
        /// <summary>
        /// Raised on every IsExpanded assignment, including one that repeats the current value,
        /// with the block Id and the new state.
        /// </summary>
        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationItemExpanded;
        /// <summary>
        /// Both drop-down events are raised after Fix has been changed, so a handler that reads Fix
        /// sees false on open and true on close.
        /// </summary>
        public event EventHandler ConfigurationItemDropDownOpen;
        public event EventHandler ConfigurationItemDropDownClose;
        /// <summary>
        /// Raised only by the close command, with the block Id and false as the flag. The block
        /// itself keeps all of its state.
        /// </summary>
        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationItemClose;

        /// <summary>
        /// Sub view models are built last, in LoadConfigurationSubItemViewModels. That call needs
        /// _EquipmentData, _Offline, _Parent and SelectedConfigurationAtomItem, so those must be
        /// assigned before it.
        /// </summary>
        public ConfigurationAtomItemBusinessGViewModel(ConfigurationAtomItem configurationAtomItem, EquipmentData equpimentData, bool offline, object parent)
        {
            _Parent = parent;

            _Offline = offline;

            _EquipmentData = equpimentData;

            // Needs _EquipmentData, which is assigned just above. A null atom item or null
            // equipment data throws here, before SelectedConfigurationAtomItem is stored or any
            // sub view model is built.
            Name = configurationAtomItem.ConfigurationItemTranslated(_EquipmentData.Culture);

            // Copied once. The private setter means no other member of this class changes
            // Position, so it keeps the value the atom item had at construction.
            Position = configurationAtomItem.Position;

            // Starts with the idle text, the same text that LoadWrite and both default-load
            // methods restore after a busy phase.
            MessageProgress = Resources.XamlWindowConfigurationsProgress1;

            // Assigned only here. The block type it carries therefore stays fixed for the life of
            // the instance, and so does the choice of sub view model.
            SelectedConfigurationAtomItem = configurationAtomItem; 

            // Must stay after SelectedConfigurationAtomItem is assigned, because the type switch
            // reads its Type.
            LoadConfigurationSubItemViewModels();
        }

        public bool IsSpin
        {
            get
            {
                return _IsSpin;
            }
            set
            {
                // Every assignment raises the notification, even when the value is unchanged. All
                // setters in this class behave the same way.
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        public Visibility VisibilityConfigurationItem
        {
            get
            {
                return _VisibilityConfigurationItem;
            }
            set
            { 
                _VisibilityConfigurationItem = value; 
                RaisePropertyChanged("VisibilityConfigurationItem"); 
            }
        }

        public Visibility VisibilityConfigurationItemError
        {
            get
            {
                return _VisibilityConfigurationItemError;
            }
            set
            { 
                _VisibilityConfigurationItemError = value; 
                RaisePropertyChanged("VisibilityConfigurationItemError"); 
            }
        }

        /// <summary>
        /// Always hidden at this level; per-block status visibility lives on the sub view models
        /// instead (see RestoreStatus and LoadWrite).
        /// </summary>
        public Visibility VisibilityStatus
        {
            get
            {
                return Visibility.Hidden;
            }
        }

        public bool IsExpanded
        {
            get 
            {
                return _IsExpanded; 
            }
            set 
            { 
                // The field is set and the change raised before the event, so
                // ConfigurationItemExpanded handlers already read the new IsExpanded.
                _IsExpanded = value;
                RaisePropertyChanged("IsExpanded"); 
                // Listeners receive the block Id through ConfigurationAtomItemEventArgs.
                if(value)
                {
                    // The two branches differ only in the flag, so the event argument always
                    // equals the new IsExpanded value. SelectedConfigurationAtomItem is set in the
                    // constructor, so its Id is available here.
                    ConfigurationItemExpanded?.Invoke(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, true));
                }
                else
                {
                    ConfigurationItemExpanded?.Invoke(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
                }
            }
        }

        public bool Fix
        {
            get 
            { 
                return _Fix;
            }
            set
            {
                // The drop-down handlers write this value. A second open while Fix is already
                // false still raises "Fix" again with the same value.
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }
        
        public Visibility VisibilityDebugInfo
        {
            get
            { 
                return _VisibilityDebugInfo;
            }
            set
            { 
                _VisibilityDebugInfo = value; 
                RaisePropertyChanged("VisibilityDebugInfo"); 
            }
        }

        /// <summary>
        /// Set only by LoadWrite from the last write response; it starts true before any write.
        /// </summary>
        public bool WhithoutError
        {
            // LoadWrite changes only the backing field, so no property change is raised when this
            // value changes.
            get
            {
                return _WhithoutError;
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// Its Type picks the sub view model and the branch taken in LoadRead, LoadWrite and
        /// ConfigurationSubItem_UserUpdated. Its Id is the value sent with the expand and close
        /// events.
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem { get; private set; }

        /// <summary>
        /// No member of this class reads or writes IsLoaded. It is kept only for callers.
        /// </summary>
        public bool IsLoaded { get; set; }
        
        /// <summary>
        /// Set by ConfigurationSubItem_UserUpdated and by a mask-event import. Nothing in this
        /// class clears it.
        /// </summary>
        public bool IsUserUpdated{ get; set; }

        /// <summary>
        /// Output block, a fixed 64-byte frame. Bytes 0-18 hold the name, one byte per character.
        /// Byte 19 is never written, so it stays 0 after the name. Then come 4-byte logic gate,
        /// semi-period and period, followed by four 8-byte criterion groups starting at 32, 40, 48
        /// and 56. Each group is 4 bytes of memory, 2 bytes of criterion and 2 bytes of bit.
        /// Multi-byte fields use BitConverter's host byte order.
        /// </summary>
        public object Data   // byte[64]
        {
            get
            {
                // A new zero-filled array is built on every read, so any byte not written below,
                // such as byte 19 or the tail of a short name, is zero.
                byte[] data = new byte[64];
                byte[] data4 = new byte[4];
                byte[] data2 = new byte[2];

                // A null name is written as all zero bytes. Characters past the 19th are dropped.
                var chars = (ConfigurationAtomSubItemOutputBusinessG.Name ?? "").ToCharArray();

                // Example: the name "OUT1" gives chars.Length 4, so bytes 0-3 receive 79, 85, 84
                // and 49 and bytes 4-18 stay zero. A 25-character name fills bytes 0-18 and drops
                // the last six characters.
                for (int i = 0; i < 19; i++)
                {
                    if (chars.Length > i)
                    {
                        // Convert.ToByte throws OverflowException for a character above 255, so
                        // the name must stay within single-byte characters.
                        data[i] = System.Convert.ToByte(chars[i]);
                    }
                }

                // Only the first four bytes of each GetBytes result are copied, so the gate,
                // semi-period, period and memory values fill exactly four bytes each.
                // SelectedLogicGateResult must be set, because it is dereferenced here without a
                // check.
                data4 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedLogicGateResult.Value);
                data[20] = data4[0];
                data[21] = data4[1];
                data[22] = data4[2];
                data[23] = data4[3];

                // The semi-period fills bytes 24-27, directly after the logic gate at 20-23.
                data4 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SemiPeriod);
                data[24] = data4[0];
                data[25] = data4[1];
                data[26] = data4[2];
                data[27] = data4[3];

                // The period fills bytes 28-31, which completes the fixed header before the first
                // criterion group at byte 32.
                data4 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.Period);
                data[28] = data4[0];
                data[29] = data4[1];
                data[30] = data4[2];
                data[31] = data4[3];

                // First group: memory at 32-35, criterion at 36-37, bit at 38-39. Example on a
                // little-endian host: a memory value of 1 is written as 01 00 00 00.
                data4 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.FirstMemory);
                data[32] = data4[0];
                data[33] = data4[1];
                data[34] = data4[2];
                data[35] = data4[3];

                // The criterion is written as 2 bytes, so BitConverter must see a 16-bit value
                // here. A 32-bit value would return 4 bytes, and only the low two would be kept.
                data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedFirstState.Criterion);
                data[36] = data2[0];
                data[37] = data2[1];

                // Casting Visibility to byte gives 0 for Visibility.Visible. The inversion flag
                // therefore counts only while its control is shown. A hidden or collapsed NOT
                // option writes the plain bit number even if the flag is set.
                if (ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic1 && (byte)(ConfigurationAtomSubItemOutputBusinessG.VisibilityNotEnableInputLogic1) == 0)
                {
                    // Adding 32768 sets the top bit (0x8000) of the 16-bit field to mark an
                    // inverted input. Example: bit 5 becomes 32773, written as bytes 0x05, 0x80.
                    // Bit numbers must stay below 32768 or they collide with this flag.
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedFirstStateItem.Bit.Value + 32768);
                }
                else
                {
                    // Without the flag the bit number is written unchanged, with the top bit
                    // clear.
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedFirstStateItem.Bit.Value);
                }

                // These bit bytes close the first group. SelectedFirstStateItem and its Bit must
                // be set, because this block has no null guard like the one in the 104 binary
                // block.
                data[38] = data2[0];
                data[39] = data2[1];

                // The second group starts at byte 40, eight bytes after the first, with its memory
                // at 40-43.
                data4 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SecondMemory);
                data[40] = data4[0];
                data[41] = data4[1];
                data[42] = data4[2];
                data[43] = data4[3];

                // SelectedSecondState must be set. Its criterion fills 44-45, and the bit chosen
                // below fills 46-47.
                data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedSecondState.Criterion);
                data[44] = data2[0];
                data[45] = data2[1];

                // Same inversion rule as the first group, applied to the second criterion at bytes
                // 44-47.
                if (ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic2 && (byte)(ConfigurationAtomSubItemOutputBusinessG.VisibilityNotEnableInputLogic2) == 0)
                {
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedSecondStateItem.Bit.Value + 32768);
                }
                else
                {
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedSecondStateItem.Bit.Value);
                }

                data[46] = data2[0];
                data[47] = data2[1];

                // The third group repeats the layout at 48-55: memory 48-51, criterion 52-53, bit
                // 54-55.
                data4 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.ThirdMemory);
                data[48] = data4[0];
                data[49] = data4[1];
                data[50] = data4[2];
                data[51] = data4[3];

                data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedThirdState.Criterion);
                data[52] = data2[0];
                data[53] = data2[1];

                // Same inversion rule, applied to the third criterion at bytes 52-55.
                if (ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic3 && (byte)(ConfigurationAtomSubItemOutputBusinessG.VisibilityNotEnableInputLogic3) == 0)
                {
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedThirdStateItem.Bit.Value + 32768);
                }
                else
                {
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedThirdStateItem.Bit.Value);
                }

                data[54] = data2[0];
                data[55] = data2[1];

                // The fourth group fills 56-63. Its bit bytes at 62-63 are the last two bytes of
                // the frame.
                data4 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.FourthMemory);
                data[56] = data4[0];
                data[57] = data4[1];
                data[58] = data4[2];
                data[59] = data4[3];

                data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedFourthState.Criterion);
                data[60] = data2[0];
                data[61] = data2[1];

                // Same inversion rule, applied to the fourth criterion at bytes 60-63.
                if (ConfigurationAtomSubItemOutputBusinessG.NotEnableInputLogic4 && (byte)(ConfigurationAtomSubItemOutputBusinessG.VisibilityNotEnableInputLogic4) == 0)
                {
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedFourthStateItem.Bit.Value + 32768);
                }
                else
                {
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItemOutputBusinessG.SelectedFourthStateItem.Bit.Value);
                }

                data[62] = data2[0];
                data[63] = data2[1];

                return data;
            }
        }

        /// <summary>
        /// Demand block, 8 bytes: 4-byte level, then 4-byte time. Returns null only when no atom
        /// item is selected.
        /// </summary>
        public object DataDemand   // byte[8]
        {
            get 
            {
                // A new zero array is built on each read, and both four-byte fields below
                // overwrite it completely.
                byte[] data = new byte[8];
                byte[] data4 = new byte[4];

                // The constructor dereferences the atom item before storing it, so this test
                // always passes on a constructed instance. The demand sub view model exists only
                // for a demand block, so this getter must be read only for that type.
                if (SelectedConfigurationAtomItem != null)
                {
                    // The level fills bytes 0-3 and the time fills bytes 4-7, each from the first
                    // four bytes of GetBytes in host byte order.
                    data4 = BitConverter.GetBytes(ConfigurationAtomSubItemDemandBusinessG.LevelDemand);
                    data[0] = data4[0];
                    data[1] = data4[1];
                    data[2] = data4[2];
                    data[3] = data4[3];

                    data4 = BitConverter.GetBytes(ConfigurationAtomSubItemDemandBusinessG.TimeDemand);
                    data[4] = data4[0];
                    data[5] = data4[1];
                    data[6] = data4[2];
                    data[7] = data4[3];

                    return data;
                }

                return null;
            }
        }

        /// <summary>
        /// Event mask block, 8 bytes: 4-byte rising mask, then 4-byte falling mask.
        /// </summary>
        public object DataMaskEvent  // byte[8]
        {
            get 
            {
                byte[] data = new byte[8];
                byte[] data4 = new byte[4];

                // As in DataDemand, the selected item is always set once the object is
                // constructed. WriteFlags and the mask reads below need the state sub view model,
                // which exists only for a mask-events block.
                if (SelectedConfigurationAtomItem != null)
                {
                    // Reading this property has a side effect. It first folds the per-item
                    // FlagUp/FlagDown checkboxes back into MaskEventsUp/MaskEventsDown, so the
                    // bytes reflect the current UI and not the last value read from the device.
                    WriteFlags();

                    // Example on a little-endian host: an up mask of 9 becomes 09 00 00 00 in
                    // bytes 0-3, and the down mask follows in bytes 4-7.
                    data4 = BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsUp);
                    data[0] = data4[0];
                    data[1] = data4[1];
                    data[2] = data4[2];
                    data[3] = data4[3];

                    data4 = BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsDown);
                    data[4] = data4[0];
                    data[5] = data4[1];
                    data[6] = data4[2];
                    data[7] = data4[3];

                    return data;
                }

                return null;
            }
        }

        /// <summary>
        /// Channel block, 8 bytes: 4-byte address, 2-byte criterion, 2-byte bit. Unlike DNP3 there
        /// is no guard for criterion 0, so SelectedStateItem must be set here.
        /// </summary>
        public object DataChannel  // byte[8]
        {
            get 
            {
                // Unlike DataDemand, DataMaskEvent and the name-value and relay-model getters,
                // this getter does not test SelectedConfigurationAtomItem and reads the channel
                // sub view model directly.
                byte[] data = new byte[8];

                byte[] data4 = new byte[4];
                byte[] data2 = new byte[2];

                // The address fills bytes 0-3. Only the first four bytes of the GetBytes result
                // are copied.
                data4 = BitConverter.GetBytes(ConfigurationAtomSubItemChannelBusinessG.Address);
                data[0] = data4[0];
                data[1] = data4[1];
                data[2] = data4[2];
                data[3] = data4[3];

                // The criterion fills bytes 4-5 from the first two GetBytes bytes, and the bit
                // below fills bytes 6-7.
                data2 = BitConverter.GetBytes(ConfigurationAtomSubItemChannelBusinessG.SelectedState.Criterion);
                data[4] = data2[0];
                data[5] = data2[1];

                data2 = BitConverter.GetBytes(ConfigurationAtomSubItemChannelBusinessG.SelectedStateItem.Bit.Value);
                data[6] = data2[0];
                data[7] = data2[1];

                return data;
            }
        }

        /// <summary>
        /// DNP3 block, fixed at 256 entries of 8 bytes (2048 bytes): 4-byte address, 2-byte
        /// criterion, 2-byte bit. Slots after the last list entry stay zero. More than 256 entries
        /// would run past the buffer and throw IndexOutOfRangeException.
        /// </summary>
        public object DataDNP3   // byte[8*256]
        {
            get
            {
                // The buffer is always 2048 bytes, whatever the list length. Slot k starts at byte
                // 8 × k.
                var data = new byte[8 * 256]; // 256 DNP3

                var data4 = new byte[4];
                var data2 = new byte[2];

                // i is the byte offset of the current entry, not its index. Example: the entry at
                // index 3 starts at byte 24 and ends at byte 31.
                var i = 0;

                // The list must already be built, because a null list makes foreach throw.
                // LoadRead tests for null before counting; this getter does not.
                foreach (var ConfigurationSubItemDNP3 in ConfigurationAtomItemListDNP3BusinessG.ConfigurationAtomSubItemListDNP3BusinessG)
                {
                    // The address fills the first four bytes of the slot, i to i+3.
                    data4 = BitConverter.GetBytes(ConfigurationSubItemDNP3.Address);
                    data[i] = data4[0];
                    data[i + 1] = data4[1];
                    data[i + 2] = data4[2];
                    data[i + 3] = data4[3];

                    // The criterion bytes are written for every entry. A criterion of 0 gives 00
                    // 00 here, and the branch below then writes a zero bit.
                    data2 = BitConverter.GetBytes(ConfigurationSubItemDNP3.SelectedState.Criterion);
                    data[i + 4] = data2[0];
                    data[i + 5] = data2[1];

                    // Criterion 0 means no source, so the bit is written as 0 and
                    // SelectedStateItem is not read. It may be null in that case.
                    if(ConfigurationSubItemDNP3.SelectedState.Criterion != 0)
                    {
                        data2 = BitConverter.GetBytes(ConfigurationSubItemDNP3.SelectedStateItem.Bit.Value);
                        data[i + 6] = data2[0];
                        data[i + 7] = data2[1];
                    }
                    else
                    {
                        data[i + 6] = 0;
                        data[i + 7] = 0;
                    }

                    // Moves to the next 8-byte slot. After 256 entries, i reaches 2048, the end of
                    // the buffer.
                    i = i + 8;
                }

                return data;
            }
        }

        /// <summary>
        /// DNP3 analog block, 34 bytes: one index byte per entry, followed by the two bytes 1, 0
        /// right after the last entry. With 32 entries the pair lands at 32-33. With fewer entries
        /// the pair moves forward and the tail stays zero. Entries beyond 32 overflow the buffer.
        /// </summary>
        public object DataDNP3Analog     // byte[32 + 2]
        {
            get
            {
                // Always 34 bytes, whatever the list length: 32 index bytes plus the closing pair.
                var data = new byte[34]; 

                var data1 = new byte[1];

                // i is both the count of entries written so far and the next free byte.
                var i = 0;

                foreach (var ConfigurationSubItemDNP3Analog in ConfigurationAtomItemListDNP3AnalogBusinessG.ConfigurationAtomSubItemListDNP3AnalogBusinessG)
                {
                    // Only the low byte of the index is kept, so indices must fit in 0-255.
                    data1 = BitConverter.GetBytes(ConfigurationSubItemDNP3Analog.SelectedMeasure.Index);
                    data[i] = data1[0];

                    i = i + 1;
                }

                // Example: with three entries, the indices fill bytes 0-2, byte 3 gets 1, byte 4
                // gets 0, and bytes 5-33 stay zero. With an empty list, the pair lands at bytes
                // 0-1.
                data[i] = 1;
                data[i + 1] = 0;

                return data;
            }
        }

        /// <summary>
        /// DNP3 analog multiplier block, 64 entries of 8 bytes: 4-byte measure index plus 1, then
        /// the 4-byte multiplier value.
        /// </summary>
        public object DataDNP3AnalogMultiplier   // byte[64*8]
        {
            get
            {
                // 512 bytes, room for 64 entries. A 65th entry would start at byte 512 and throw
                // IndexOutOfRangeException.
                byte[] data = new byte[64 * 8];

                byte[] data4 = new byte[4];

                int i = 0;

                // The list must already be built, because a null list makes foreach throw.
                foreach (var ConfigurationSubItemDNP3AnalogMultiplier in ConfigurationAtomItemListDNP3AnalogMultiplierBusinessG.ConfigurationAtomSubItemListDNP3AnalogMultiplierBusinessG)
                {
                    // The index is stored as 1-based. Example: measure index 0 is written as 1.
                    data4 = BitConverter.GetBytes(ConfigurationSubItemDNP3AnalogMultiplier.SelectedMeasure.Index + 1);
                    data[i] = data4[0];
                    data[i + 1] = data4[1];
                    data[i + 2] = data4[2];
                    data[i + 3] = data4[3];

                    // The multiplier fills bytes i+4 to i+7. Only the first four bytes of the
                    // GetBytes result are copied.
                    data4 = BitConverter.GetBytes(ConfigurationSubItemDNP3AnalogMultiplier.Value);
                    data[i + 4] = data4[0];
                    data[i + 5] = data4[1];
                    data[i + 6] = data4[2];
                    data[i + 7] = data4[3];

                    // Example: the entry at index 2 starts at byte 16, with its index at 16-19 and
                    // its multiplier at 20-23.
                    i = i + 8;
                }

                return data;
            }
        }

        /// <summary>
        /// Returned as-is, not serialized to bytes. Null only when no atom item is selected.
        /// </summary>
        public object DataNameValue
        {
            get
            {
                // Always true after construction, as in DataDemand. The name-value sub view model
                // must exist, so this is read only for a name-value block.
                if (SelectedConfigurationAtomItem != null)
                {
                    return ConfigurationAtomSubItemNameValueBusinessG.NameValue;
                }

                return null;
            }
        }

        /// <summary>
        /// Built like DataNameValue: the relay model value is returned unserialized, and null is
        /// returned only when no atom item is selected.
        /// </summary>
        public object DataRelayModel
        {
            get
            {
                if (SelectedConfigurationAtomItem != null)
                {
                    return ConfigurationAtomSubItemRelayModelBusinessG.RelayModel;
                }

                return null;
            }
        }

        /// <summary>
        /// IEC 103 block, 256 entries of 16 bytes. Each entry holds address (4), criterion (2), bit
        /// (2), COT (2), function (1), information (1), type (1), on command (1), off command (1)
        /// and one zero pad byte. Unused entries stay zero.
        /// </summary>
        public object Data103   // byte[16*256]
        {
            get
            {
                // 4096 bytes for 256 slots of 16. A 257th entry would start at byte 4096 and throw
                // IndexOutOfRangeException.
                var data = new byte[16 * 256]; // 256 103

                var data4 = new byte[4];
                var data2 = new byte[2];

                var data1 = new byte[1];

                // Byte offset of the current slot, advancing by 16. Example: the entry at index 2
                // starts at byte 32.
                var i = 0;

                foreach (var ConfigurationAtomSubItem103 in ConfigurationAtomItemList103BusinessG.ConfigurationAtomSubItemList103BusinessG)
                {
                    // The address fills bytes i to i+3 from the first four GetBytes bytes.
                    data4 = BitConverter.GetBytes(ConfigurationAtomSubItem103.Address);
                    data[i] = data4[0];
                    data[i + 1] = data4[1];
                    data[i + 2] = data4[2];
                    data[i + 3] = data4[3];

                    // SelectedState must be set for every entry, even one whose criterion is 0.
                    // Only the bit lookup below is skipped in that case.
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItem103.SelectedState.Criterion);
                    data[i + 4] = data2[0];
                    data[i + 5] = data2[1];

                    // Criterion 0 writes a zero bit and skips SelectedStateItem, as in DNP3.
                    if (ConfigurationAtomSubItem103.SelectedState.Criterion != 0)
                    {
                        data2 = BitConverter.GetBytes(ConfigurationAtomSubItem103.SelectedStateItem.Bit.Value);
                        data[i + 6] = data2[0];
                        data[i + 7] = data2[1];
                    }
                    else
                    {
                        data[i + 6] = 0;
                        data[i + 7] = 0;
                    }

                    // The COT is read through Value.Value with no null guard, so
                    // SelectedCotSettingEnumItem must be set, unlike the type selection below. It
                    // fills bytes i+8 and i+9.
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItem103.SelectedCotSettingEnumItem.Value.Value);
                    data[i + 8] = data2[0];
                    data[i + 9] = data2[1];

                    // Only the first byte of each BitConverter result is kept, so function,
                    // information, type and command keys must fit in one byte.
                    data1 = BitConverter.GetBytes(ConfigurationAtomSubItem103.Function);
                    // Example on a little-endian host: a function of 300 would store only its low
                    // byte, 44.
                    data[i + 10] = data1[0];

                    // The information value fills byte i+11 under the same low-byte rule.
                    data1 = BitConverter.GetBytes(ConfigurationAtomSubItem103.Information);
                    data[i + 11] = data1[0];

                    // A missing type selection is written as 0.
                    if (ConfigurationAtomSubItem103.SelectedTypeSettingEnumItem != null)
                    {
                        data1 = BitConverter.GetBytes(ConfigurationAtomSubItem103.SelectedTypeSettingEnumItem.Value.Value);
                        data[i + 12] = data1[0];
                    }
                    else
                    {
                        data[i + 12] = 0;
                    }

                    // The on and off command selections are dereferenced without a check, so both
                    // must be set. Their keys fill bytes i+13 and i+14.
                    data1 = BitConverter.GetBytes(ConfigurationAtomSubItem103.SelectedOnCommand.Key);
                    data[i + 13] = data1[0];

                    data1 = BitConverter.GetBytes(ConfigurationAtomSubItem103.SelectedOffCommand.Key);
                    data[i + 14] = data1[0];

                    // The pad byte keeps every entry at 16 bytes, so slot k always starts at 16 ×
                    // k.
                    data[i + 15] = 0;

                    i = i + 16;
                }

                return data;
            }
        }

        /// <summary>
        /// IEC 104 binary block, 256 entries of 12 bytes. Each entry holds COT as a 4-byte int, a
        /// 2-byte IOA, a 2-byte criterion, bit0 and bit1 as one byte each, a type byte and one zero
        /// pad byte.
        /// </summary>
        public object Data104Binary   // byte[12*256]
        {
            get
            {
                // 3072 bytes for 256 slots of 12. A 257th entry would start at byte 3072 and
                // throw.
                var data = new byte[12 * 256]; // 256 104 binary

                var data4 = new byte[4];
                var data2 = new byte[2];

                var data1 = new byte[1];

                var i = 0;

                foreach (var ConfigurationAtomSubItem104Binary in ConfigurationAtomItemList104BinaryBusinessG.ConfigurationAtomSubItemList104BinaryBusinessG)
                {
                    // The selection itself is cast to int and written as four bytes at i to i+3,
                    // unlike the 103 block, which writes the COT from Value.Value into two bytes.
                    data4 = BitConverter.GetBytes((int)ConfigurationAtomSubItem104Binary.SelectedCotSettingEnumItem);
                    data[i] = data4[0];
                    data[i + 1] = data4[1];
                    data[i + 2] = data4[2];
                    data[i + 3] = data4[3];

                    // The IOA fills bytes i+4 and i+5. Only the first two GetBytes bytes are
                    // copied.
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItem104Binary.IOA);
                    data[i + 4] = data2[0];
                    data[i + 5] = data2[1];

                    // Criterion 0 writes both criterion bytes as zero. The bit bytes below are
                    // still taken from their selections.
                    if (ConfigurationAtomSubItem104Binary.SelectedState.Criterion != 0)
                    {
                        // The criterion bytes at i+6 and i+7 are filled only for a non-zero
                        // criterion. SelectedState must still be set, because it is read for the
                        // test.
                        data2 = BitConverter.GetBytes(ConfigurationAtomSubItem104Binary.SelectedState.Criterion);
                        data[i + 6] = data2[0];
                        data[i + 7] = data2[1];
                    }
                    else
                    {
                        data[i + 6] = 0;
                        data[i + 7] = 0;
                    }

                    // A missing state item, or one with no bit, writes 0. The bit is cast to
                    // UInt16, and only its low byte is stored, so bit numbers above 255 lose their
                    // upper byte.
                    if (ConfigurationAtomSubItem104Binary.SelectedStateItem0 != null)
                    {
                        if (ConfigurationAtomSubItem104Binary.SelectedStateItem0.Bit != null)
                        {
                            data1 = BitConverter.GetBytes((UInt16)ConfigurationAtomSubItem104Binary.SelectedStateItem0.Bit.Value);
                            data[i + 8] = data1[0];
                        }
                        else
                        {
                            data[i + 8] = 0;
                        }
                    }
                    else
                    {
                        data[i + 8] = 0;
                    }

                    if (ConfigurationAtomSubItem104Binary.SelectedStateItem1 != null)
                    {
                        if (ConfigurationAtomSubItem104Binary.SelectedStateItem1.Bit != null)
                        {
                            data1 = BitConverter.GetBytes((UInt16)ConfigurationAtomSubItem104Binary.SelectedStateItem1.Bit.Value);
                            data[i + 9] = data1[0];
                        }
                        else
                        {
                            data[i + 9] = 0;
                        }
                    }
                    else
                    {
                        data[i + 9] = 0;
                    }

                    // The type fills byte i+10 with the same UInt16 cast and low-byte rule as the
                    // bits, and 0 when nothing is selected.
                    if (ConfigurationAtomSubItem104Binary.SelectedTypeSettingEnumItem != null)
                    {
                        data1 = BitConverter.GetBytes((UInt16)ConfigurationAtomSubItem104Binary.SelectedTypeSettingEnumItem.Value.Value);
                        data[i + 10] = data1[0];
                    }
                    else
                    {
                        data[i + 10] = 0;
                    }

                    // The pad byte at i+11 keeps every slot at 12 bytes.
                    data[i + 11] = 0;

                    // Example: the entry at index 5 starts at byte 60 and ends at byte 71.
                    i = i + 12;
                }

                return data;
            }
        }

        /// <summary>
        /// IEC 104 measurement block, 64 entries of 8 bytes: 4-byte COT, 2-byte IOA, 1-byte
        /// measure, 1-byte type.
        /// </summary>
        public object Data104Measurements   // byte[8*64]
        {
            get
            {
                // 512 bytes for 64 slots of 8. A 65th entry would start at byte 512 and throw.
                var data = new byte[8 * 64]; // 64 104 measurements

                var data4 = new byte[4];
                var data2 = new byte[2];

                var data1 = new byte[1];

                var i = 0;

                foreach (var ConfigurationAtomSubItem104Measurements in ConfigurationAtomItemList104MeasurementsBusinessG.ConfigurationAtomSubItemList104MeasurementsBusinessG)
                {
                    // The COT selection is cast to int and written as four bytes at i to i+3, as
                    // in the 104 binary block.
                    data4 = BitConverter.GetBytes((int)ConfigurationAtomSubItem104Measurements.SelectedCotSettingEnumItem);
                    data[i] = data4[0];
                    data[i + 1] = data4[1];
                    data[i + 2] = data4[2];
                    data[i + 3] = data4[3];

                    // The IOA fills bytes i+4 and i+5 from the first two GetBytes bytes.
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItem104Measurements.IOA);
                    data[i + 4] = data2[0];
                    data[i + 5] = data2[1];

                    // The measure is stored 1-based so that 0 can mean none. Example: index 0 is
                    // written as 1, and a null measure is written as 0. Indices above 254 do not
                    // fit the byte.
                    if (ConfigurationAtomSubItem104Measurements.SelectedMeasure != null)
                    {
                        data1 = BitConverter.GetBytes(ConfigurationAtomSubItem104Measurements.SelectedMeasure.Index + 1);
                        data[i + 6] = data1[0];
                    }
                    else
                    {
                        data[i + 6] = 0;
                    }

                    // The type fills byte i+7 from the low byte of a UInt16 cast, and 0 when
                    // nothing is selected.
                    if (ConfigurationAtomSubItem104Measurements.SelectedTypeSettingEnumItem != null)
                    {
                        data1 = BitConverter.GetBytes((UInt16)ConfigurationAtomSubItem104Measurements.SelectedTypeSettingEnumItem.Value.Value);
                        data[i + 7] = data1[0];
                    }
                    else
                    {
                        data[i + 7] = 0;
                    }

                    // Example: the entry at index 63 starts at byte 504 and fills the last slot.
                    i = i + 8;
                }

                return data;
            }
        }

        /// <summary>
        /// IEC 104 counter block, 64 entries of 8 bytes, laid out like the measurements block.
        /// </summary>
        public object Data104Counters   // byte[8*64]
        {
            get
            {
                // 512 bytes for 64 slots of 8, with the same layout as the measurements block.
                var data = new byte[8 * 64]; // 64 104 counters

                var data4 = new byte[4];
                var data2 = new byte[2];

                var data1 = new byte[1];

                var i = 0;

                foreach (var ConfigurationAtomSubItem104Counters in ConfigurationAtomItemList104CountersBusinessG.ConfigurationAtomSubItemList104CountersBusinessG)
                {
                    // The COT selection is cast to int and fills bytes i to i+3.
                    data4 = BitConverter.GetBytes((int)ConfigurationAtomSubItem104Counters.SelectedCotSettingEnumItem);
                    data[i] = data4[0];
                    data[i + 1] = data4[1];
                    data[i + 2] = data4[2];
                    data[i + 3] = data4[3];

                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItem104Counters.IOA);
                    data[i + 4] = data2[0];
                    data[i + 5] = data2[1];

                    // The counter key is stored 1-based, with 0 reserved for no selection, as for
                    // measures.
                    if (ConfigurationAtomSubItem104Counters.SelectedCounter != null)
                    {
                        // Example: counter key 4 is written as 5. Keys above 254 do not fit the
                        // single byte.
                        data1 = BitConverter.GetBytes(ConfigurationAtomSubItem104Counters.SelectedCounter.Key + 1);
                        data[i + 6] = data1[0];
                    }
                    else
                    {
                        data[i + 6] = 0;
                    }

                    if (ConfigurationAtomSubItem104Counters.SelectedTypeSettingEnumItem != null)
                    {
                        // The type fills byte i+7 from the low byte of a UInt16 cast, and 0 when
                        // nothing is selected.
                        data1 = BitConverter.GetBytes((UInt16)ConfigurationAtomSubItem104Counters.SelectedTypeSettingEnumItem.Value.Value);
                        data[i + 7] = data1[0];
                    }
                    else
                    {
                        data[i + 7] = 0;
                    }

                    i = i + 8;
                }

                return data;
            }
        }

        /// <summary>
        /// IEC 104 maneuver block, 32 entries of 4 bytes: 2-byte IOA, on-command key byte,
        /// off-command key byte. A null selection writes 0.
        /// </summary>
        public object Data104Maneuvers   // byte[4*32]
        {
            get
            {
                // 128 bytes for 32 slots of 4. A 33rd entry would start at byte 128 and throw
                // IndexOutOfRangeException.
                var data = new byte[4 * 32]; // 32 104 maneuvers

                var data2 = new byte[2];

                var data1 = new byte[1];

                var i = 0;

                foreach (var ConfigurationAtomSubItem104Maneuvers in ConfigurationAtomItemList104ManeuversBusinessG.ConfigurationAtomSubItemList104ManeuversBusinessG)
                {
                    // The IOA fills bytes i and i+1 from the first two GetBytes bytes.
                    data2 = BitConverter.GetBytes(ConfigurationAtomSubItem104Maneuvers.IOA);
                    data[i] = data2[0];
                    data[i + 1] = data2[1];

                    if (ConfigurationAtomSubItem104Maneuvers.SelectedManeuverOn != null)
                    {
                        // Only the low byte of the key is stored, so keys must fit in one byte. A
                        // null selection writes 0, the same byte that a key of 0 produces.
                        data1 = BitConverter.GetBytes(ConfigurationAtomSubItem104Maneuvers.SelectedManeuverOn.Key);
                        data[i + 2] = data1[0];
                    }
                    else
                    {
                        data[i + 2] = 0;
                    }

                    if (ConfigurationAtomSubItem104Maneuvers.SelectedManeuverOff != null)
                    {
                        data1 = BitConverter.GetBytes(ConfigurationAtomSubItem104Maneuvers.SelectedManeuverOff.Key);
                        data[i + 3] = data1[0];
                    }
                    else
                    {
                        data[i + 3] = 0;
                    }

                    // Moves to the next 4-byte slot.
                    i = i + 4;
                }

                return data;
            }
        }

        /// <summary>
        /// Measures block, sized to the list: 4 bytes per entry, with no fixed capacity or padding.
        /// </summary>
        public object DataMeasures
        {
            get
            {
                // Count() walks the list once to size the buffer, and foreach walks it again. An
                // empty list gives a zero-length array. A null list throws.
                byte[] data = new byte[4 * ConfigurationAtomItemListMeasuresBusinessG.ConfigurationAtomSubItemListMeasuresBusinessG.Count()];

                byte[] data4 = new byte[4];

                // Byte offset of the current value, advancing by 4.
                int i = 0;

                foreach (var ConfigurationAtomSubItemMeasure in ConfigurationAtomItemListMeasuresBusinessG.ConfigurationAtomSubItemListMeasuresBusinessG)
                {
                    // Each value is written in reverse of BitConverter's order. On a little-endian
                    // host this gives big-endian bytes. Example: 0x01020304 is written as 01 02 03
                    // 04. This differs from every other block here, which keeps host order.
                    data4 = BitConverter.GetBytes(ConfigurationAtomSubItemMeasure.Value);
                    data[i] = data4[3];
                    data[i + 1] = data4[2];
                    data[i + 2] = data4[1];
                    data[i + 3] = data4[0];

                    i = i + 4;
                }

                return data;
            }
        }

        /// <summary>
        /// Each sub view model getter returns the field that LoadConfigurationSubItemViewModels
        /// fills, and returns null for every other block type. The setters replace the field
        /// without moving the event subscriptions, so events from a sub view model assigned this
        /// way are not forwarded.
        /// </summary>
        public ConfigurationAtomSubItemOutputBusinessGViewModel ConfigurationAtomSubItemOutputBusinessG
        {
            get
            {
                return _ConfigurationAtomSubItemOutput;
            }
            set
            {
                _ConfigurationAtomSubItemOutput = value;
                RaisePropertyChanged("ConfigurationSubItemOutput");
            }
        }

        public ConfigurationAtomSubItemDemandBusinessGViewModel ConfigurationAtomSubItemDemandBusinessG
        {
            get
            {
                return _ConfigurationAtomSubItemDemand;
            }
            set
            {
                _ConfigurationAtomSubItemDemand = value;
                RaisePropertyChanged("ConfigurationSubItemDemand");
            }
        }

        /// <summary>
        /// ActiveFlags, WriteFlags and DataMaskEvent use both this property and its field. They
        /// always reach the same object, because the getter returns the field.
        /// </summary>
        public ConfigurationAtomSubItemStateBusinessGViewModel ConfigurationAtomSubItemStateBusinessG
        {
            get
            {
                return _ConfigurationAtomSubItemState;
            }
            set
            {
                _ConfigurationAtomSubItemState = value;
                RaisePropertyChanged("ConfigurationSubItemState");
            }
        }

        public ConfigurationAtomSubItemChannelBusinessGViewModel ConfigurationAtomSubItemChannelBusinessG
        {
            get
            {
                return _ConfigurationAtomSubItemChannel;
            }
            set
            {
                _ConfigurationAtomSubItemChannel = value;
                RaisePropertyChanged("ConfigurationSubItemChannel");
            }
        }

        public ConfigurationAtomSubItemNameValueBusinessGViewModel ConfigurationAtomSubItemNameValueBusinessG
        {
            get
            {
                return _ConfigurationAtomSubItemNameValue;
            }
            set
            {
                _ConfigurationAtomSubItemNameValue = value;
                RaisePropertyChanged("ConfigurationSubItemNameValue");
            }
        }

        /// <summary>
        /// DataDNP3 walks this sub view model's list. LoadRead passes that list's current count, or
        /// 0 when the list is not built yet.
        /// </summary>
        public ConfigurationAtomItemDNP3BusinessGViewModel ConfigurationAtomItemListDNP3BusinessG
        {
            get
            {
                return _ConfigurationAtomItemListDNP3;
            }
            set
            {
                _ConfigurationAtomItemListDNP3 = value;
                RaisePropertyChanged("ConfigurationAtomItemListDNP3BusinessG");
            }
        }

        public ConfigurationAtomItemDNP3AnalogBusinessGViewModel ConfigurationAtomItemListDNP3AnalogBusinessG
        {
            get
            {
                return _ConfigurationAtomItemListDNP3Analog;
            }
            set
            {
                _ConfigurationAtomItemListDNP3Analog = value;
                RaisePropertyChanged("ConfigurationAtomItemListDNP3AnalogBusinessG");
            }
        }

        /// <summary>
        /// Read only by DataDNP3AnalogMultiplier, LoadRead, LoadWrite and the update handler.
        /// LoadDefaultConfiguration and ImportConfigurationItem leave it alone.
        /// </summary>
        public ConfigurationAtomItemDNP3AnalogMultiplierBusinessGViewModel ConfigurationAtomItemListDNP3AnalogMultiplierBusinessG
        {
            get
            {
                return _ConfigurationAtomItemListDNP3AnalogMultipliers;
            }
            set
            {
                _ConfigurationAtomItemListDNP3AnalogMultipliers = value;
                RaisePropertyChanged("ConfigurationAtomItemListDNP3AnalogMultiplierBusinessG");
            }
        }

        /// <summary>
        /// Read by DataRelayModel, LoadRead, LoadWrite and the update handler.
        /// LoadDefaultConfiguration, RestoreStatus and ImportConfigurationItem never touch it.
        /// </summary>
        public ConfigurationAtomSubItemRelayModelBusinessGViewModel ConfigurationAtomSubItemRelayModelBusinessG
        {
            get
            {
                return _ConfigurationAtomSubItemRelayModel;
            }
            set
            {
                _ConfigurationAtomSubItemRelayModel = value;
                RaisePropertyChanged("ConfigurationSubItemRelayModel");
            }
        }

        public ConfigurationAtomItem103BusinessGViewModel ConfigurationAtomItemList103BusinessG
        {
            get
            {
                return _ConfigurationAtomItemList103;
            }
            set
            {
                _ConfigurationAtomItemList103 = value;
                RaisePropertyChanged("ConfigurationAtomItemList103");
            }
        }

        public ConfigurationAtomItem104BinaryBusinessGViewModel ConfigurationAtomItemList104BinaryBusinessG
        {
            get
            {
                return _ConfigurationAtomItemList104Binary;
            }
            set
            {
                _ConfigurationAtomItemList104Binary = value;
                RaisePropertyChanged("ConfigurationAtomItemList104Binary");
            }
        }

        public ConfigurationAtomItem104MeasurementsBusinessGViewModel ConfigurationAtomItemList104MeasurementsBusinessG
        {
            get
            {
                return _ConfigurationAtomItemList104Measurement;
            }
            set
            {
                _ConfigurationAtomItemList104Measurement = value;
                RaisePropertyChanged("ConfigurationAtomItemList104Measurements");
            }
        }

        public ConfigurationAtomItem104CountersBusinessGViewModel ConfigurationAtomItemList104CountersBusinessG
        {
            get
            {
                return _ConfigurationAtomItemList104Counter;
            }
            set
            {
                _ConfigurationAtomItemList104Counter = value;
                RaisePropertyChanged("ConfigurationAtomItemList104Counters");
            }
        }

        public ConfigurationAtomItem104ManeuversBusinessGViewModel ConfigurationAtomItemList104ManeuversBusinessG
        {
            get
            {
                return _ConfigurationAtomItemList104Maneuver;
            }
            set
            {
                _ConfigurationAtomItemList104Maneuver = value;
                RaisePropertyChanged("ConfigurationAtomItemList104Maneuvers");
            }
        }

        /// <summary>
        /// Serialized by DataMeasures with no fixed capacity. LoadDefaultConfiguration and
        /// ImportConfigurationItem leave it alone.
        /// </summary>
        public ConfigurationAtomItemMeasuresBusinessGViewModel ConfigurationAtomItemListMeasuresBusinessG
        {
            get
            {
                return _ConfigurationAtomItemListMeasures;
            }
            set
            {
                _ConfigurationAtomItemListMeasures = value;
                RaisePropertyChanged("ConfigurationAtomItemListMeasures");
            }
        }

        /// <summary>
        /// LoadProgress switches it to progress text 2. LoadWrite and both default-load methods
        /// switch it back to text 1. LoadRead never changes it.
        /// </summary>
        public string MessageProgress
        {
            get
            {
                return _MessageProgress;
            }
            set
            {
                _MessageProgress = value;
                RaisePropertyChanged("MessageProgress");
            }
        }

        /// <summary>
        /// A failed read sets it, both directly and through LoadConfigurationItemError. No member
        /// of this class clears it, so the last error text remains after later successful reads,
        /// with only the error view collapsed.
        /// </summary>
        public string MessageError
        {
            get
            {
                return _MessageError;
            }
            set
            {
                _MessageError = value;
                RaisePropertyChanged("MessageError");
            }
        }

        public int Position { get; private set; }

        /// <summary>
        /// Read-only. No member of this class writes _AmountErrors, so it stays 0.
        /// </summary>
        public int AmountErrors
        {
            get
            {
                return _AmountErrors;
            }
        }

        /// <summary>
        /// Always 0 or 1. It reflects whether the active sub view model reports a user edit and is
        /// not a running count.
        /// </summary>
        public int AmountUserUpdates
        {
            get
            {
                // No change notification is raised for this value. It is current when
                // ConfigurationItemUserUpdated fires, because the handler sets the field before
                // raising that event.
                return _AmountUserUpdates;
            }
        }

        public bool IsNeedReset
        {
            get
            {
                return _IsNeedReset;
            }
            set
            {
                _IsNeedReset = value;
                RaisePropertyChanged("IsNeedReset");
            }
        }

        public RelayCommand CloseConfigurationCommand
        {
            get
            {
                // The lambda ignores the command parameter. Later reads return this same instance.
                if (_CloseConfigurationCommand == null)
                    _CloseConfigurationCommand = new RelayCommand(x => CloseConfiguration());

                return _CloseConfigurationCommand;
            }
        }

        /// <summary>
        /// Spreads MaskEventsUp/MaskEventsDown onto the state items. Bit j of each 32-bit mask goes
        /// to the item whose Position is j. Example: an up mask of 9 (bits 0 and 3) checks FlagUp
        /// on the items at positions 0 and 3. Items with a Position outside 0-31 keep their flags.
        /// Every item is then marked as no longer reading from the device.
        /// </summary>
        public void ActiveFlags()
        {
            // GetBytes of a uint gives 4 bytes, so the BitArray holds 32 bits.
            var up = new BitArray(BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsUp).ToArray());
            // The down mask is expanded the same way, so up[j] and down[j] describe the same bit
            // position.
            var down = new BitArray(BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsDown).ToArray());

            // Count() is evaluated again on each pass. Every item is compared with all 32
            // positions, so two items that share a Position receive the same flags. The state sub
            // view model must exist, or this throws.
            for (int i = 0; i < _ConfigurationAtomSubItemState.StateItems.Count(); i++)
            {
                for (int j = 0; j < up.Count; j++)
                {
                    if (_ConfigurationAtomSubItemState.StateItems[i].Position == j)
                    {
                        _ConfigurationAtomSubItemState.StateItems[i].FlagUp = up[j];
                        _ConfigurationAtomSubItemState.StateItems[i].FlagDown= down[j];
                    }
                }

                // Cleared for every item, whether or not its Position matched a bit.
                _ConfigurationAtomSubItemState.StateItems[i].IsReadingFromEquipment = false;
            }
        }

        /// <summary>
        /// Applies a read response to the sub view model for this block's type. Only the branch
        /// matching the type runs. A non-error response then shows the block, but only when
        /// isVisible is true. The spinner is cleared on both the success and the error path.
        /// </summary>
        public void LoadRead(CommandResponse response, bool isVisible = true)
        {
            // Each branch compares the string form of Type with a resource identifier, while
            // LoadWrite switches on Type against ConfigurationAtomType values cast to int, so both
            // mappings must name the same types. A Type that matches no identifier changes
            // nothing, and IsSpin keeps its value.
            if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom103)
            {
                // On error, the description is stored and the content is swapped for the error
                // view. The sub view model is left unchanged.
                if (response.Error)
                {
                    // The error view is shown and the content hidden before the description is
                    // stored. The sub view model keeps the values it had before the read.
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    // Stores the same text in MessageError again and clears the spinner. The
                    // IsSpin assignment after the branch repeats that step for both outcomes.
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // The current entry count is passed as a ushort, with 0 when the list has not
                    // been built yet. Counts above 65535 would wrap.
                    if(_ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessG != null)
                        _ConfigurationAtomItemList103.LoadRead(response, (ushort)_ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessG.Count());
                    else
                        _ConfigurationAtomItemList103.LoadRead(response, 0);

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }

                    RaisePropertyChanged("ConfigurationAtomItemList103BusinessH");
                }

                // Runs after both outcomes, so the spinner is never left on once a response
                // arrives for a known type.
                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3Analog)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // The DNP3 analog list's LoadRead takes only the response, with no entry
                    // count.
                    if (_ConfigurationAtomItemListDNP3Analog.ConfigurationAtomSubItemListDNP3AnalogBusinessG != null)
                        _ConfigurationAtomItemListDNP3Analog.LoadRead(response);
                    else
                        _ConfigurationAtomItemListDNP3Analog.LoadRead(response);

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }

                    RaisePropertyChanged("ConfigurationAtomItemListDNP3AnalogBusinessG");
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // DNP3 list: the current entry count is passed as in the 103 branch, and 0 is
                    // passed when the list is not built yet.
                    if (_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessG != null)
                        _ConfigurationAtomItemListDNP3.LoadRead(response, (ushort)_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessG.Count());
                    else
                        _ConfigurationAtomItemListDNP3.LoadRead(response, 0);

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }

                    // The list change is raised only once at least 256 entries exist.
                    if (_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessG.Count() >= 256)
                        RaisePropertyChanged("ConfigurationAtomItemListDNP3BusinessG");
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomRelayModel)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // IsReadingFromEquipment brackets the assignments so the sub view model can
                    // tell device loads from user edits. It must be reset afterwards, or later
                    // user edits are treated the same way.
                    _ConfigurationAtomSubItemRelayModel.IsReadingFromEquipment = true;

                    // A relay model is a single value, so it is assigned directly inside the
                    // IsReadingFromEquipment bracket instead of going through a list LoadRead.
                    _ConfigurationAtomSubItemRelayModel.RelayModel = response.DataConfigurationItem.DataRelayModel.RelayModel;

                    _ConfigurationAtomSubItemRelayModel.IsReadingFromEquipment = false;

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomNameValue)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // Name-value blocks use the same bracket around a single assignment.
                    _ConfigurationAtomSubItemNameValue.IsReadingFromEquipment = true;

                    _ConfigurationAtomSubItemNameValue.NameValue = response.DataConfigurationItem.DataNameValue.NameValue;

                    _ConfigurationAtomSubItemNameValue.IsReadingFromEquipment = false;

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomChannels)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    _ConfigurationAtomSubItemChannel.IsReadingFromEquipment = true;

                    // The address is first set on its own, then passed again to LoadCriterion
                    // together with the criterion and bit from the same response.
                    _ConfigurationAtomSubItemChannel.Address = response.DataConfigurationItem.DataChannel.Address;
                    _ConfigurationAtomSubItemChannel.LoadCriterion(response.DataConfigurationItem.DataChannel.Address, response.DataConfigurationItem.DataChannel.Criterion, response.DataConfigurationItem.DataChannel.BitCriterion);

                    _ConfigurationAtomSubItemChannel.IsReadingFromEquipment = false;

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomMaskEvents)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // Mask events: both masks are assigned inside the bracket, then ActiveFlags
                    // copies their bits onto the state items.
                    _ConfigurationAtomSubItemState.IsReadingFromEquipment = true;

                    _ConfigurationAtomSubItemState.MaskEventsUp = response.DataConfigurationItem.DataMaskEvents.MaskEventsUp;
                    _ConfigurationAtomSubItemState.MaskEventsDown = response.DataConfigurationItem.DataMaskEvents.MaskEventsDown;

                    // Must run after both masks are assigned, because it reads them to set the
                    // per-item flags.
                    ActiveFlags();

                    // Reset after ActiveFlags, which has already cleared IsReadingFromEquipment on
                    // each state item.
                    _ConfigurationAtomSubItemState.IsReadingFromEquipment = false;

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomOutputs)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    _ConfigurationAtomSubItemOutput.IsReadingFromEquipment = true;

                    // The name, period and semi-period are plain assignments. The gate and the
                    // four criterion groups go through loader methods.
                    _ConfigurationAtomSubItemOutput.Name = response.DataConfigurationItem.DataOutput.Name;
                    _ConfigurationAtomSubItemOutput.Period = response.DataConfigurationItem.DataOutput.Period;
                    _ConfigurationAtomSubItemOutput.SemiPeriod = response.DataConfigurationItem.DataOutput.SemiPeriod;

                    // The logic gate is passed as an int, and each criterion is loaded with its
                    // memory, criterion and bit together.
                    _ConfigurationAtomSubItemOutput.LoadLogicGate((int)response.DataConfigurationItem.DataOutput.Door);

                    _ConfigurationAtomSubItemOutput.LoadFirstCriterion(response.DataConfigurationItem.DataOutput.FirstMemory, response.DataConfigurationItem.DataOutput.FirstCriterion, response.DataConfigurationItem.DataOutput.FirstBitCriterion);
                    _ConfigurationAtomSubItemOutput.LoadSecondCriterion(response.DataConfigurationItem.DataOutput.SecondMemory, response.DataConfigurationItem.DataOutput.SecondCriterion, response.DataConfigurationItem.DataOutput.SecondBitCriterion);
                    _ConfigurationAtomSubItemOutput.LoadThirdCriterion(response.DataConfigurationItem.DataOutput.ThirdMemory, response.DataConfigurationItem.DataOutput.ThirdCriterion, response.DataConfigurationItem.DataOutput.ThirdBitCriterion);
                    _ConfigurationAtomSubItemOutput.LoadFourthCriterion(response.DataConfigurationItem.DataOutput.FourthMemory, response.DataConfigurationItem.DataOutput.FourthCriterion, response.DataConfigurationItem.DataOutput.FourthBitCriterion);

                    _ConfigurationAtomSubItemOutput.IsReadingFromEquipment = false; 

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDemand)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // Demand values come from an untyped list in the response, not from a typed
                    // member as in the other single-value branches.
                    _ConfigurationAtomSubItemDemand.IsReadingFromEquipment = true;

                    // DataList is cast to List<object> and its first two elements are used.
                    // Convert.ToByte throws OverflowException for values above 255, and the cast
                    // throws when DataList holds a different type.
                    _ConfigurationAtomSubItemDemand.LevelDemand = Convert.ToByte(((List<object>)response.DataConfigurationItem.Data.DataList)[0]);
                    // Index 1 of the same list holds the time, so the list must have at least two
                    // elements or the indexer throws.
                    _ConfigurationAtomSubItemDemand.TimeDemand = Convert.ToByte(((List<object>)response.DataConfigurationItem.Data.DataList)[1]);

                    _ConfigurationAtomSubItemDemand.IsReadingFromEquipment = false;

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Binary)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // 104 binary: the counted LoadRead is used as in the 103 branch, with 0 when
                    // the list is not built yet.
                    if (_ConfigurationAtomItemList104Binary.ConfigurationAtomSubItemList104BinaryBusinessG != null)
                        _ConfigurationAtomItemList104Binary.LoadRead(response, (ushort)_ConfigurationAtomItemList104Binary.ConfigurationAtomSubItemList104BinaryBusinessG.Count());
                    else
                        _ConfigurationAtomItemList104Binary.LoadRead(response, 0);

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }

                    RaisePropertyChanged("ConfigurationAtomItemList104BinaryBusinessG");
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Mesaurement)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // 104 measurements: same counted LoadRead, and then a property change is
                    // raised for the list.
                    if (_ConfigurationAtomItemList104Measurement.ConfigurationAtomSubItemList104MeasurementsBusinessG != null)
                        _ConfigurationAtomItemList104Measurement.LoadRead(response, (ushort)_ConfigurationAtomItemList104Measurement.ConfigurationAtomSubItemList104MeasurementsBusinessG.Count());
                    else
                        _ConfigurationAtomItemList104Measurement.LoadRead(response, 0);

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }

                    RaisePropertyChanged("ConfigurationAtomItemList104MeasurementsBusinessG");
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Counter)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // 104 counters: same counted LoadRead and change notification as the
                    // measurements branch.
                    if (_ConfigurationAtomItemList104Counter.ConfigurationAtomSubItemList104CountersBusinessG != null)
                        _ConfigurationAtomItemList104Counter.LoadRead(response, (ushort)_ConfigurationAtomItemList104Counter.ConfigurationAtomSubItemList104CountersBusinessG.Count());
                    else
                        _ConfigurationAtomItemList104Counter.LoadRead(response, 0);

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }

                    RaisePropertyChanged("ConfigurationAtomItemList104CountersBusinessG");
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Maneuver)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // 104 maneuvers: same counted LoadRead. The count is cast to ushort, so a
                    // count above 65535 would wrap.
                    if (_ConfigurationAtomItemList104Maneuver.ConfigurationAtomSubItemList104ManeuversBusinessG != null)
                        _ConfigurationAtomItemList104Maneuver.LoadRead(response, (ushort)_ConfigurationAtomItemList104Maneuver.ConfigurationAtomSubItemList104ManeuversBusinessG.Count());
                    else
                        _ConfigurationAtomItemList104Maneuver.LoadRead(response, 0);

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }

                    RaisePropertyChanged("ConfigurationAtomItemList104ManeuversBusinessG");
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomMeasure)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // Measures: same counted LoadRead. DataMeasures later sizes its frame from the
                    // list this call leaves.
                    if (_ConfigurationAtomItemListMeasures.ConfigurationAtomSubItemListMeasuresBusinessG != null)
                        _ConfigurationAtomItemListMeasures.LoadRead(response, (ushort)_ConfigurationAtomItemListMeasures.ConfigurationAtomSubItemListMeasuresBusinessG.Count());
                    else
                        _ConfigurationAtomItemListMeasures.LoadRead(response, 0);

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }

                    RaisePropertyChanged("ConfigurationAtomItemListMeasuresBusinessG");
                }

                IsSpin = false;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3AnalogMultiplier)
            {
                if (response.Error)
                {
                    VisibilityConfigurationItemError = Visibility.Visible;
                    VisibilityConfigurationItem = Visibility.Collapsed;
                    MessageError = response.DataConfigurationItem.ErrorDescription;

                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // The multiplier list's LoadRead takes only the response, as in the DNP3
                    // analog branch.
                    if (_ConfigurationAtomItemListDNP3AnalogMultipliers.ConfigurationAtomSubItemListDNP3AnalogMultiplierBusinessG != null)
                        _ConfigurationAtomItemListDNP3AnalogMultipliers.LoadRead(response);
                    else
                        _ConfigurationAtomItemListDNP3AnalogMultipliers.LoadRead(response);

                    if (isVisible)
                    {
                        VisibilityConfigurationItem = Visibility.Visible;
                    }

                    RaisePropertyChanged("ConfigurationAtomItemListDNP3AnalogMultiplierBusinessG");
                }

                IsSpin = false;
            }
        }

        /// <summary>
        /// Rebuilds both 32-bit masks from the state items' FlagUp/FlagDown. Positions not held by
        /// any item keep their previous bit. Example: flags up at positions 0 and 3 give an up mask
        /// of 1 + 8 = 9.
        /// </summary>
        public void WriteFlags()
        {
            uint up = 0;
            uint down = 0;

            // Starting from the current masks is what lets bits at positions held by no item keep
            // their old value. ups and downs each hold 32 entries.
            var ups = new BitArray(BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsUp).ToArray());
            var downs = new BitArray(BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessG.MaskEventsDown).ToArray());

            // Resets the accumulators, because the masks are rebuilt from the bit arrays.
            up = 0;
            down = 0;

            // Each item overwrites the bits at its own Position. Items with a Position outside
            // 0-31 are ignored, and when two items share a Position the later one wins.
            for (int i = 0; i < _ConfigurationAtomSubItemState.StateItems.Count(); i++)
            {
                for (int j = 0; j < ups.Count; j++)
                {
                    if (_ConfigurationAtomSubItemState.StateItems[i].Position == j)
                    {
                        ups[j] = _ConfigurationAtomSubItemState.StateItems[i].FlagUp;
                        downs[j] = _ConfigurationAtomSubItemState.StateItems[i].FlagDown;
                    }
                }
            }

            // Each set bit i adds 2 to the power i. Example: a down flag only at position 31 gives
            // a down mask of 2147483648, and flags at positions 0 and 1 give 3.
            for (int i = 0; i < ups.Count; i++)
            {
                // Math.Pow(2, i) for i up to 31 is exact in a double, so the parsed value fits a
                // UInt32. The largest is 2147483648.
                if (ups[i] == true)
                    up += UInt32.Parse(Math.Pow(2, i).ToString());

                if (downs[i] == true)
                    down += UInt32.Parse(Math.Pow(2, i).ToString());
            }

            // Both masks are assigned even when no flag changed. They then receive the same value,
            // rebuilt from the old bits.
            ConfigurationAtomSubItemStateBusinessG.MaskEventsUp = up;
            ConfigurationAtomSubItemStateBusinessG.MaskEventsDown = down;
        }

        /// <summary>
        /// Handles a write response. Each type shows its content, clears the error view and resets
        /// the progress text. On success it collapses that sub view model's status marker.
        /// WhithoutError ends up as the value of instruction.
        /// </summary>
        public void LoadWrite(CommandResponse response)
        {
            // Starts true, so a Type that matches no case leaves WhithoutError true.
            var instruction = true;

            // The case labels cast ConfigurationAtomType members to int, so Type has to hold those
            // same numeric values for a case to match.
            switch (SelectedConfigurationAtomItem.Type)
            {
                // Every case runs the same steps: spinner off, content shown, error view collapsed
                // and idle text restored. Only the status marker collapsed on success differs. On
                // an error response the content is still shown, no error text is stored, and the
                // marker keeps its visibility.
                case (int)ConfigurationAtomType.DNP3AnalogMultipliers:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomItemListDNP3AnalogMultipliers.VisibilityStatus = Visibility.Collapsed;
                    }

                    break; 
                // Measures: a successful write collapses the marker of the measures list.
                case (int)ConfigurationAtomType.Measures:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomItemListMeasures.VisibilityStatus = Visibility.Collapsed;
                    }

                    break;
                // 104 maneuvers: a successful write collapses the maneuver list's marker.
                case (int)ConfigurationAtomType._104Maneuver:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomItemList104Maneuver.VisibilityStatus = Visibility.Collapsed;
                    }

                    break;
                // 104 counters: a successful write collapses the counter list's marker.
                case (int)ConfigurationAtomType._104Counter:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomItemList104Counter.VisibilityStatus = Visibility.Collapsed;
                    }

                    break;
                // 104 measurements: a successful write collapses the measurement list's marker.
                case (int)ConfigurationAtomType._104Measurement:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomItemList104Measurement.VisibilityStatus = Visibility.Collapsed;
                    }

                    break;
                // 104 binary: a successful write collapses the binary list's marker.
                case (int)ConfigurationAtomType._104Binary:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomItemList104Binary.VisibilityStatus = Visibility.Collapsed;
                    }
                
                    break;
                // 103: a successful write collapses the 103 list's marker.
                case (int)ConfigurationAtomType._103:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomItemList103.VisibilityStatus = Visibility.Collapsed;
                    }
                    break;
                case (int)ConfigurationAtomType.DNP3Analog:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomItemListDNP3Analog.VisibilityStatus = Visibility.Collapsed;
                    }
                    break;
                // DNP3: a successful write collapses the DNP3 list's marker.
                case (int)ConfigurationAtomType.DNP3:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomItemListDNP3.VisibilityStatus = Visibility.Collapsed;
                    }
                    break;
                // Relay model: a successful write collapses its marker here, although
                // RestoreStatus never touches the relay-model marker.
                case (int)ConfigurationAtomType.RelayModel:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomSubItemRelayModel.VisibilityStatus = Visibility.Collapsed;
                    }
                    break;
                case (int)ConfigurationAtomType.NameValue:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomSubItemNameValue.VisibilityStatus = Visibility.Collapsed;
                    }
                    break;
                case (int)ConfigurationAtomType.Channel:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomSubItemChannel.VisibilityStatus = Visibility.Collapsed;
                    }
                    break;
                // Mask events: the masks are not rebuilt here. DataMaskEvent calls WriteFlags when
                // the frame for the write is built.
                case (int)ConfigurationAtomType.MaskEvents:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomSubItemState.VisibilityStatus = Visibility.Collapsed;
                    }
                    break;
                // Outputs: a successful write collapses the output marker that RestoreStatus also
                // collapses.
                case (int)ConfigurationAtomType.Output:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomSubItemOutput.VisibilityStatus = Visibility.Collapsed;
                    }
                    break;
                // Demand: the last case. A Type outside every case skips all display changes,
                // including the spinner reset.
                case (int)ConfigurationAtomType.Demand:
                    IsSpin = false;

                    VisibilityConfigurationItem = Visibility.Visible;
                    VisibilityConfigurationItemError = Visibility.Collapsed;

                    MessageProgress = Resources.XamlWindowConfigurationsProgress1;

                    if (response.Error)
                    {
                        instruction = false;
                    }
                    else
                    {
                        _ConfigurationAtomSubItemDemand.VisibilityStatus = Visibility.Collapsed;
                    }
                    break;
            }

            // This is the only place WhithoutError changes.
            _WhithoutError = instruction;
        }

        /// <summary>
        /// Resets this block to defaults. Single-value sub view models load their defaults. The
        /// list sub view models get NotLoadDefaultConfiguration instead, and the measures and
        /// multiplier lists are not touched. Null checks are needed because only the sub view model
        /// for this block's type exists.
        /// </summary>
        public void LoadDefaultConfiguration()
        {
            // The display reset comes first and matches NotLoadDefaultConfiguration.
            IsSpin = false;

            VisibilityConfigurationItem = Visibility.Visible;
            VisibilityConfigurationItemError = Visibility.Collapsed;

            MessageProgress = Resources.XamlWindowConfigurationsProgress1;

            // Each field is tested separately, so only the sub view model that exists is reset. A
            // relay-model block has no branch here and receives only the display reset above.
            if (_ConfigurationAtomSubItemOutput != null)
            {
                _ConfigurationAtomSubItemOutput.LoadDefault();
            }
            
            if (_ConfigurationAtomSubItemDemand != null)
            {
                _ConfigurationAtomSubItemDemand.LoadDefault();
            }
            
            if (_ConfigurationAtomSubItemState != null)
            {
                // ActiveFlags is not called after the state defaults are loaded, unlike in
                // LoadRead and the mask import.
                _ConfigurationAtomSubItemState.LoadDefault();
            }

            if (_ConfigurationAtomSubItemChannel != null)
            {
                _ConfigurationAtomSubItemChannel.LoadDefault();
            }
            
            if (_ConfigurationAtomSubItemNameValue != null)
            {
                _ConfigurationAtomSubItemNameValue.LoadDefault();
            }
            
            if (_ConfigurationAtomItemListDNP3 != null)
            {
                // The list sub view models keep their entries: their own
                // NotLoadDefaultConfiguration is called instead of a default loader.
                _ConfigurationAtomItemListDNP3.NotLoadDefaultConfiguration();
            }
            
            if (_ConfigurationAtomItemListDNP3Analog != null)
            {
                _ConfigurationAtomItemListDNP3Analog.NotLoadDefaultConfiguration();
            }
            
            if (_ConfigurationAtomItemList103 != null)
            {
                _ConfigurationAtomItemList103.NotLoadDefaultConfiguration();
            }
            
            if (_ConfigurationAtomItemList104Binary != null)
            {
                _ConfigurationAtomItemList104Binary.NotLoadDefaultConfiguration();
            }
            
            if (_ConfigurationAtomItemList104Counter != null)
            {
                _ConfigurationAtomItemList104Counter.NotLoadDefaultConfiguration();
            }
            
            if (_ConfigurationAtomItemList104Measurement != null)
            {
                _ConfigurationAtomItemList104Measurement.NotLoadDefaultConfiguration();
            }

            if (_ConfigurationAtomItemList104Maneuver != null)
            {
                _ConfigurationAtomItemList104Maneuver.NotLoadDefaultConfiguration();
            }
        }

        /// <summary>
        /// Leaves values as they are and only restores the idle display state.
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            // Sets the same four display values as the start of LoadDefaultConfiguration, without
            // calling into any sub view model.
            IsSpin = false;

            VisibilityConfigurationItem = Visibility.Visible;
            VisibilityConfigurationItemError = Visibility.Collapsed;

            MessageProgress = Resources.XamlWindowConfigurationsProgress1;
        }

        /// <summary>
        /// Applies a file model to this block. Only the first non-null section in the order below
        /// is applied. Any import marks the block as needing a reset.
        /// </summary>
        public void ImportConfigurationItem(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            // Set before any section is checked, so even a file model whose sections are all null
            // marks the block.
            IsNeedReset = true;

            // Each branch writes to one sub view model field without a null check, so the file
            // section must match the block type. A section for another type reaches a null field
            // and throws.
            if (configurationAtomItemFileModel.ConfigurationSubItemNameValue != null)
            {
                // The import assignments are not bracketed with IsReadingFromEquipment as they are
                // in LoadRead. The mask branch is the only one that sets IsUserUpdated directly.
                _ConfigurationAtomSubItemNameValue.NameValue = configurationAtomItemFileModel.ConfigurationSubItemNameValue.NameValue;
            }
            else if (configurationAtomItemFileModel.ConfigurationSubItemDemand != null)
            {
                // The level and time come straight from the file model, with none of the
                // Convert.ToByte conversion used in LoadRead.
                _ConfigurationAtomSubItemDemand.LevelDemand = configurationAtomItemFileModel.ConfigurationSubItemDemand.LevelDemand;
                _ConfigurationAtomSubItemDemand.TimeDemand = configurationAtomItemFileModel.ConfigurationSubItemDemand.TimeDemand;
            }
            else if (configurationAtomItemFileModel.ConfigurationSubItemOutput != null)
            {
                _ConfigurationAtomSubItemOutput.Name = configurationAtomItemFileModel.ConfigurationSubItemOutput.Name;
                _ConfigurationAtomSubItemOutput.Period = configurationAtomItemFileModel.ConfigurationSubItemOutput.Period;
                _ConfigurationAtomSubItemOutput.SemiPeriod = configurationAtomItemFileModel.ConfigurationSubItemOutput.SemiPeriod;

                // The logic gate value is passed as stored in the file, whereas LoadRead casts the
                // response's Door value to int.
                _ConfigurationAtomSubItemOutput.LoadLogicGate(configurationAtomItemFileModel.ConfigurationSubItemOutput.LogicGate);

                _ConfigurationAtomSubItemOutput.LoadFirstCriterion(configurationAtomItemFileModel.ConfigurationSubItemOutput.FirstMemory, configurationAtomItemFileModel.ConfigurationSubItemOutput.FirstCriterion, configurationAtomItemFileModel.ConfigurationSubItemOutput.FirstBitCriterion);
                _ConfigurationAtomSubItemOutput.LoadSecondCriterion(configurationAtomItemFileModel.ConfigurationSubItemOutput.SecondMemory, configurationAtomItemFileModel.ConfigurationSubItemOutput.SecondCriterion, configurationAtomItemFileModel.ConfigurationSubItemOutput.SecondBitCriterion);
                _ConfigurationAtomSubItemOutput.LoadThirdCriterion(configurationAtomItemFileModel.ConfigurationSubItemOutput.ThirdMemory, configurationAtomItemFileModel.ConfigurationSubItemOutput.ThirdCriterion, configurationAtomItemFileModel.ConfigurationSubItemOutput.ThirdBitCriterion);
                _ConfigurationAtomSubItemOutput.LoadFourthCriterion(configurationAtomItemFileModel.ConfigurationSubItemOutput.FourthMemory, configurationAtomItemFileModel.ConfigurationSubItemOutput.FourthCriterion, configurationAtomItemFileModel.ConfigurationSubItemOutput.FourthBitCriterion);
            }
            else if (configurationAtomItemFileModel.ConfigurationSubItemState != null)
            {
                // Down is assigned before up here, the reverse of LoadRead. ActiveFlags reads both
                // masks only after both are set.
                _ConfigurationAtomSubItemState.MaskEventsDown = configurationAtomItemFileModel.ConfigurationSubItemState.MaskEventsDown;
                _ConfigurationAtomSubItemState.MaskEventsUp = configurationAtomItemFileModel.ConfigurationSubItemState.MaskEventsUp;
                // For masks, the import is flagged as a user edit directly and the status is
                // refreshed before the flags are spread onto the state items.
                _ConfigurationAtomSubItemState.IsReadingFromEquipment = false;
                _ConfigurationAtomSubItemState.UserUpdate = true;
                IsUserUpdated = true;
                // ChangeStatus runs after UserUpdate is already true.
                _ConfigurationAtomSubItemState.ChangeStatus();
                // Copies the imported mask bits onto the state items and clears
                // IsReadingFromEquipment on each item.
                ActiveFlags();
            }
            else if (configurationAtomItemFileModel.ConfigurationSubItemChannel != null)
            {
                _ConfigurationAtomSubItemChannel.LoadCriterion(configurationAtomItemFileModel.ConfigurationSubItemChannel.Address, configurationAtomItemFileModel.ConfigurationSubItemChannel.Criterion, configurationAtomItemFileModel.ConfigurationSubItemChannel.BitCriterion);
            }
            else if (configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3 != null)
            {
                // An existing list is updated entry by entry by index. The file must not hold more
                // entries than the list, or the indexer throws. A list that has not been built yet
                // is created from the file instead.
                if (_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessG != null)
                {
                    // Example: a file with three DNP3 entries, applied to a built list of 256,
                    // updates entries 0-2 and leaves entries 3-255 unchanged.
                    for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3.Count(); i++)
                    {
                        _ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessG[i].LoadCriterionDNP3(configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].Criterion, configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].BitCriterion);
                    }
                }
                else
                {
                    _ConfigurationAtomItemListDNP3.LoadConfigurationSubItemDNP3ViewModels(configurationAtomItemFileModel);
                }
            }
            else if (configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog != null)
            {
                if (_ConfigurationAtomItemListDNP3Analog.ConfigurationAtomSubItemListDNP3AnalogBusinessG != null)
                {
                    // The same per-index update, with one measure index for each DNP3 analog
                    // entry.
                    for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog.Count(); i++)
                    {
                        _ConfigurationAtomItemListDNP3Analog.ConfigurationAtomSubItemListDNP3AnalogBusinessG[i].LoadMeasureDNP3Analog(configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog[i].Index);
                    }
                }
                else
                {
                    _ConfigurationAtomItemListDNP3Analog.LoadConfigurationSubItemDNP3AnalogViewModels(configurationAtomItemFileModel);
                }
            }
            else if (configurationAtomItemFileModel.ConfigurationAtomSubItem103 != null)
            {
                if (_ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessG != null)
                {
                    for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItem103.Count(); i++)
                    {
                        // For each 103 entry, the type is loaded before the criterion and the COT,
                        // then function and information, then the on and off commands.
                        _ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessG[i].LoadType(configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Type);
                        _ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessG[i].LoadCriterion103(configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Criterion, configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].BitCriterion);
                        _ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessG[i].LoadCot(configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Cot);
                        // Function and information are plain assignments, not loader calls.
                        _ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessG[i].Function = configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Function;
                        _ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessG[i].Information = configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].Information;
                        _ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessG[i].LoadOnCommand103(configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].OnCommand);
                        _ConfigurationAtomItemList103.ConfigurationAtomSubItemList103BusinessG[i].LoadOffCommand103(configurationAtomItemFileModel.ConfigurationAtomSubItem103[i].OffCommand);
                    }
                }
                else
                {
                    _ConfigurationAtomItemList103.LoadConfigurationSubItem103ViewModels(configurationAtomItemFileModel);
                }
            }
            else if (configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary != null)
            {
                if (_ConfigurationAtomItemList104Binary.ConfigurationAtomSubItemList104BinaryBusinessG != null)
                {
                    // Uses the same per-index rule as DNP3: the file may not hold more entries
                    // than the built list.
                    for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary.Count(); i++)
                    {
                        // Bit0 and bit1 are loaded separately, each with the same address and
                        // criterion.
                        _ConfigurationAtomItemList104Binary.ConfigurationAtomSubItemList104BinaryBusinessG[i].LoadCriterion104Bit0(configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Criterion, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Bit0);
                        _ConfigurationAtomItemList104Binary.ConfigurationAtomSubItemList104BinaryBusinessG[i].LoadCriterion104Bit1(configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Criterion, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Bit1);
                        // The type and COT loaders receive null as their second argument, as in
                        // the 103 branch.
                        _ConfigurationAtomItemList104Binary.ConfigurationAtomSubItemList104BinaryBusinessG[i].LoadType(configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Type);
                        _ConfigurationAtomItemList104Binary.ConfigurationAtomSubItemList104BinaryBusinessG[i].LoadCot(configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].Cot);
                        // The IOA is loaded last for each binary entry.
                        _ConfigurationAtomItemList104Binary.ConfigurationAtomSubItemList104BinaryBusinessG[i].LoadIOA(configurationAtomItemFileModel.ConfigurationAtomSubItem104Binary[i].IOA);
                    }
                }
                else
                {
                    _ConfigurationAtomItemList104Binary.LoadConfigurationSubItem104ViewModels(configurationAtomItemFileModel);
                }
            }
            else if (configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement != null)
            {
                if (_ConfigurationAtomItemList104Measurement.ConfigurationAtomSubItemList104MeasurementsBusinessG != null)
                {
                    // For each measurement entry the order is measure, type, COT, then IOA, all
                    // with the file entry's address.
                    for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement.Count(); i++)
                    {
                        _ConfigurationAtomItemList104Measurement.ConfigurationAtomSubItemList104MeasurementsBusinessG[i].LoadMeasure(configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Index);
                        _ConfigurationAtomItemList104Measurement.ConfigurationAtomSubItemList104MeasurementsBusinessG[i].LoadType(configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Type);
                        _ConfigurationAtomItemList104Measurement.ConfigurationAtomSubItemList104MeasurementsBusinessG[i].LoadCot(configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].Cot);
                        _ConfigurationAtomItemList104Measurement.ConfigurationAtomSubItemList104MeasurementsBusinessG[i].LoadIOA(configurationAtomItemFileModel.ConfigurationAtomSubItem104Measurement[i].IOA);
                    }
                }
                else
                {
                    _ConfigurationAtomItemList104Measurement.LoadConfigurationSubItem104ViewModels(configurationAtomItemFileModel);
                }
            }
            else if (configurationAtomItemFileModel.ConfigurationAtomSubItem104Counter != null)
            {
                if (_ConfigurationAtomItemList104Counter.ConfigurationAtomSubItemList104CountersBusinessG != null)
                {
                    // For each counter entry the order is counter key, type, COT, then IOA.
                    for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItem104Counter.Count(); i++)
                    {
                        _ConfigurationAtomItemList104Counter.ConfigurationAtomSubItemList104CountersBusinessG[i].LoadCounter(configurationAtomItemFileModel.ConfigurationAtomSubItem104Counter[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem104Counter[i].Key);
                        _ConfigurationAtomItemList104Counter.ConfigurationAtomSubItemList104CountersBusinessG[i].LoadType(configurationAtomItemFileModel.ConfigurationAtomSubItem104Counter[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem104Counter[i].Type);
                        _ConfigurationAtomItemList104Counter.ConfigurationAtomSubItemList104CountersBusinessG[i].LoadCot(configurationAtomItemFileModel.ConfigurationAtomSubItem104Counter[i].Address, null, configurationAtomItemFileModel.ConfigurationAtomSubItem104Counter[i].Cot);
                        _ConfigurationAtomItemList104Counter.ConfigurationAtomSubItemList104CountersBusinessG[i].LoadIOA(configurationAtomItemFileModel.ConfigurationAtomSubItem104Counter[i].IOA);
                    }
                }
                else
                {
                    _ConfigurationAtomItemList104Counter.LoadConfigurationSubItem104ViewModels(configurationAtomItemFileModel);
                }
            }
            else if (configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver != null)
            {
                if (_ConfigurationAtomItemList104Maneuver.ConfigurationAtomSubItemList104ManeuversBusinessG != null)
                {
                    // For each maneuver entry the order is on command, off command, then IOA, each
                    // with the file entry's address.
                    for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver.Count(); i++)
                    {
                        _ConfigurationAtomItemList104Maneuver.ConfigurationAtomSubItemList104ManeuversBusinessG[i].LoadManeuverOn(configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver[i].OnCmmd);
                        _ConfigurationAtomItemList104Maneuver.ConfigurationAtomSubItemList104ManeuversBusinessG[i].LoadManeuverOff(configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver[i].OffCmmd);
                        _ConfigurationAtomItemList104Maneuver.ConfigurationAtomSubItemList104ManeuversBusinessG[i].LoadIOA(configurationAtomItemFileModel.ConfigurationAtomSubItem104Maneuver[i].IOA);
                    }
                }
                else
                {
                    _ConfigurationAtomItemList104Maneuver.LoadConfigurationSubItem104ViewModels(configurationAtomItemFileModel);
                }
            }
        }

        /// <summary>
        /// Leaves the visibility flags as they are. Callers in LoadRead set them before this call.
        /// </summary>
        public void LoadConfigurationItemError(string error)
        {
            // Called by each error branch of LoadRead after MessageError already holds the same
            // text.
            IsSpin = false;
            MessageError = error;
        }

        /// <summary>
        /// Enters the busy state. The spinner is on and both the content and the error view are
        /// hidden until LoadRead or LoadWrite runs.
        /// </summary>
        public void LoadProgress()
        {
            IsSpin = true;

            // The busy text stays until LoadWrite or a default-load method restores text 1.
            // LoadRead leaves it in place.
            MessageProgress = Resources.XamlWindowConfigurationsProgress2;

            VisibilityConfigurationItem = Visibility.Collapsed;
            VisibilityConfigurationItemError = Visibility.Collapsed;
        }

        /// <summary>
        /// Collapses the status markers of the single-value sub view models that exist. List sub
        /// view models are not touched here.
        /// </summary>
        public void RestoreStatus()
        {
            // The relay-model marker is not among these, although LoadWrite collapses it after a
            // successful write.
            if (_ConfigurationAtomSubItemNameValue != null)
                _ConfigurationAtomSubItemNameValue.VisibilityStatus = Visibility.Collapsed;

            if (_ConfigurationAtomSubItemOutput != null)
                _ConfigurationAtomSubItemOutput.VisibilityStatus = Visibility.Collapsed;

            if (_ConfigurationAtomSubItemDemand != null)
                _ConfigurationAtomSubItemDemand.VisibilityStatus = Visibility.Collapsed;

            if (_ConfigurationAtomSubItemState != null)
                _ConfigurationAtomSubItemState.VisibilityStatus = Visibility.Collapsed;

            if (_ConfigurationAtomSubItemChannel != null)
                _ConfigurationAtomSubItemChannel.VisibilityStatus = Visibility.Collapsed;
        }

        /// <summary>
        /// Creates only the sub view model matching the block type and subscribes to its events.
        /// The 104 binary, measurement and counter lists also receive _Parent.
        /// </summary>
        private void LoadConfigurationSubItemViewModels()
        {
            // These comparisons use the same fifteen identifiers as LoadRead and
            // ConfigurationSubItem_UserUpdated, so any Type accepted here is also handled by both.
            // A Type that matches none leaves every sub view model field null.
            if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomOutputs)
            {
                // The output and channel constructors take the equipment data first. The demand,
                // state, name-value and relay-model constructors take the atom item first.
                _ConfigurationAtomSubItemOutput = new ConfigurationAtomSubItemOutputBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                _ConfigurationAtomSubItemOutput.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
                // Output and channel forward drop-down events. Demand, mask-events, name-value and
                // relay-model blocks subscribe only to user updates, so the drop-down handlers
                // never run for them.
                _ConfigurationAtomSubItemOutput.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItem_DropDownOpen;
                _ConfigurationAtomSubItemOutput.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDemand)
            {
                _ConfigurationAtomSubItemDemand = new ConfigurationAtomSubItemDemandBusinessGViewModel(SelectedConfigurationAtomItem, _EquipmentData, _Offline);
                _ConfigurationAtomSubItemDemand.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomMaskEvents)
            {
                _ConfigurationAtomSubItemState = new ConfigurationAtomSubItemStateBusinessGViewModel(SelectedConfigurationAtomItem, _EquipmentData, SelectedConfigurationAtomItem.Position);
                _ConfigurationAtomSubItemState.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomChannels)
            {
                _ConfigurationAtomSubItemChannel = new ConfigurationAtomSubItemChannelBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                _ConfigurationAtomSubItemChannel.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
                _ConfigurationAtomSubItemChannel.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItem_DropDownOpen;
                _ConfigurationAtomSubItemChannel.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomNameValue)
            {
                _ConfigurationAtomSubItemNameValue = new ConfigurationAtomSubItemNameValueBusinessGViewModel(SelectedConfigurationAtomItem, _EquipmentData, _Offline);
                _ConfigurationAtomSubItemNameValue.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomRelayModel)
            {
                _ConfigurationAtomSubItemRelayModel = new ConfigurationAtomSubItemRelayModelBusinessGViewModel(SelectedConfigurationAtomItem, _EquipmentData, _Offline);
                _ConfigurationAtomSubItemRelayModel.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3)
            {
                // The list sub view models raise their own ConfigurationAtomItemList events, but
                // these feed the same three handlers as the single-value events.
                _ConfigurationAtomItemListDNP3 = new ConfigurationAtomItemDNP3BusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                _ConfigurationAtomItemListDNP3.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
                _ConfigurationAtomItemListDNP3.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
                _ConfigurationAtomItemListDNP3.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3Analog)
            {
                _ConfigurationAtomItemListDNP3Analog = new ConfigurationAtomItemDNP3AnalogBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                _ConfigurationAtomItemListDNP3Analog.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
                _ConfigurationAtomItemListDNP3Analog.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
                _ConfigurationAtomItemListDNP3Analog.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom103)
            {
                _ConfigurationAtomItemList103 = new ConfigurationAtomItem103BusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                _ConfigurationAtomItemList103.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
                _ConfigurationAtomItemList103.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
                _ConfigurationAtomItemList103.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Binary)
            {
                _ConfigurationAtomItemList104Binary = new ConfigurationAtomItem104BinaryBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline, _Parent);
                _ConfigurationAtomItemList104Binary.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
                _ConfigurationAtomItemList104Binary.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
                _ConfigurationAtomItemList104Binary.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Mesaurement)
            {
                _ConfigurationAtomItemList104Measurement = new ConfigurationAtomItem104MeasurementsBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline, _Parent);
                _ConfigurationAtomItemList104Measurement.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
                _ConfigurationAtomItemList104Measurement.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
                _ConfigurationAtomItemList104Measurement.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Counter)
            {
                _ConfigurationAtomItemList104Counter = new ConfigurationAtomItem104CountersBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline, _Parent);
                _ConfigurationAtomItemList104Counter.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
                _ConfigurationAtomItemList104Counter.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
                _ConfigurationAtomItemList104Counter.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Maneuver)
            {
                // The maneuver list is built without _Parent, unlike the other three 104 lists.
                _ConfigurationAtomItemList104Maneuver = new ConfigurationAtomItem104ManeuversBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                _ConfigurationAtomItemList104Maneuver.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
                _ConfigurationAtomItemList104Maneuver.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
                _ConfigurationAtomItemList104Maneuver.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomMeasure)
            {
                _ConfigurationAtomItemListMeasures = new ConfigurationAtomItemMeasuresBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                _ConfigurationAtomItemListMeasures.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
                _ConfigurationAtomItemListMeasures.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
                _ConfigurationAtomItemListMeasures.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3AnalogMultiplier)
            {
                _ConfigurationAtomItemListDNP3AnalogMultipliers = new ConfigurationAtomItemDNP3AnalogMultiplierBusinessGViewModel(_EquipmentData, SelectedConfigurationAtomItem, _Offline);
                _ConfigurationAtomItemListDNP3AnalogMultipliers.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
                _ConfigurationAtomItemListDNP3AnalogMultipliers.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
                _ConfigurationAtomItemListDNP3AnalogMultipliers.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
            }
        }

        private void CloseConfiguration()
        {
            // Only raises the event. No state of the block changes here.
            ConfigurationItemClose?.Invoke(this, new ConfigurationAtomItemEventArgs(SelectedConfigurationAtomItem.Id, false));
        }

        /// <summary>
        /// Marks the block as edited and records whether the active sub view model still reports an
        /// edit, then forwards the event with this block as sender.
        /// </summary>
        private void ConfigurationSubItem_UserUpdated(object sender, EventArgs e)
        {
            // Set before any type test, so it becomes true even when the sub view model's own flag
            // is false.
            IsUserUpdated = true;

            if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomOutputs)
            {
                // Maps the sub view model's flag to 1 or 0 and replaces any earlier value instead
                // of adding to it.
                _AmountUserUpdates = _ConfigurationAtomSubItemOutput.UserUpdate == true ? 1 : 0;

                if (_AmountUserUpdates > 0)
                {
                    // Only the outputs sub view model can raise IsNeedReset here, and only while
                    // it reports an edit. Nothing here clears IsNeedReset.
                    if (_ConfigurationAtomSubItemOutput.IsNeedReset)
                    {
                        IsNeedReset = true;
                    }
                }
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDemand)
            {
                _AmountUserUpdates = _ConfigurationAtomSubItemDemand.UserUpdate == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomMaskEvents)
            {
                _AmountUserUpdates = _ConfigurationAtomSubItemState.UserUpdate == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomChannels)
            {
                _AmountUserUpdates = _ConfigurationAtomSubItemChannel.UserUpdate == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomNameValue)
            {
                _AmountUserUpdates = _ConfigurationAtomSubItemNameValue.UserUpdate == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomRelayModel)
            {
                _AmountUserUpdates = _ConfigurationAtomSubItemRelayModel.UserUpdate == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3)
            {
                // The list sub view models expose UserUpdated instead of UserUpdate, and the
                // mapping to 1 or 0 is the same.
                _AmountUserUpdates = _ConfigurationAtomItemListDNP3.UserUpdated == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3Analog)
            {
                _AmountUserUpdates = _ConfigurationAtomItemListDNP3Analog.UserUpdated == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom103)
            {
                _AmountUserUpdates = _ConfigurationAtomItemList103.UserUpdated == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Binary)
            {
                _AmountUserUpdates = _ConfigurationAtomItemList104Binary.UserUpdated == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Mesaurement)
            {
                _AmountUserUpdates = _ConfigurationAtomItemList104Measurement.UserUpdated == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Counter)
            {
                _AmountUserUpdates = _ConfigurationAtomItemList104Counter.UserUpdated == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtom104Maneuver)
            {
                _AmountUserUpdates = _ConfigurationAtomItemList104Maneuver.UserUpdated == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomMeasure)
            {
                _AmountUserUpdates = _ConfigurationAtomItemListMeasures.UserUpdated == true ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == Infrastructure.Resources.General.IdentifierConfigurationAtomDNP3AnalogMultiplier)
            {
                _AmountUserUpdates = _ConfigurationAtomItemListDNP3AnalogMultipliers.UserUpdated == true ? 1 : 0;
            }

            // The sender becomes this block, and the original EventArgs is passed on unchanged.
            ConfigurationItemUserUpdated?.Invoke(this, e);
        }

        /// <summary>
        /// Fix is false while a drop-down of a sub view model is open and becomes true again when
        /// it closes.
        /// </summary>
        private void ConfigurationSubItem_DropDownOpen(object sender, EventArgs e)
        {
            // Opens are not counted. A second open keeps Fix false, and the first close then sets
            // it true.
            Fix = false;
            ConfigurationItemDropDownOpen?.Invoke(this, e);
        }

        private void ConfigurationSubItem_DropDownClose(object sender, EventArgs e)
        {
            // Restores Fix before forwarding, so handlers see the block as fixed again.
            Fix = true;
            ConfigurationItemDropDownClose?.Invoke(this, e);
        }
    }
}
