/*
 * Wraps one configuration atom item of the connected equipment for a WPF view and builds the
 * single sub item view model that matches the item's type. The constructor fills only that one sub
 * item field and leaves the others null, so each type-specific member works only for an item of
 * that type. LoadProgress starts an operation by showing the spinner. LoadRead, LoadWrite,
 * LoadDefaultConfiguration or NotLoadDefaultConfiguration ends it: the item or its error panel is
 * shown, and LoadRead also copies the equipment's values into the sub item. The Data properties
 * pack the sub item's current values into byte arrays, ImportConfigurationItem copies one section
 * of a loaded file into it, and the sub item's user-update and drop-down events are passed on
 * through this object's own events.
 */
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Windows;
using Dalnonia.SICom.Infrastructure.Data.File;
using Dalnonia.SICom.Presentation.Model;
using System.Linq;
using System.Collections;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Represents a configuration atom item.
    /// </summary>
    public class ConfigurationAtomItemBusinessFViewModel : ViewModelBase
    {
        //Variables
        string _MessageProgress;
        /// <summary>
        /// Backing field of MessageError. Writing the field directly changes the text without the
        /// change notification that the MessageError setter raises.
        /// </summary>
        public string _MessageError;
        EquipmentData _EquipmentData;
        /// <summary>
        /// Starts true, so the spinner shows from construction until a read, write, default load or
        /// error call turns it off.
        /// </summary>
        bool _IsSpin = true;
        /// <summary>
        /// Starts collapsed. It becomes visible after LoadRead without an error, and after
        /// LoadWrite and the two default-load methods whatever the outcome.
        /// </summary>
        Visibility _VisibilityConfigurationItem = Visibility.Collapsed;
        Visibility _VisibilityConfigurationItemError = Visibility.Collapsed;
        Visibility _VisibilityDebugInfo = Visibility.Collapsed;
        /// <summary>
        /// The constructor assigns only the one field among these eight sub item fields that
        /// matches the atom item's type, and the other seven stay null. Code that reads a field for
        /// another type meets null.
        /// </summary>
        ConfigurationAtomSubItemOutputBusinessFViewModel _ConfigurationAtomSubItemOutput;
        ConfigurationAtomSubItemDemandBusinessFViewModel _ConfigurationAtomSubItemDemand;
        ConfigurationAtomSubItemStateBusinessFViewModel _ConfigurationAtomSubItemState;
        ConfigurationAtomSubItemChannelBusinessFViewModel _ConfigurationAtomSubItemChannel;
        ConfigurationAtomItemDNP3BusinessFViewModel _ConfigurationAtomItemListDNP3;
        ConfigurationAtomItemDNP3AnalogBusinessFViewModel _ConfigurationAtomItemListDNP3Analog;
        ConfigurationAtomSubItemNameValueBusinessFViewModel _ConfigurationAtomSubItemNameValue;
        ConfigurationAtomSubItemRelayModelBusinessFViewModel _ConfigurationAtomSubItemRelayModel;
        int _AmountErrors;
        /// <summary>
        /// Holds only 0 or 1: ConfigurationSubItem_UserUpdated recomputes it from the single sub
        /// item's update flag on each notification, and it never accumulates.
        /// </summary>
        int _AmountUserUpdates;
        /// <summary>
        /// Starts true through the field initializer, which bypasses the IsExpanded setter, so no
        /// ConfigurationItemExpanded event is raised for the initial state.
        /// </summary>
        bool _IsExpanded = true;
        /// <summary>
        /// Passed unchanged to the constructors of the output, demand, channel, name value, relay
        /// model and both DNP3 sub items. The state sub item gets the item's Position instead.
        /// </summary>
        bool _Offline;
        string _Name;
        /// <summary>
        /// True while no drop down of the sub item is open: the drop-down open handler sets it
        /// false and the close handler sets it back to true.
        /// </summary>
        bool _Fix = true;
        /// <summary>
        /// Within this class it is only ever set to true: by every import, and by a user update of
        /// an output sub item that itself needs a reset.
        /// </summary>
        bool _IsNeedReset;
        /// <summary>
        /// Created lazily by the CloseConfigurationCommand getter and then reused, so every binding
        /// gets the same command instance.
        /// </summary>
        RelayCommand _CloseConfigurationCommand;

        #region Event Handlers

        /// <summary>
        /// Notifies the user is updated the status of the configuration file.
        /// </summary>
        public event EventHandler ConfigurationItemUserUpdated;

        /// <summary>
        /// Notifies the user is expanded the configuration.
        /// </summary>
        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationItemExpanded;

        /// <summary>
        /// Notifies a drop down is opened.
        /// </summary>
        public event EventHandler ConfigurationItemDropDownOpen;

        /// <summary>
        /// Notifies a drop down is closed.
        /// </summary>
        public event EventHandler ConfigurationItemDropDownClose;

        /// <summary>
        /// Notifies the user is closed the configuration.
        /// </summary>
        public event EventHandler<ConfigurationAtomItemEventArgs> ConfigurationItemClose;

        #endregion

        /// <summary>
        /// Initializes a new instance of <see cref="T:ConfigurationAtomItemBusinessFViewModel"/>.
        /// </summary>
        /// <param name="configurationAtomItem">Configuration atom item.</param>
        /// <param name="equpimentData">Equipment data with the information of the connected equipment.</param>
        /// <param name="offline">True when the user is in system or device configuration mode offline, false otherwise.</param>
        public ConfigurationAtomItemBusinessFViewModel(ConfigurationAtomItem configurationAtomItem, EquipmentData equpimentData, bool offline)
        {
            this._Offline = offline;
            // _EquipmentData must be assigned before Name, because the translation on the next
            // line reads its Culture, and before the sub items are built, because their
            // constructors receive it.
            this._EquipmentData = equpimentData;
            this.Name = configurationAtomItem.ConfigurationItemTranslated(this._EquipmentData.Culture);
            this.Position = configurationAtomItem.Position;
            // The first progress message is the idle text that every finishing method restores.
            // LoadProgress switches it to the second message while an operation runs.
            this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
            // SelectedConfigurationAtomItem must be set before LoadConfigurationSubItemViewModels,
            // which chooses the sub item to build by comparing this item's Type with the
            // identifiers in General.
            this.SelectedConfigurationAtomItem = configurationAtomItem;
            LoadConfigurationSubItemViewModels();
        }

        /// <summary>
        /// Gets or sets whether the loading spin is visible or not.
        /// </summary>
        public bool IsSpin
        {
            get { return this._IsSpin; }
            set
            {
                this._IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Gets or sets whether the configuration item is visible or not.
        /// </summary>
        public Visibility VisibilityConfigurationItem
        {
            get { return this._VisibilityConfigurationItem; }
            set
            {
                this._VisibilityConfigurationItem = value;
                RaisePropertyChanged("VisibilityConfigurationItem");
            }
        }

        /// <summary>
        /// Gets or sets whether the configuration item error is visible or not.
        /// </summary>
        public Visibility VisibilityConfigurationItemError
        {
            get { return this._VisibilityConfigurationItemError; }
            set
            {
                this._VisibilityConfigurationItemError = value;
                RaisePropertyChanged("VisibilityConfigurationItemError");
            }
        }

        /// <summary>
        /// Gets whether the status is visible or not.
        /// </summary>
        public Visibility VisibilityStatus
        {
            // Always Hidden, whatever state the item or its sub item is in. It has no setter and
            // never raises a change notification.
            get { return Visibility.Hidden; }
        }

        /// <summary>
        /// Gets or sets whether the configuration is expanded or not.
        /// </summary>
        public bool IsExpanded
        {
            get { return this._IsExpanded; }
            set
            {
                // The field and its notification change first, so handlers of
                // ConfigurationItemExpanded already see the new IsExpanded when the event arrives.
                this._IsExpanded = value;
                RaisePropertyChanged("IsExpanded");
                // The event is raised on every assignment, even when the value does not change. It
                // carries the item Id and the new state: true when expanded, false when collapsed.
                if (value)
                {
                    if (this.ConfigurationItemExpanded != null)
                        this.ConfigurationItemExpanded(this, new ConfigurationAtomItemEventArgs(this.SelectedConfigurationAtomItem.Id, true));
                }
                else
                {
                    if (this.ConfigurationItemExpanded != null)
                        this.ConfigurationItemExpanded(this, new ConfigurationAtomItemEventArgs(this.SelectedConfigurationAtomItem.Id, false));
                }
            }
        }

        /// <summary>
        /// Gets or sets whether need fix the expander or not.
        /// </summary>
        public bool Fix
        {
            get { return this._Fix; }
            set
            {
                this._Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        /// <summary>
        /// Gets or sets whether the debug info is visible or not.
        /// </summary>
        public Visibility VisibilityDebugInfo
        {
            get { return this._VisibilityDebugInfo; }
            set
            {
                this._VisibilityDebugInfo = value;
                RaisePropertyChanged("VisibilityDebugInfo");
            }
        }

        /// <summary>
        /// Gets or sets the atom configuration item's name.
        /// </summary>
        public string Name
        {
            get { return this._Name; }
            set
            {
                this._Name = value;
                RaisePropertyChanged("Name");
            }
        }

        /// <summary>
        /// Set once in the constructor and never changed afterwards, since the setter is private.
        /// Every type dispatch in this class reads its Type, and the expand and close events carry
        /// its Id.
        /// </summary>
        public ConfigurationAtomItem SelectedConfigurationAtomItem { get; private set; }

        /// <summary>
        /// Gets or sets whether the configuration is loaded or not.
        /// </summary>
        public bool IsLoaded { get; set; }

        /// <summary>
        /// Gets or sets whether the user is updated the status of the configuration file or not.
        /// </summary>
        public bool IsUserUpdated { get; set; }

        /// <summary>
        /// Gets the configuration atom sub item output data like as a collection of bytes.
        /// </summary>
        public object Data
        {
            get
            {
                #region Output

                // Builds a fixed 64-byte record. The name takes bytes 0 to 18 and byte 19 stays
                // zero. Then come the gate, the semi period and the period at 4 bytes each, then
                // four 8-byte criterion groups. Every multi-byte value comes from BitConverter, so
                // its byte order follows the machine's endianness.
                Byte[] dataBytesOutput = new Byte[64];
                Byte[] auxiliarBytesIntOutput = new Byte[4];
                Byte[] auxiliarBytesShortOutput = new Byte[2];

                // A null output name is packed as an empty one, which leaves bytes 0 to 18 zero.
                // The getter reads the output sub item, which exists only for an output-type item,
                // so it works only for that type.
                char[] nameShortOutput = (this.ConfigurationAtomSubItemOutputBusinessF.Name != null) ? this.ConfigurationAtomSubItemOutputBusinessF.Name.ToCharArray() : "".ToCharArray();

                // Copies at most 19 characters and never writes byte 19, so that byte stays zero
                // and longer names are cut short. For example, the name "AB" gives 65 and 66
                // followed by zeros up to byte 19. Convert.ToByte throws OverflowException for a
                // character above 255.
                for (int i = 0; i < 19; i++)
                {
                    if (nameShortOutput.Length > i)
                        dataBytesOutput[i] = Convert.ToByte(nameShortOutput[i]); //8bits=1byte.
                }

                // Bytes 20 to 23 carry the Value of the selected logic gate result, split into
                // four bytes by BitConverter.
                auxiliarBytesIntOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.SelectedLogicGateResult.Value);
                dataBytesOutput[20] = auxiliarBytesIntOutput[0]; //32bits=4bytes.
                dataBytesOutput[21] = auxiliarBytesIntOutput[1];
                dataBytesOutput[22] = auxiliarBytesIntOutput[2];
                dataBytesOutput[23] = auxiliarBytesIntOutput[3];

                // SemiPeriod is packed before Period: it fills bytes 24 to 27 and Period fills
                // bytes 28 to 31, the reverse of the order in which LoadRead assigns them.
                auxiliarBytesIntOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.SemiPeriod);
                dataBytesOutput[24] = auxiliarBytesIntOutput[0];
                dataBytesOutput[25] = auxiliarBytesIntOutput[1];
                dataBytesOutput[26] = auxiliarBytesIntOutput[2];
                dataBytesOutput[27] = auxiliarBytesIntOutput[3];

                auxiliarBytesIntOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.Period);
                dataBytesOutput[28] = auxiliarBytesIntOutput[0];
                dataBytesOutput[29] = auxiliarBytesIntOutput[1];
                dataBytesOutput[30] = auxiliarBytesIntOutput[2];
                dataBytesOutput[31] = auxiliarBytesIntOutput[3];

                // The first criterion group starts here. Each group has 8 bytes: the memory in its
                // first four bytes, the state's Criterion in the next two and the state item's Bit
                // in the last two. The four groups start at 32, 40, 48 and 56, which fills the
                // array exactly to byte 63.
                auxiliarBytesIntOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.FirstMemory);
                dataBytesOutput[32] = auxiliarBytesIntOutput[0];
                dataBytesOutput[33] = auxiliarBytesIntOutput[1];
                dataBytesOutput[34] = auxiliarBytesIntOutput[2];
                dataBytesOutput[35] = auxiliarBytesIntOutput[3];

                // The criterion is a ushort, sent as its two bytes.
                auxiliarBytesShortOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.SelectedFirstState.Criterion);
                dataBytesOutput[36] = auxiliarBytesShortOutput[0]; //16bits=2bytes.
                dataBytesOutput[37] = auxiliarBytesShortOutput[1];

                // Here the bit is read whatever the criterion, unlike in DataDNP3. A state item
                // must therefore be selected for each of the four criteria before this getter
                // runs, or the dereference throws.
                auxiliarBytesShortOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.SelectedFirstStateItem.Bit.Value);
                dataBytesOutput[38] = auxiliarBytesShortOutput[0];
                dataBytesOutput[39] = auxiliarBytesShortOutput[1];

                auxiliarBytesIntOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.SecondMemory);
                dataBytesOutput[40] = auxiliarBytesIntOutput[0];
                dataBytesOutput[41] = auxiliarBytesIntOutput[1];
                dataBytesOutput[42] = auxiliarBytesIntOutput[2];
                dataBytesOutput[43] = auxiliarBytesIntOutput[3];

                auxiliarBytesShortOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.SelectedSecondState.Criterion);
                dataBytesOutput[44] = auxiliarBytesShortOutput[0];
                dataBytesOutput[45] = auxiliarBytesShortOutput[1];

                auxiliarBytesShortOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.SelectedSecondStateItem.Bit.Value);
                dataBytesOutput[46] = auxiliarBytesShortOutput[0];
                dataBytesOutput[47] = auxiliarBytesShortOutput[1];

                auxiliarBytesIntOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.ThirdMemory);
                dataBytesOutput[48] = auxiliarBytesIntOutput[0];
                dataBytesOutput[49] = auxiliarBytesIntOutput[1];
                dataBytesOutput[50] = auxiliarBytesIntOutput[2];
                dataBytesOutput[51] = auxiliarBytesIntOutput[3];

                auxiliarBytesShortOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.SelectedThirdState.Criterion);
                dataBytesOutput[52] = auxiliarBytesShortOutput[0];
                dataBytesOutput[53] = auxiliarBytesShortOutput[1];

                auxiliarBytesShortOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.SelectedThirdStateItem.Bit.Value);
                dataBytesOutput[54] = auxiliarBytesShortOutput[0];
                dataBytesOutput[55] = auxiliarBytesShortOutput[1];

                auxiliarBytesIntOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.FourthMemory);
                dataBytesOutput[56] = auxiliarBytesIntOutput[0];
                dataBytesOutput[57] = auxiliarBytesIntOutput[1];
                dataBytesOutput[58] = auxiliarBytesIntOutput[2];
                dataBytesOutput[59] = auxiliarBytesIntOutput[3];

                auxiliarBytesShortOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.SelectedFourthState.Criterion);
                dataBytesOutput[60] = auxiliarBytesShortOutput[0];
                dataBytesOutput[61] = auxiliarBytesShortOutput[1];

                auxiliarBytesShortOutput = BitConverter.GetBytes(this.ConfigurationAtomSubItemOutputBusinessF.SelectedFourthStateItem.Bit.Value);
                dataBytesOutput[62] = auxiliarBytesShortOutput[0];
                dataBytesOutput[63] = auxiliarBytesShortOutput[1];

                #endregion

                // Returned as object, so callers must cast it back to a byte array before using
                // it.
                return dataBytesOutput;
            }
        }

        /// <summary>
        /// Gets the configuration atom sub item demand data like as a collection of bytes.
        /// </summary>
        public object DataDemand
        {
            get
            {
                if (this.SelectedConfigurationAtomItem != null)
                {
                    #region Demand

                    // Eight bytes: LevelDemand fills bytes 0 to 3 and TimeDemand fills bytes 4 to
                    // 7, each as the four bytes BitConverter gives. It needs the demand sub item,
                    // which exists only for a demand-type item.
                    Byte[] dataBytesDemand = new Byte[8];
                    Byte[] auxiliarBytesIntDemand = new Byte[4];

                    auxiliarBytesIntDemand = BitConverter.GetBytes(this.ConfigurationAtomSubItemDemandBusinessF.LevelDemand);
                    dataBytesDemand[0] = auxiliarBytesIntDemand[0]; //32bits=4bytes.
                    dataBytesDemand[1] = auxiliarBytesIntDemand[1];
                    dataBytesDemand[2] = auxiliarBytesIntDemand[2];
                    dataBytesDemand[3] = auxiliarBytesIntDemand[3];

                    auxiliarBytesIntDemand = BitConverter.GetBytes(this.ConfigurationAtomSubItemDemandBusinessF.TimeDemand);
                    dataBytesDemand[4] = auxiliarBytesIntDemand[0];
                    dataBytesDemand[5] = auxiliarBytesIntDemand[1];
                    dataBytesDemand[6] = auxiliarBytesIntDemand[2];
                    dataBytesDemand[7] = auxiliarBytesIntDemand[3];

                    #endregion

                    return dataBytesDemand;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the configuration atom sub item mask event data like as a collection of bytes.
        /// </summary>
        public object DataMaskEvent
        {
            get
            {
                if (this.SelectedConfigurationAtomItem != null)
                {
                    #region Mask Event

                    Byte[] dataBytesMaskEvent = new Byte[8];
                    Byte[] auxiliarBytesIntMaskEvent = new Byte[4];

                    // WriteFlags runs first, so the masks packed here are rebuilt from the state
                    // items' current FlagUp and FlagDown values rather than the last values read
                    // or imported. As a side effect, this getter also replaces the sub item's
                    // MaskEventsUp and MaskEventsDown.
                    WriteFlags();

                    // MaskEventsUp fills bytes 0 to 3 and MaskEventsDown fills bytes 4 to 7, each
                    // in BitConverter's byte order.
                    auxiliarBytesIntMaskEvent = BitConverter.GetBytes(this.ConfigurationAtomSubItemStateBusinessF.MaskEventsUp);
                    dataBytesMaskEvent[0] = auxiliarBytesIntMaskEvent[0]; //32bits=4bytes.
                    dataBytesMaskEvent[1] = auxiliarBytesIntMaskEvent[1];
                    dataBytesMaskEvent[2] = auxiliarBytesIntMaskEvent[2];
                    dataBytesMaskEvent[3] = auxiliarBytesIntMaskEvent[3];

                    auxiliarBytesIntMaskEvent = BitConverter.GetBytes(this.ConfigurationAtomSubItemStateBusinessF.MaskEventsDown);
                    dataBytesMaskEvent[4] = auxiliarBytesIntMaskEvent[0];
                    dataBytesMaskEvent[5] = auxiliarBytesIntMaskEvent[1];
                    dataBytesMaskEvent[6] = auxiliarBytesIntMaskEvent[2];
                    dataBytesMaskEvent[7] = auxiliarBytesIntMaskEvent[3];

                    #endregion

                    return dataBytesMaskEvent;
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the configuration atom sub item channel data like as a collection of bytes.
        /// </summary>
        public object DataChannel
        {
            get
            {
                #region Channel

                Byte[] dataBytesChannel = new Byte[8]; //4 int + 2 short + 2 short = 8 bytes.
                Byte[] auxiliarBytesIntChanel = new Byte[4];
                Byte[] auxiliarBytesShortChanel = new Byte[2];

                // Address fills bytes 0 to 3, the selected state's Criterion bytes 4 and 5, and
                // the selected state item's Bit bytes 6 and 7. All three are read even when the
                // criterion is zero.
                auxiliarBytesIntChanel = BitConverter.GetBytes(this.ConfigurationAtomSubItemChannelBusinessF.Address);
                dataBytesChannel[0] = auxiliarBytesIntChanel[0]; //32bits=4bytes.
                dataBytesChannel[1] = auxiliarBytesIntChanel[1];
                dataBytesChannel[2] = auxiliarBytesIntChanel[2];
                dataBytesChannel[3] = auxiliarBytesIntChanel[3];

                auxiliarBytesShortChanel = BitConverter.GetBytes(this.ConfigurationAtomSubItemChannelBusinessF.SelectedState.Criterion);
                dataBytesChannel[4] = auxiliarBytesShortChanel[0]; //16bits=2bytes.
                dataBytesChannel[5] = auxiliarBytesShortChanel[1];

                auxiliarBytesShortChanel = BitConverter.GetBytes(this.ConfigurationAtomSubItemChannelBusinessF.SelectedStateItem.Bit.Value);
                dataBytesChannel[6] = auxiliarBytesShortChanel[0]; //16bits=2bytes.
                dataBytesChannel[7] = auxiliarBytesShortChanel[1];

                #endregion

                return dataBytesChannel;
            }
        }

        /// <summary>
        /// Gets the configuration atom sub item DNP3 data like as a collection of bytes.
        /// </summary>
        public object DataDNP3
        {
            get
            {
                #region DNP3

                // Room for 256 entries of eight bytes each. Entries are written back to back in
                // list order, and the bytes after the last entry stay zero, so the array is 2048
                // bytes long whatever the list length.
                Byte[] dataBytesDNP3 = new Byte[2048]; //256*8.
                Byte[] auxiliarBytesIntDNP3 = new Byte[4];
                Byte[] auxiliarBytesShortDNP3 = new Byte[2];

                // total is the start offset of the current entry, advanced by 8 each time: the
                // entry at index n starts at byte 8n, so the third entry starts at 16.
                int total = 0;

                foreach (ConfigurationAtomSubItemDNP3BusinessFViewModel atomSubItemDNP3 in this.ConfigurationAtomItemListDNP3BusinessF.ConfigurationAtomSubItemListDNP3BusinessF)
                {
                    auxiliarBytesIntDNP3 = BitConverter.GetBytes(atomSubItemDNP3.Address);
                    dataBytesDNP3[total] = auxiliarBytesIntDNP3[0]; //32bits=4bytes.
                    dataBytesDNP3[total + 1] = auxiliarBytesIntDNP3[1];
                    dataBytesDNP3[total + 2] = auxiliarBytesIntDNP3[2];
                    dataBytesDNP3[total + 3] = auxiliarBytesIntDNP3[3];

                    auxiliarBytesShortDNP3 = BitConverter.GetBytes(atomSubItemDNP3.SelectedState.Criterion);
                    dataBytesDNP3[total + 4] = auxiliarBytesShortDNP3[0]; //16bits=2bytes.
                    dataBytesDNP3[total + 5] = auxiliarBytesShortDNP3[1];

                    // A zero criterion writes two zero bit bytes without touching
                    // SelectedStateItem, so an entry needs a selected state item only when it has
                    // a non-zero criterion.
                    if (atomSubItemDNP3.SelectedState.Criterion != 0)
                    {
                        auxiliarBytesShortDNP3 = BitConverter.GetBytes(atomSubItemDNP3.SelectedStateItem.Bit.Value);
                        dataBytesDNP3[total + 6] = auxiliarBytesShortDNP3[0]; //16bits=2bytes.
                        dataBytesDNP3[total + 7] = auxiliarBytesShortDNP3[1];
                    }
                    else
                    {
                        dataBytesDNP3[total + 6] = 0;
                        dataBytesDNP3[total + 7] = 0;
                    }

                    total = total + 8;
                }

                #endregion

                return dataBytesDNP3;
            }
        }

        /// <summary>
        /// Gets the configuration atom sub item DNP3 Analog data like as a collection of bytes.
        /// </summary>
        public object DataDNP3Analog
        {
            get
            {
                #region DNP3 Analog.

                // Each list entry adds one byte, and the bytes 1 and 0 follow right after the last
                // one. With 16 entries, bytes 0 to 15 hold the indexes, byte 16 is 1, byte 17 is 0
                // and bytes 18 to 33 stay zero. An empty list gives 1 and 0 in bytes 0 and 1.
                Byte[] dataBytesDNP3Analog = new Byte[34]; //16 analog multiplexed + 2 control + 16 analog.
                Byte[] auxiliarBytesIntDNP3Analog = new Byte[1];

                int total = 0;

                foreach (ConfigurationAtomSubItemDNP3AnalogBusinessFViewModel atomSubItemDNP3Analog in ConfigurationAtomItemListDNP3AnalogBusinessF.ConfigurationAtomSubItemListDNP3AnalogBusinessF)
                {
                    // Only the first byte that BitConverter returns for the measure index is kept,
                    // so each entry takes exactly one byte, whatever the index's type.
                    auxiliarBytesIntDNP3Analog = BitConverter.GetBytes(atomSubItemDNP3Analog.SelectedMeasure.Index);
                    dataBytesDNP3Analog[total] = auxiliarBytesIntDNP3Analog[0]; //Low byte only.

                    total++;
                }

                // The position of these two bytes moves with the list length, because total has
                // been advanced once per entry.
                dataBytesDNP3Analog[total] = 1;
                dataBytesDNP3Analog[total + 1] = 0;

                #endregion

                return dataBytesDNP3Analog;
            }
        }

        /// <summary>
        /// Gets the configuration atom sub item name value data.
        /// </summary>
        public object DataNameValue
        {
            get
            {
                if (this.SelectedConfigurationAtomItem != null)
                {
                    #region Name Value

                    // Returns the sub item's value itself, not a byte array. It needs the name
                    // value sub item, which the constructor creates only for that type.
                    return this.ConfigurationAtomSubItemNameValueBusinessF.NameValue;

                    #endregion
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the configuration atom sub item relay model data.
        /// </summary>
        public object DataRelayModel
        {
            get
            {
                if (this.SelectedConfigurationAtomItem != null)
                {
                    #region Relay Model

                    // Like DataNameValue, this returns the value as it is and needs the relay
                    // model sub item, which exists only for a relay model item.
                    return this.ConfigurationAtomSubItemRelayModelBusinessF.RelayModel;

                    #endregion
                }

                return null;
            }
        }

        /// <summary>
        /// Gets or sets the configuration atom sub item output.
        /// </summary>
        public ConfigurationAtomSubItemOutputBusinessFViewModel ConfigurationAtomSubItemOutputBusinessF
        {
            get { return this._ConfigurationAtomSubItemOutput; }
            set
            {
                this._ConfigurationAtomSubItemOutput = value;
                RaisePropertyChanged("ConfigurationSubItemOutput");
            }
        }

        /// <summary>
        /// Gets or sets the configuration atom sub item demand.
        /// </summary>
        public ConfigurationAtomSubItemDemandBusinessFViewModel ConfigurationAtomSubItemDemandBusinessF
        {
            get { return this._ConfigurationAtomSubItemDemand; }
            set
            {
                this._ConfigurationAtomSubItemDemand = value;
                RaisePropertyChanged("ConfigurationSubItemDemand");
            }
        }

        /// <summary>
        /// Gets or sets the configuration atom sub item state.
        /// </summary>
        public ConfigurationAtomSubItemStateBusinessFViewModel ConfigurationAtomSubItemStateBusinessF
        {
            get { return this._ConfigurationAtomSubItemState; }
            set
            {
                this._ConfigurationAtomSubItemState = value;
                RaisePropertyChanged("ConfigurationSubItemState");
            }
        }

        /// <summary>
        /// Gets or sets the configuration atom sub item channel.
        /// </summary>
        public ConfigurationAtomSubItemChannelBusinessFViewModel ConfigurationAtomSubItemChannelBusinessF
        {
            get { return this._ConfigurationAtomSubItemChannel; }
            set
            {
                this._ConfigurationAtomSubItemChannel = value;
                RaisePropertyChanged("ConfigurationSubItemChannel");
            }
        }

        /// <summary>
        /// Gets or sets the configuration atom sub item name value.
        /// </summary>
        public ConfigurationAtomSubItemNameValueBusinessFViewModel ConfigurationAtomSubItemNameValueBusinessF
        {
            get { return this._ConfigurationAtomSubItemNameValue; }
            set
            {
                this._ConfigurationAtomSubItemNameValue = value;
                RaisePropertyChanged("ConfigurationSubItemNameValue");
            }
        }

        /// <summary>
        /// Gets or sets the configuration atom sub item list DNP3.
        /// </summary>
        public ConfigurationAtomItemDNP3BusinessFViewModel ConfigurationAtomItemListDNP3BusinessF
        {
            get { return this._ConfigurationAtomItemListDNP3; }
            set
            {
                this._ConfigurationAtomItemListDNP3 = value;
                RaisePropertyChanged("ConfigurationAtomItemListDNP3BusinessF");
            }
        }

        /// <summary>
        /// Gets or sets the configuration atom sub item list DNP3 analog.
        /// </summary>
        public ConfigurationAtomItemDNP3AnalogBusinessFViewModel ConfigurationAtomItemListDNP3AnalogBusinessF
        {
            get { return this._ConfigurationAtomItemListDNP3Analog; }
            set
            {
                this._ConfigurationAtomItemListDNP3Analog = value;
                RaisePropertyChanged("ConfigurationAtomItemListDNP3AnalogBusinessF");
            }
        }

        /// <summary>
        /// Gets or sets the configuration atom sub item relay model.
        /// </summary>
        public ConfigurationAtomSubItemRelayModelBusinessFViewModel ConfigurationAtomSubItemRelayModelBusinessF
        {
            get { return this._ConfigurationAtomSubItemRelayModel; }
            set
            {
                this._ConfigurationAtomSubItemRelayModel = value;
                RaisePropertyChanged("ConfigurationSubItemRelayModel");
            }
        }

        /// <summary>
        /// Gets or sets the demand message progress.
        /// </summary>
        public string MessageProgress
        {
            get { return this._MessageProgress; }
            set
            {
                this._MessageProgress = value;
                RaisePropertyChanged("MessageProgress");
            }
        }

        /// <summary>
        /// Gets or sets the demand message error.
        /// </summary>
        public string MessageError
        {
            get { return this._MessageError; }
            set
            {
                this._MessageError = value;
                RaisePropertyChanged("MessageError");
            }
        }

        /// <summary>
        /// Copied from the atom item in the constructor and, with its private setter, never changed
        /// afterwards.
        /// </summary>
        public int Position { get; private set; }

        /// <summary>
        /// Gets the amounts of error.
        /// </summary>
        public int AmountErrors { get { return this._AmountErrors; } }

        /// <summary>
        /// Gets the amounts of user update.
        /// </summary>
        public int AmountUserUpdates { get { return this._AmountUserUpdates; } }

        /// <summary>
        /// Gets or sets whether need reset the configuration on equipment.
        /// </summary>
        public bool IsNeedReset
        {
            get { return this._IsNeedReset; }
            set
            {
                this._IsNeedReset = value;
                RaisePropertyChanged("IsNeedReset");
            }
        }

        /// <summary>
        /// Gets the Close Configuration command.
        /// </summary>
        public RelayCommand CloseConfigurationCommand
        {
            get
            {
                // Built on first access and reused afterwards. The command parameter is ignored,
                // and executing the command always calls CloseConfiguration.
                if (this._CloseConfigurationCommand == null)
                    this._CloseConfigurationCommand = new RelayCommand(x => CloseConfiguration());

                return this._CloseConfigurationCommand;
            }
        }

        /// <summary>
        /// Active flags for states.
        /// </summary>
        public void ActiveFlags()
        {
            //Binaria UP
            BitArray _AuxiliarComparisonFlagUp = new BitArray(BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessF.MaskEventsUp).ToArray());
            //Binaria DOWN
            BitArray _AuxiliarComparisonFlagDown = new BitArray(BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessF.MaskEventsDown).ToArray());

            // Each state item takes the bit at its Position in both masks. For example, with
            // MaskEventsUp 5 (bits 0 and 2 set), items at Positions 0 and 2 get FlagUp true and an
            // item at Position 1 gets false. The BitArrays are built from the masks' bytes, so
            // they hold one entry per mask bit.
            for (int i = 0; i < _ConfigurationAtomSubItemState.StateItems.Count(); i++)
            {
                // The inner loop only looks for the bit whose index equals the item's Position. An
                // item whose Position lies outside the BitArray's range keeps its previous flags.
                for (int j = 0; j < _AuxiliarComparisonFlagUp.Count; j++)
                {
                    if (_ConfigurationAtomSubItemState.StateItems[i].Position == j)
                    {
                        _ConfigurationAtomSubItemState.StateItems[i].FlagUp = _AuxiliarComparisonFlagUp[j];
                        _ConfigurationAtomSubItemState.StateItems[i].FlagDown = _AuxiliarComparisonFlagDown[j];
                    }
                }

                // Cleared for every item, whether or not a bit matched its Position, once the
                // item's flags have been set.
                _ConfigurationAtomSubItemState.StateItems[i].IsReadingFromEquipment = false;
            }
        }

        /// <summary>
        /// Sets the response read command in the complete Configuration item.
        /// </summary>
        /// <param name="response">Response of Command.</param>
        public void LoadRead(CommandResponse response)
        {
            // Dispatches by comparing the item's Type, as text, with the identifiers in General.
            // Each branch fills only the one sub item of that type and ends by turning the spinner
            // off.
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog)
            {
                // On error, the error panel replaces the item and the response's ErrorDescription
                // becomes MessageError. The sub item keeps the values it had before the read.
                if (response.Error)
                {
                    this.VisibilityConfigurationItemError = Visibility.Visible;
                    this.VisibilityConfigurationItem = Visibility.Collapsed;
                    this.MessageError = response.DataConfigurationItem.ErrorDescription;
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    if (_ConfigurationAtomItemListDNP3Analog.ConfigurationAtomSubItemListDNP3AnalogBusinessF != null)
                        _ConfigurationAtomItemListDNP3Analog.LoadRead(response);
                    else
                        _ConfigurationAtomItemListDNP3Analog.LoadRead(response);

                    this.VisibilityConfigurationItem = Visibility.Visible;

                    RaisePropertyChanged("ConfigurationAtomItemListDNP3AnalogBusinessF");
                }

                this.IsSpin = false;

                return;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3)
            {
                if (response.Error)
                {
                    this.VisibilityConfigurationItemError = Visibility.Visible;
                    this.VisibilityConfigurationItem = Visibility.Collapsed;
                    this.MessageError = response.DataConfigurationItem.ErrorDescription;
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // The DNP3 list's LoadRead receives the current entry count, cast to ushort,
                    // or 0 when no list has been built yet.
                    if (_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessF != null)
                        _ConfigurationAtomItemListDNP3.LoadRead(response, (ushort)_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessF.Count());
                    else
                        _ConfigurationAtomItemListDNP3.LoadRead(response, 0);

                    this.VisibilityConfigurationItem = Visibility.Visible;

                    // The list property is notified again only once the list holds 256 or more
                    // entries. Smaller lists get no notification from this branch.
                    if (_ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessF.Count() >= 256)
                    {
                        this.RaisePropertyChanged("ConfigurationAtomItemListDNP3BusinessF");
                    }
                }

                this.IsSpin = false;

                return;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomRelayModel)
            {
                if (response.Error)
                {
                    this.VisibilityConfigurationItemError = Visibility.Visible;
                    this.VisibilityConfigurationItem = Visibility.Collapsed;
                    this.MessageError = response.DataConfigurationItem.ErrorDescription;
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // The value is assigned while the sub item's IsReadingFromEquipment is true,
                    // and the flag is reset right after. The same bracket surrounds the writes in
                    // every branch below that fills a single sub item.
                    this._ConfigurationAtomSubItemRelayModel.IsReadingFromEquipment = true;
                    this._ConfigurationAtomSubItemRelayModel.RelayModel = response.DataConfigurationItem.DataRelayModel.RelayModel;
                    this._ConfigurationAtomSubItemRelayModel.IsReadingFromEquipment = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                }

                this.IsSpin = false;

                return;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomNameValue)
            {
                if (response.Error)
                {
                    this.VisibilityConfigurationItemError = Visibility.Visible;
                    this.VisibilityConfigurationItem = Visibility.Collapsed;
                    this.MessageError = response.DataConfigurationItem.ErrorDescription;
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    this._ConfigurationAtomSubItemNameValue.IsReadingFromEquipment = true;
                    this._ConfigurationAtomSubItemNameValue.NameValue = response.DataConfigurationItem.DataNameValue.NameValue;
                    this._ConfigurationAtomSubItemNameValue.IsReadingFromEquipment = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                }

                this.IsSpin = false;

                return;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomChannels)
            {
                if (response.Error)
                {
                    this.VisibilityConfigurationItemError = Visibility.Visible;
                    this.VisibilityConfigurationItem = Visibility.Collapsed;
                    this.MessageError = response.DataConfigurationItem.ErrorDescription;
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    this._ConfigurationAtomSubItemChannel.IsReadingFromEquipment = true;
                    this._ConfigurationAtomSubItemChannel.Address = response.DataConfigurationItem.DataChannel.Address;
                    // The address is set directly and then passed to LoadCriterion again, together
                    // with the criterion and its bit, so the criterion is loaded against the
                    // address just read.
                    this._ConfigurationAtomSubItemChannel.LoadCriterion(response.DataConfigurationItem.DataChannel.Address, response.DataConfigurationItem.DataChannel.Criterion, response.DataConfigurationItem.DataChannel.BitCriterion);
                    this._ConfigurationAtomSubItemChannel.IsReadingFromEquipment = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                }

                this.IsSpin = false;

                return;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomMaskEvents)
            {
                if (response.Error)
                {
                    this.VisibilityConfigurationItemError = Visibility.Visible;
                    this.VisibilityConfigurationItem = Visibility.Collapsed;
                    this.MessageError = response.DataConfigurationItem.ErrorDescription;
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    this._ConfigurationAtomSubItemState.IsReadingFromEquipment = true;
                    this._ConfigurationAtomSubItemState.MaskEventsUp = response.DataConfigurationItem.DataMaskEvents.MaskEventsUp;
                    this._ConfigurationAtomSubItemState.MaskEventsDown = response.DataConfigurationItem.DataMaskEvents.MaskEventsDown;
                    // ActiveFlags runs after both masks are in place, so every state item's flags
                    // mirror the bits just read. It also clears each item's own
                    // IsReadingFromEquipment before the sub item's flag is cleared.
                    ActiveFlags();
                    this._ConfigurationAtomSubItemState.IsReadingFromEquipment = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                }

                this.IsSpin = false;

                return;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomOutputs)
            {
                if (response.Error)
                {
                    this.VisibilityConfigurationItemError = Visibility.Visible;
                    this.VisibilityConfigurationItem = Visibility.Collapsed;
                    this.MessageError = response.DataConfigurationItem.ErrorDescription;
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    this._ConfigurationAtomSubItemOutput.IsReadingFromEquipment = true;
                    this._ConfigurationAtomSubItemOutput.Name = response.DataConfigurationItem.DataOutput.Name;
                    this._ConfigurationAtomSubItemOutput.Period = response.DataConfigurationItem.DataOutput.Period;
                    this._ConfigurationAtomSubItemOutput.SemiPeriod = response.DataConfigurationItem.DataOutput.SemiPeriod;
                    // The gate value read from the equipment is cast to int before LoadLogicGate.
                    // Each of the four criteria is then loaded from its own memory, criterion and
                    // bit triple, in order.
                    this._ConfigurationAtomSubItemOutput.LoadLogicGate((int)response.DataConfigurationItem.DataOutput.Door);
                    this._ConfigurationAtomSubItemOutput.LoadFirstCriterion(response.DataConfigurationItem.DataOutput.FirstMemory, response.DataConfigurationItem.DataOutput.FirstCriterion, response.DataConfigurationItem.DataOutput.FirstBitCriterion);
                    this._ConfigurationAtomSubItemOutput.LoadSecondCriterion(response.DataConfigurationItem.DataOutput.SecondMemory, response.DataConfigurationItem.DataOutput.SecondCriterion, response.DataConfigurationItem.DataOutput.SecondBitCriterion);
                    this._ConfigurationAtomSubItemOutput.LoadThirdCriterion(response.DataConfigurationItem.DataOutput.ThirdMemory, response.DataConfigurationItem.DataOutput.ThirdCriterion, response.DataConfigurationItem.DataOutput.ThirdBitCriterion);
                    this._ConfigurationAtomSubItemOutput.LoadFourthCriterion(response.DataConfigurationItem.DataOutput.FourthMemory, response.DataConfigurationItem.DataOutput.FourthCriterion, response.DataConfigurationItem.DataOutput.FourthBitCriterion);
                    this._ConfigurationAtomSubItemOutput.IsReadingFromEquipment = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                }

                this.IsSpin = false;

                return;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDemand)
            {
                if (response.Error)
                {
                    this.VisibilityConfigurationItemError = Visibility.Visible;
                    this.VisibilityConfigurationItem = Visibility.Collapsed;
                    this.MessageError = response.DataConfigurationItem.ErrorDescription;
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    this._ConfigurationAtomSubItemDemand.IsReadingFromEquipment = true;
                    // DataList must be a List of object holding the level at index 0 and the time
                    // at index 1. Convert.ToByte throws OverflowException for a value outside 0 to
                    // 255, so each value must fit in one byte.
                    this._ConfigurationAtomSubItemDemand.LevelDemand = Convert.ToByte(((System.Collections.Generic.List<object>)response.DataConfigurationItem.Data.DataList)[0]);
                    this._ConfigurationAtomSubItemDemand.TimeDemand = Convert.ToByte(((System.Collections.Generic.List<object>)response.DataConfigurationItem.Data.DataList)[1]);
                    this._ConfigurationAtomSubItemDemand.IsReadingFromEquipment = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                }

                this.IsSpin = false;

                return;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3SerialAnalogNew)
            {
                if (response.Error)
                {
                    this.VisibilityConfigurationItemError = Visibility.Visible;
                    this.VisibilityConfigurationItem = Visibility.Collapsed;
                    this.MessageError = response.DataConfigurationItem.ErrorDescription;
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    // These two types fill the demand sub item only where there is one:
                    // LoadConfigurationSubItemViewModels creates it only for the demand type.
                    if (this._ConfigurationAtomSubItemDemand != null)
                    {
                        this._ConfigurationAtomSubItemDemand.IsReadingFromEquipment = true;
                        this._ConfigurationAtomSubItemDemand.LevelDemand = Convert.ToByte(((System.Collections.Generic.List<object>)response.DataConfigurationItem.Data.DataList)[0]);
                        this._ConfigurationAtomSubItemDemand.TimeDemand = Convert.ToByte(((System.Collections.Generic.List<object>)response.DataConfigurationItem.Data.DataList)[1]);
                        this._ConfigurationAtomSubItemDemand.IsReadingFromEquipment = false;
                    }
                    this.VisibilityConfigurationItem = Visibility.Visible;
                }

                this.IsSpin = false;

                return;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3TCPAnalogNew)
            {
                if (response.Error)
                {
                    this.VisibilityConfigurationItemError = Visibility.Visible;
                    this.VisibilityConfigurationItem = Visibility.Collapsed;
                    this.MessageError = response.DataConfigurationItem.ErrorDescription;
                    LoadConfigurationItemError(response.DataConfigurationItem.ErrorDescription);
                }
                else
                {
                    if (this._ConfigurationAtomSubItemDemand != null)
                    {
                        this._ConfigurationAtomSubItemDemand.IsReadingFromEquipment = true;
                        this._ConfigurationAtomSubItemDemand.LevelDemand = Convert.ToByte(((System.Collections.Generic.List<object>)response.DataConfigurationItem.Data.DataList)[0]);
                        this._ConfigurationAtomSubItemDemand.TimeDemand = Convert.ToByte(((System.Collections.Generic.List<object>)response.DataConfigurationItem.Data.DataList)[1]);
                        this._ConfigurationAtomSubItemDemand.IsReadingFromEquipment = false;
                    }
                    this.VisibilityConfigurationItem = Visibility.Visible;
                }

                // This last branch has no return of its own because the method ends here anyway. A
                // Type that matches none of the identifiers changes nothing, not even the spinner.
                this.IsSpin = false;
            }            
        }

        /// <summary>
        /// Writes the flags selected for up and down memory.
        /// </summary>
        public void WriteFlags()
        {
            // Rebuilds both masks from the state items' FlagUp and FlagDown values, the reverse of
            // ActiveFlags, and writes them back to the state sub item.
            uint maskUp = 0;
            uint maskDown = 0;

            //Flag UP
            BitArray _AuxiliarComparisonFlagUp = new BitArray(BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessF.MaskEventsUp).ToArray());
            //Flag DOWN
            BitArray _AuxiliarComparisonFlagDown = new BitArray(BitConverter.GetBytes(ConfigurationAtomSubItemStateBusinessF.MaskEventsDown).ToArray());

            maskUp = 0;
            maskDown = 0;

            // The BitArrays start from the current masks, so a bit with no state item at its
            // Position keeps its previous value, and only bits that have an item take the item's
            // flags.
            for (int i = 0; i < this._ConfigurationAtomSubItemState.StateItems.Count(); i++)
            {
                for (int j = 0; j < _AuxiliarComparisonFlagUp.Count; j++)
                {
                    if (_ConfigurationAtomSubItemState.StateItems[i].Position == j)
                    {
                        _AuxiliarComparisonFlagUp[j] = _ConfigurationAtomSubItemState.StateItems[i].FlagUp;
                        _AuxiliarComparisonFlagDown[j] = _ConfigurationAtomSubItemState.StateItems[i].FlagDown;
                    }
                }
            }

            // Each set bit i adds 2 to the power i. For example, bits 0 and 3 set in the up array
            // give maskUp 1 + 8 = 9, and an all-clear array gives 0.
            for (int i = 0; i < _AuxiliarComparisonFlagUp.Count; i++)
            {
                if (_AuxiliarComparisonFlagUp[i])
                    maskUp = maskUp + uint.Parse(Math.Pow(2, i).ToString());

                if (_AuxiliarComparisonFlagDown[i])
                    maskDown = maskDown + uint.Parse(Math.Pow(2, i).ToString());
            }

            // The rebuilt masks replace the sub item's values, so calling DataMaskEvent, which
            // runs this method, also updates MaskEventsUp and MaskEventsDown.
            ConfigurationAtomSubItemStateBusinessF.MaskEventsUp = maskUp;
            ConfigurationAtomSubItemStateBusinessF.MaskEventsDown = maskDown;
        }

        /// <summary>
        /// Sets the response write command in the complete Configuration item.
        /// </summary>
        /// <param name="response">Response of Command.</param>
        public void LoadWrite(CommandResponse response)
        {
            // Dispatches on the numeric Type. Case 1 touches the demand sub item, 2 the output, 3
            // the state, 4 the channel, 5 the name value, 8 the relay model, 9 the DNP3 list and
            // 10 the DNP3 analog list. Any other value changes nothing.
            switch (this.SelectedConfigurationAtomItem.Type)
            {
                case 1:
                    this.IsSpin = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                    this.VisibilityConfigurationItemError = Visibility.Collapsed;
                    this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
                    // Every case shows the item, hides the error panel and restores the idle
                    // message whether or not the write failed. The response error only decides
                    // whether the sub item's status is collapsed; after an error it is left as it
                    // was.
                    if (!response.Error)
                        this._ConfigurationAtomSubItemDemand.VisibilityStatus = Visibility.Collapsed;
                    break;

                case 2:
                    this.IsSpin = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                    this.VisibilityConfigurationItemError = Visibility.Collapsed;
                    this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
                    if (!response.Error)
                        this._ConfigurationAtomSubItemOutput.VisibilityStatus = Visibility.Collapsed;
                    break;

                case 3:
                    this.IsSpin = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                    this.VisibilityConfigurationItemError = Visibility.Collapsed;
                    this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
                    if (!response.Error)
                        this._ConfigurationAtomSubItemState.VisibilityStatus = Visibility.Collapsed;
                    break;

                case 4:
                    this.IsSpin = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                    this.VisibilityConfigurationItemError = Visibility.Collapsed;
                    this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
                    if (!response.Error)
                        this._ConfigurationAtomSubItemChannel.VisibilityStatus = Visibility.Collapsed;
                    break;

                case 5:
                    this.IsSpin = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                    this.VisibilityConfigurationItemError = Visibility.Collapsed;
                    this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
                    if (!response.Error)
                        this._ConfigurationAtomSubItemNameValue.VisibilityStatus = Visibility.Collapsed;
                    break;

                case 8:
                    this.IsSpin = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                    this.VisibilityConfigurationItemError = Visibility.Collapsed;
                    this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
                    if (!response.Error)
                        this._ConfigurationAtomSubItemRelayModel.VisibilityStatus = Visibility.Collapsed;
                    break;

                case 9:
                    this.IsSpin = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                    this.VisibilityConfigurationItemError = Visibility.Collapsed;
                    this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
                    if (!response.Error)
                        this._ConfigurationAtomItemListDNP3.VisibilityStatus = Visibility.Collapsed;
                    break;

                case 10:
                    this.IsSpin = false;
                    this.VisibilityConfigurationItem = Visibility.Visible;
                    this.VisibilityConfigurationItemError = Visibility.Collapsed;
                    this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
                    if (!response.Error)
                        this._ConfigurationAtomItemListDNP3Analog.VisibilityStatus = Visibility.Collapsed;
                    break;
            }
        }

        /// <summary>
        /// Loads the default configurations.
        /// </summary>
        public void LoadDefaultConfiguration()
        {
            // Ends the pending operation exactly as NotLoadDefaultConfiguration does, then resets
            // whichever sub item exists. Since only one is ever built, at most one of the calls
            // below runs.
            this.IsSpin = false;
            this.VisibilityConfigurationItem = Visibility.Visible;
            this.VisibilityConfigurationItemError = Visibility.Collapsed;
            this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;

            if (this._ConfigurationAtomSubItemOutput != null)
                this._ConfigurationAtomSubItemOutput.LoadDefault(); 

            if (this._ConfigurationAtomSubItemDemand != null)
                this._ConfigurationAtomSubItemDemand.LoadDefault();

            if (this._ConfigurationAtomSubItemState != null)
                this._ConfigurationAtomSubItemState.LoadDefault();

            if (this._ConfigurationAtomSubItemChannel != null)
                this._ConfigurationAtomSubItemChannel.LoadDefault();

            if (this._ConfigurationAtomSubItemNameValue != null)
                this._ConfigurationAtomSubItemNameValue.LoadDefault();

            // The DNP3 lists are not given defaults: they get NotLoadDefaultConfiguration instead.
            // The relay model sub item is not touched by this method at all.
            if (this._ConfigurationAtomItemListDNP3 != null)
                this._ConfigurationAtomItemListDNP3.NotLoadDefaultConfiguration();

            if (this._ConfigurationAtomItemListDNP3Analog != null)
                this._ConfigurationAtomItemListDNP3Analog.NotLoadDefaultConfiguration();
        }

        /// <summary>
        /// Do not load the default configurations.
        /// </summary>
        public void NotLoadDefaultConfiguration()
        {
            this.IsSpin = false;
            this.VisibilityConfigurationItem = Visibility.Visible;
            this.VisibilityConfigurationItemError = Visibility.Collapsed;
            this.MessageProgress = Resources.XamlWindowConfigurationsProgress1;
        }

        /// <summary>
        /// Imports an Atom configuration item.
        /// </summary>
        /// <param name="configurationAtomItemFileModel">Configuration atom item file model.</param>
        public void ImportConfigurationItem(ConfigurationAtomItemFileModel configurationAtomItemFileModel)
        {
            // Set before any section is examined, so even a file model with no matching section
            // marks the item as needing a reset.
            this.IsNeedReset = true;

            // Sections are tested in a fixed order: name value, demand, output, state, channel,
            // DNP3, DNP3 analog. Only the first non-null section is applied. The sub item it
            // writes to must exist, which means the item's type must match that section.
            if (configurationAtomItemFileModel.ConfigurationSubItemNameValue != null)
            {
                this._ConfigurationAtomSubItemNameValue.NameValue = configurationAtomItemFileModel.ConfigurationSubItemNameValue.NameValue;
                return;
            }

            if (configurationAtomItemFileModel.ConfigurationSubItemDemand != null)
            {
                this._ConfigurationAtomSubItemDemand.LevelDemand = configurationAtomItemFileModel.ConfigurationSubItemDemand.LevelDemand;
                this._ConfigurationAtomSubItemDemand.TimeDemand = configurationAtomItemFileModel.ConfigurationSubItemDemand.TimeDemand;
                return;
            }

            if (configurationAtomItemFileModel.ConfigurationSubItemOutput != null)
            {
                // The same sequence the equipment read of outputs uses, except that the file's
                // LogicGate is passed to LoadLogicGate without a cast.
                this._ConfigurationAtomSubItemOutput.Name = configurationAtomItemFileModel.ConfigurationSubItemOutput.Name;
                this._ConfigurationAtomSubItemOutput.Period = configurationAtomItemFileModel.ConfigurationSubItemOutput.Period;
                this._ConfigurationAtomSubItemOutput.SemiPeriod = configurationAtomItemFileModel.ConfigurationSubItemOutput.SemiPeriod;
                this._ConfigurationAtomSubItemOutput.LoadLogicGate(configurationAtomItemFileModel.ConfigurationSubItemOutput.LogicGate);
                this._ConfigurationAtomSubItemOutput.LoadFirstCriterion(configurationAtomItemFileModel.ConfigurationSubItemOutput.FirstMemory, configurationAtomItemFileModel.ConfigurationSubItemOutput.FirstCriterion, configurationAtomItemFileModel.ConfigurationSubItemOutput.FirstBitCriterion);
                this._ConfigurationAtomSubItemOutput.LoadSecondCriterion(configurationAtomItemFileModel.ConfigurationSubItemOutput.SecondMemory, configurationAtomItemFileModel.ConfigurationSubItemOutput.SecondCriterion, configurationAtomItemFileModel.ConfigurationSubItemOutput.SecondBitCriterion);
                this._ConfigurationAtomSubItemOutput.LoadThirdCriterion(configurationAtomItemFileModel.ConfigurationSubItemOutput.ThirdMemory, configurationAtomItemFileModel.ConfigurationSubItemOutput.ThirdCriterion, configurationAtomItemFileModel.ConfigurationSubItemOutput.ThirdBitCriterion);
                this._ConfigurationAtomSubItemOutput.LoadFourthCriterion(configurationAtomItemFileModel.ConfigurationSubItemOutput.FourthMemory, configurationAtomItemFileModel.ConfigurationSubItemOutput.FourthCriterion, configurationAtomItemFileModel.ConfigurationSubItemOutput.FourthBitCriterion);
                return;
            }

            if (configurationAtomItemFileModel.ConfigurationSubItemState != null)
            {
                // Unlike the other sections, the state import marks both the sub item and this
                // item as user updated and calls the sub item's ChangeStatus. ActiveFlags runs
                // last, so the state items' flags reflect the imported masks.
                this._ConfigurationAtomSubItemState.MaskEventsDown = configurationAtomItemFileModel.ConfigurationSubItemState.MaskEventsDown;
                this._ConfigurationAtomSubItemState.MaskEventsUp = configurationAtomItemFileModel.ConfigurationSubItemState.MaskEventsUp;
                this._ConfigurationAtomSubItemState.IsReadingFromEquipment = false;
                this._ConfigurationAtomSubItemState.UserUpdate = true;
                this.IsUserUpdated = true;
                this._ConfigurationAtomSubItemState.ChangeStatus();
                ActiveFlags();
                return;
            }

            if (configurationAtomItemFileModel.ConfigurationSubItemChannel != null)
            {
                this._ConfigurationAtomSubItemChannel.LoadCriterion(configurationAtomItemFileModel.ConfigurationSubItemChannel.Address, configurationAtomItemFileModel.ConfigurationSubItemChannel.Criterion, configurationAtomItemFileModel.ConfigurationSubItemChannel.BitCriterion);
                return;
            }

            if (configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3 != null)
            {
                // With an existing list, the entries are updated in place by index, so the file's
                // list must not be longer than the current one. With no list yet, the list is
                // built from the file model.
                if (this._ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessF != null)
                {
                    for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3.Count(); i++)
                    {
                        this._ConfigurationAtomItemListDNP3.ConfigurationAtomSubItemListDNP3BusinessF[i].LoadCriterionDNP3(configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].Address, configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].Criterion, configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3[i].BitCriterion);
                    }

                    return;
                }
                else
                {
                    this._ConfigurationAtomItemListDNP3.LoadConfigurationSubItemDNP3ViewModels(configurationAtomItemFileModel);
                    return;
                }
            }

            if (configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog != null)
            {
                // The same rule applies to analog measures: an existing list is updated pairwise
                // by index, otherwise it is built from the file model.
                if (this._ConfigurationAtomItemListDNP3Analog.ConfigurationAtomSubItemListDNP3AnalogBusinessF != null)
                {
                    for (int i = 0; i < configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog.Count(); i++)
                    {
                        this._ConfigurationAtomItemListDNP3Analog.ConfigurationAtomSubItemListDNP3AnalogBusinessF[i].LoadMeasureDNP3Analog(configurationAtomItemFileModel.ConfigurationAtomSubItemDNP3Analog[i].Index);
                    }
                    return;
                }
                else
                {
                    this._ConfigurationAtomItemListDNP3Analog.LoadConfigurationSubItemDNP3AnalogViewModels(configurationAtomItemFileModel);
                }
            }
        }

        /// <summary>
        /// Loads in the complete Configuration item the information about the error.
        /// </summary>
        /// <param name="error">Element which says about the error.</param>
        public void LoadConfigurationItemError(string error)
        {
            // Only stops the spinner and sets the message. Panel visibility is left to the caller;
            // LoadRead sets both panels before calling this method.
            this.IsSpin = false;
            this.MessageError = error;
        }

        /// <summary>
        /// Shows the item as in process.
        /// </summary>
        public void LoadProgress()
        {
            // Starts an operation: the spinner and the second progress message show while both
            // panels are collapsed, until LoadRead, LoadWrite or a default-load method ends it.
            this.IsSpin = true;
            this.MessageProgress = Resources.XamlWindowConfigurationsProgress2;
            this.VisibilityConfigurationItem = Visibility.Collapsed;
            this.VisibilityConfigurationItemError = Visibility.Collapsed;
        }

        /// <summary>
        /// Restores the status of the configuration item.
        /// </summary>
        public void RestoreStatus()
        {
            // Collapses the status of whichever of the name value, output, demand, state or
            // channel sub items exists. The relay model and both DNP3 lists are left as they are.
            if (this._ConfigurationAtomSubItemNameValue != null)
                this._ConfigurationAtomSubItemNameValue.VisibilityStatus = Visibility.Collapsed;

            if (this._ConfigurationAtomSubItemOutput != null)
                this._ConfigurationAtomSubItemOutput.VisibilityStatus = Visibility.Collapsed;

            if (this._ConfigurationAtomSubItemDemand != null)
                this._ConfigurationAtomSubItemDemand.VisibilityStatus = Visibility.Collapsed;

            if (this._ConfigurationAtomSubItemState != null)
                this._ConfigurationAtomSubItemState.VisibilityStatus = Visibility.Collapsed;

            if (this._ConfigurationAtomSubItemChannel != null)
                this._ConfigurationAtomSubItemChannel.VisibilityStatus = Visibility.Collapsed;
        }

        /// <summary>
        /// Creates the sub item view model for the type of the selected configuration atom item.
        /// </summary>
        private void LoadConfigurationSubItemViewModels()
        {
            //Output.
            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomOutputs)
            {
                // Output, channel and both DNP3 lists forward drop-down events as well as user
                // updates, and those drop-down events drive Fix. Demand, state, name value and
                // relay model forward only user updates.
                this._ConfigurationAtomSubItemOutput = new ConfigurationAtomSubItemOutputBusinessFViewModel(this._EquipmentData, SelectedConfigurationAtomItem, _Offline);
                this._ConfigurationAtomSubItemOutput.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
                this._ConfigurationAtomSubItemOutput.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItem_DropDownOpen;
                this._ConfigurationAtomSubItemOutput.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            //Demand.
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDemand)
            {
                this._ConfigurationAtomSubItemDemand = new ConfigurationAtomSubItemDemandBusinessFViewModel(SelectedConfigurationAtomItem, this._EquipmentData, _Offline);
                this._ConfigurationAtomSubItemDemand.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
            }
            //State.
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomMaskEvents)
            {
                // The state sub item takes the item's Position as its third argument where the
                // others take the offline flag.
                this._ConfigurationAtomSubItemState = new ConfigurationAtomSubItemStateBusinessFViewModel(SelectedConfigurationAtomItem, _EquipmentData, SelectedConfigurationAtomItem.Position);
                this._ConfigurationAtomSubItemState.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
            }
            //Channel.
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomChannels)
            {
                this._ConfigurationAtomSubItemChannel = new ConfigurationAtomSubItemChannelBusinessFViewModel(this._EquipmentData, SelectedConfigurationAtomItem, _Offline);
                this._ConfigurationAtomSubItemChannel.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
                this._ConfigurationAtomSubItemChannel.ConfigurationAtomSubItemDropDownOpen += ConfigurationSubItem_DropDownOpen;
                this._ConfigurationAtomSubItemChannel.ConfigurationAtomSubItemDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            //Name Value.
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomNameValue)
            {
                this._ConfigurationAtomSubItemNameValue = new ConfigurationAtomSubItemNameValueBusinessFViewModel(SelectedConfigurationAtomItem, this._EquipmentData, _Offline);
                this._ConfigurationAtomSubItemNameValue.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomRelayModel)
            {
                this._ConfigurationAtomSubItemRelayModel = new ConfigurationAtomSubItemRelayModelBusinessFViewModel(SelectedConfigurationAtomItem, this._EquipmentData, _Offline);
                this._ConfigurationAtomSubItemRelayModel.ConfigurationAtomSubItemItemUserUpdated += ConfigurationSubItem_UserUpdated;
            }
            //DNP3.
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3)
            {
                this._ConfigurationAtomItemListDNP3 = new ConfigurationAtomItemDNP3BusinessFViewModel(this._EquipmentData, SelectedConfigurationAtomItem, _Offline);
                this._ConfigurationAtomItemListDNP3.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
                this._ConfigurationAtomItemListDNP3.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
                this._ConfigurationAtomItemListDNP3.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog)
            {
                // An item whose Type matches none of these identifiers gets no sub item, so every
                // sub item field stays null and the type-specific members cannot be used.
                this._ConfigurationAtomItemListDNP3Analog = new ConfigurationAtomItemDNP3AnalogBusinessFViewModel(this._EquipmentData, SelectedConfigurationAtomItem, _Offline);
                this._ConfigurationAtomItemListDNP3Analog.ConfigurationAtomItemListUserUpdated += ConfigurationSubItem_UserUpdated;
                this._ConfigurationAtomItemListDNP3Analog.ConfigurationAtomItemListDropDownOpen += ConfigurationSubItem_DropDownOpen;
                this._ConfigurationAtomItemListDNP3Analog.ConfigurationAtomItemListDropDownClose += ConfigurationSubItem_DropDownClose;
            }
        }

        /// <summary>
        /// Close the configuration.
        /// </summary>
        void CloseConfiguration()
        {
            // Raises the close event with the item Id and false. Nothing else changes here: the
            // view model itself stays as it is.
            if (ConfigurationItemClose != null)
                ConfigurationItemClose(this, new ConfigurationAtomItemEventArgs(this.SelectedConfigurationAtomItem.Id, false));
        }

        /// <summary>
        /// A sub item is updated by the user.
        /// </summary>
        /// <param name="sender">Sender DOM object.</param>
        /// <param name="e">Event argument.</param>
        void ConfigurationSubItem_UserUpdated(object sender, EventArgs e)
        {
            // IsUserUpdated is set on every notification, even when the sub item's own update flag
            // turns out to be false.
            this.IsUserUpdated = true;

            if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomOutputs)
            {
                // The count is recomputed, not accumulated: it is 1 while the sub item's
                // UserUpdate is true and 0 otherwise.
                this._AmountUserUpdates = (this._ConfigurationAtomSubItemOutput.UserUpdate) ? 1 : 0;

                // Only the output type can raise IsNeedReset in this handler, and only to true; a
                // later update with UserUpdate false leaves it set.
                if (this._AmountUserUpdates > 0 && this._ConfigurationAtomSubItemOutput.IsNeedReset)
                {
                    this.IsNeedReset = true;
                }
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDemand)
            {
                this._AmountUserUpdates = (this._ConfigurationAtomSubItemDemand.UserUpdate) ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomMaskEvents)
            {
                this._AmountUserUpdates = (this._ConfigurationAtomSubItemState.UserUpdate) ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomChannels)
            {
                this._AmountUserUpdates = (this._ConfigurationAtomSubItemChannel.UserUpdate) ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomNameValue)
            {
                this._AmountUserUpdates = (this._ConfigurationAtomSubItemNameValue.UserUpdate) ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomRelayModel)
            {
                this._AmountUserUpdates = (this._ConfigurationAtomSubItemRelayModel.UserUpdate) ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3)
            {
                this._AmountUserUpdates = (this._ConfigurationAtomItemListDNP3.UserUpdated) ? 1 : 0;
            }
            else if (SelectedConfigurationAtomItem.Type.ToString() == General.IdentifierConfigurationAtomDNP3Analog)
            {
                this._AmountUserUpdates = (this._ConfigurationAtomItemListDNP3Analog.UserUpdated) ? 1 : 0;
            }

            // The event is forwarded with this view model as the sender and the sub item's
            // original arguments.
            if (this.ConfigurationItemUserUpdated != null)
                this.ConfigurationItemUserUpdated(this, e);
        }

        /// <summary>
        /// Open a drop down.
        /// </summary>
        /// <param name="sender">Sender DOM object.</param>
        /// <param name="e">Event argument.</param>
        void ConfigurationSubItem_DropDownOpen(object sender, EventArgs e)
        {
            // Fix stays false while a drop down is open; the close handler sets it back to true.
            // Both forward the event with this view model as the sender.
            this.Fix = false;

            if (this.ConfigurationItemDropDownOpen != null)
                this.ConfigurationItemDropDownOpen(this, e);
        }

        /// <summary>
        /// Close a drop down.
        /// </summary>
        /// <param name="sender">Sender DOM object.</param>
        /// <param name="e">Event argument.</param>
        void ConfigurationSubItem_DropDownClose(object sender, EventArgs e)
        {
            this.Fix = true;

            if (this.ConfigurationItemDropDownClose != null)
                this.ConfigurationItemDropDownClose(this, e);
        }
    }
}
