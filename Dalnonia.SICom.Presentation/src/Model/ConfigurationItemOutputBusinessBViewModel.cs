/*
 * Backs the editor for one output entry that combines up to four state bits through a logic gate
 * and a sub-gate, with a pulse time. It keeps two records in step: a GUID-based template output,
 * and the numeric entry at _ConfigurationItem.Position inside the file item whose Criterion
 * matches the item's configuration. InitData must run once before any edit. LoadStates builds the
 * state list and finds that file item; the four LoadXState methods restore the selections;
 * LoadLogicDoors and LoadTimePulse restore gate and pulse; then LoadedItem fires. Restoration
 * follows _IndependentFile: when true, selections come from template GUIDs, otherwise from RAM
 * addresses and bit numbers in the file item. After loading, each bound setter writes its change
 * into both records and raises ChangedItem.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;

namespace Dalnonia.SICom.Presentation.Model
{
    /// <summary>
    /// Four parallel slots (First to Fourth) each hold a selected state and a selected bit item of
    /// that state. Their numeric values land in FirstState/FirstStateItem through
    /// FourthState/FourthStateItem of the BusinessB entry indexed by _ConfigurationItem.Position,
    /// and their GUIDs land in StateOne/StateOneItem through StateFour/StateFourItem of the
    /// template.
    /// </summary>
    public class ConfigurationItemOutputBusinessBViewModel : ViewModelBase
    {
        /// <summary>
        /// Supplies States, LogicGates and SubLogicGates. LoadStates writes RamAddressLow and
        /// RamAddressHigh onto its State objects when memory addresses were given, so the address
        /// lookups later in this class see those values.
        /// </summary>
        private EquipmentData _EquipmentData;
        /// <summary>
        /// Its Position indexes ConfigurationFileItemOutputBusinessBModels, and its
        /// Configuration.Criterion selects the file item this view model edits.
        /// </summary>
        private ConfigurationItem _ConfigurationItem;
        /// <summary>
        /// GUID-based record of the selections; every setter writes into it whether or not the file
        /// item was found.
        /// </summary>
        private ConfigurationFileItemTemplateOutput _ConfigurationFileItemTemplateOutput;
        private ConfigurationFileModel _ConfigurationFileModel;
        /// <summary>
        /// True restores selections from the template GUIDs; false restores them from the numeric
        /// values stored in the file item.
        /// </summary>
        private bool _IndependentFile;
        /// <summary>
        /// Set only in LoadStates. Every write to the BusinessB entry goes through this field, so
        /// LoadStates must run before any state, item, gate or pulse setter.
        /// </summary>
        private ConfigurationFileItemModel _ConfigurationFileItemModel;

        /// <summary>
        /// Built by LoadStates with the NA model as its first entry; the LoadXState methods use
        /// that entry as their fallback.
        /// </summary>
        private List<ConfigurationStateModel> _States;
        /// <summary>
        /// Each slot's state is kept independently; CheckAllStates reads all four, so all four must
        /// be non-null once any state setter runs.
        /// </summary>
        private ConfigurationStateModel _SelectedFirstConfigurationStateModel;
        private ConfigurationStateModel _SelectedSecondConfigurationStateModel;
        private ConfigurationStateModel _SelectedThirdConfigurationStateModel;
        private ConfigurationStateModel _SelectedFourthConfigurationStateModel;

        /// <summary>
        /// Each collection is the StateItemModels of the slot's selected state, reloaded whenever
        /// that state changes.
        /// </summary>
        private ObservableCollection<ConfigurationStateItemModel> _FirstStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _SecondStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _ThirdStateItems;
        private ObservableCollection<ConfigurationStateItemModel> _FourthStateItems;
        private ConfigurationStateItemModel _SelectedFirstConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedSecondConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedThirdConfigurationStateItemModel;
        private ConfigurationStateItemModel _SelectedFourthConfigurationStateItemModel;

        /// <summary>
        /// Index 0 of both gate lists is an NA entry with Value 0, which the gate setter and all
        /// fallbacks rely on.
        /// </summary>
        private List<LogicDoorModel> _LogicDoors;
        private List<LogicDoorModel> _SubLogicDoors;
        /// <summary>
        /// One result for every (gate, sub-gate) pair; its Value is the number stored as
        /// LogicDoorType in the file item.
        /// </summary>
        private List<LogicDoorResultModel> _LogicDoorResults;
        private LogicDoorModel _SelectedLogicDoor;
        private LogicDoorModel _SelectedSubLogicDoor;
        private ushort _TimePulse;
        private bool _IsEnabledTimePulse;

        /// <summary>
        /// Null when the first constructor is used; in that case LoadStates builds state models
        /// without addresses and leaves the State addresses untouched.
        /// </summary>
        private List<ConfigurationItemMemoryModel> _MemoryAddresses;

        /// <summary>
        /// All four start collapsed; InitData makes only the right title and the output combination
        /// line visible.
        /// </summary>
        private Visibility _VisibilityItemText = Visibility.Collapsed;
        private Visibility _VisibilityItemOutputPL = Visibility.Collapsed;
        private Visibility _VisisbilityTitleLeft = Visibility.Collapsed;
        private Visibility _VisisbilityTitleRight = Visibility.Collapsed;

        /// <summary>
        /// Stores the inputs only; nothing is loaded until InitData, and IsLoaded stays false until
        /// then.
        /// </summary>
        public ConfigurationItemOutputBusinessBViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput, bool independentFile)
        {
            this.IsLoaded = false;

            this._ConfigurationItem = configurationItem;
            this._ConfigurationFileModel = configurationFileModel;
            this._ConfigurationFileItemTemplateOutput = configurationFileItemTemplateOutput;
            this._EquipmentData = equipmentData;
            this._IndependentFile = independentFile;
        }

        /// <summary>
        /// Same as the other constructor, but also keeps memory addresses that LoadStates uses to
        /// set each state's low and high RAM address.
        /// </summary>
        public ConfigurationItemOutputBusinessBViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, List<ConfigurationItemMemoryModel> addresses, ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput, bool independentFile)
        {
            this.IsLoaded = false;

            this._ConfigurationItem = configurationItem;
            this._ConfigurationFileModel = configurationFileModel;
            this._ConfigurationFileItemTemplateOutput = configurationFileItemTemplateOutput;
            this._EquipmentData = equipmentData;

            this._MemoryAddresses = addresses;
            this._IndependentFile = independentFile;
        }

        /// <summary>
        /// Evento para visualizar un item de configuración
        /// </summary>
        public event EventHandler LoadedItem;
        /// <summary>
        /// Evento para indicar que se a modificado el contenido de la linea
        /// </summary>
        public event EventHandler ChangedItem;
        /// <summary>
        /// Shared by all ten IsDropDown flags, so a handler cannot tell which dropdown opened or
        /// closed from the event alone.
        /// </summary>
        public event EventHandler DropDownOpen;
        public event EventHandler DropDownClose;

        /// <summary>
        /// Visibilidad del texto en el lado izquierdo
        /// </summary>
        public Visibility VisisbilityTitleLeft
        {
            // Never set in this class, so it stays Collapsed unless a caller changes it.
            get { return _VisisbilityTitleLeft; }
            set
            {
                _VisisbilityTitleLeft = value;
                RaisePropertyChanged("VisisbilityTitleLeft");
            }
        }

        /// <summary>
        /// Visibilidad del texto en el lado derecho
        /// </summary>
        public Visibility VisisbilityTitleRight
        {
            get { return _VisisbilityTitleRight; }
            set
            {
                // InitData sets this to Visible.
                _VisisbilityTitleRight = value;
                RaisePropertyChanged("VisisbilityTitleRight");
            }
        }

        /// <summary>
        /// Habilitar o deshabilitar el texto del item
        /// </summary>
        public Visibility VisibilityItemText
        {
            get { return _VisibilityItemText; }
            set
            {
                // Never set in this class, so it stays Collapsed unless a caller changes it.
                _VisibilityItemText = value;
                RaisePropertyChanged("VisibilityItemText");
            }
        }

        /// <summary>
        /// Habilitar o deshabilitar la línea de combinación de salidas
        /// </summary>
        public Visibility VisibilityItemOutputPL
        {
            get { return _VisibilityItemOutputPL; }
            set
            {
                // InitData sets this to Visible.
                _VisibilityItemOutputPL = value;
                RaisePropertyChanged("VisibilityItemOutputPL");
            }
        }

        /// <summary>
        /// Habilitar o deshabilitar el tiempo de pulso
        /// </summary>
        public bool IsEnabledTimePulse
        {
            get { return _IsEnabledTimePulse; }
            set
            {
                // Driven by the sub-gate setter from the chosen sub-gate's TimeEnabled flag.
                _IsEnabledTimePulse = value;
                RaisePropertyChanged("IsEnabledTimePulse");
            }
        }

        /// <summary>
        /// Identificador del item
        /// </summary>
        public int Id
        {
            // Read straight from the configuration item; not cached.
            get { return _ConfigurationItem.Id; }
        }

        /// <summary>
        /// Nombre del item
        /// </summary>
        public string ItemName
        {
            get { return _ConfigurationItem.Name; }
        }

        /// <summary>
        /// Nombre traducido del item
        /// </summary>
        public string TranslatedName
        {
            // Passes through the entity's NameTranlated, which is also the name used for the state
            // models.
            get { return _ConfigurationItem.NameTranlated; }
        }

        /// <summary>
        /// Si se cargo los datos iniciales del item
        /// </summary>
        public bool IsLoaded { get; set; }

        /// <summary>
        /// Colección de estados
        /// </summary>
        public List<ConfigurationStateModel> States
        {
            get { return _States; }
            set
            {
                // Replaces the list reference; LoadStates fills the field directly and raises the
                // notification itself.
                _States = value;
                RaisePropertyChanged("States");
            }
        }

        /// <summary>
        /// Colección de puertas
        /// </summary>
        public List<LogicDoorModel> LogicDoors
        {
            get { return _LogicDoors; }
            set
            {
                // LoadLogicDoors fills the field directly; replacing it here does not rebuild
                // _LogicDoorResults.
                _LogicDoors = value;
                RaisePropertyChanged("LogicDoors");
            }
        }

        /// <summary>
        /// Colección de sub puertas
        /// </summary>
        public List<LogicDoorModel> SubLogicDoors
        {
            get { return _SubLogicDoors; }
            set
            {
                _SubLogicDoors = value;
                RaisePropertyChanged("SubLogicDoors");
            }
        }

        /// <summary>
        /// Estado seleccionado de la primera combinación de salidas
        /// </summary>
        public ConfigurationStateModel SelectedFirstState
        {
            get { return _SelectedFirstConfigurationStateModel; }
            set
            {
                // Steps run in order: store the state, write its GUID to the template, notify,
                // then UpdateFirstState. UpdateFirstState reloads the items, picks the first one
                // and writes the low address. CheckAllStates may then reset the gate to NA, and
                // ChangedItem fires last. UpdateFirstState reads the field, so it must be assigned
                // first; value must not be null.
                _SelectedFirstConfigurationStateModel = value;
                _ConfigurationFileItemTemplateOutput.StateOne = value.StateGuid;
                this.RaisePropertyChanged("SelectedFirstState");
                this.UpdateFirstState();
                this.CheckAllStates();
                if (this.ChangedItem != null) { this.ChangedItem(this, new EventArgs()); }
            }
        }

        /// <summary>
        /// Estado seleccionado de la segunda combinación de salidas
        /// </summary>
        public ConfigurationStateModel SelectedSecondState
        {
            get { return _SelectedSecondConfigurationStateModel; }
            set
            {
                // Same sequence as the first slot, writing StateTwo and the second slot's values.
                _SelectedSecondConfigurationStateModel = value;
                _ConfigurationFileItemTemplateOutput.StateTwo = value.StateGuid;
                this.RaisePropertyChanged("SelectedSecondState");
                this.UpdateSecondState();
                this.CheckAllStates();
                if (this.ChangedItem != null) { this.ChangedItem(this, new EventArgs()); }
            }
        }

        /// <summary>
        /// Estado seleccionado de la tercera combinación de salidas
        /// </summary>
        public ConfigurationStateModel SelectedThirdState
        {
            get { return _SelectedThirdConfigurationStateModel; }
            set
            {
                // Same sequence as the first slot, writing StateThree and the third slot's values.
                _SelectedThirdConfigurationStateModel = value;
                _ConfigurationFileItemTemplateOutput.StateThree = value.StateGuid;
                this.RaisePropertyChanged("SelectedThirdState");
                this.UpdateThirdState();
                this.CheckAllStates();
                if (this.ChangedItem != null) { this.ChangedItem(this, new EventArgs()); }
            }
        }

        /// <summary>
        /// Estado seleccionado de la cuarta combinación de salidas
        /// </summary>
        public ConfigurationStateModel SelectedFourthState
        {
            get { return _SelectedFourthConfigurationStateModel; }
            set
            {
                // Same sequence as the first slot, writing StateFour and the fourth slot's values.
                _SelectedFourthConfigurationStateModel = value;
                _ConfigurationFileItemTemplateOutput.StateFour = value.StateGuid;
                this.RaisePropertyChanged("SelectedFourthState");
                this.UpdateFourthState();
                this.CheckAllStates();
                if (this.ChangedItem != null) { this.ChangedItem(this, new EventArgs()); }
            }
        }

        /// <summary>
        /// Colección de items de estados de la primera combinación de salidas
        /// </summary>
        public ObservableCollection<ConfigurationStateItemModel> FirstStateItems
        {
            get { return _FirstStateItems; }
            set
            {
                // Replaces the whole collection; the load and update methods assign the field
                // directly and raise this name themselves.
                _FirstStateItems = value;
                this.RaisePropertyChanged("FirstStateItems");
            }
        }

        /// <summary>
        /// Colección de items de estados de la segunda combinación de salidas
        /// </summary>
        public ObservableCollection<ConfigurationStateItemModel> SecondStateItems
        {
            get { return _SecondStateItems; }
            set
            {
                _SecondStateItems = value;
                this.RaisePropertyChanged("SecondStateItems");
            }
        }

        /// <summary>
        /// Colección de items de estados de la tercera combinación de salidas
        /// </summary>
        public ObservableCollection<ConfigurationStateItemModel> ThirdStateItems
        {
            get { return _ThirdStateItems; }
            set
            {
                _ThirdStateItems = value;
                this.RaisePropertyChanged("ThirdStateItems");
            }
        }

        /// <summary>
        /// Colección de items de estados de la cuarta combinación de salidas
        /// </summary>
        public ObservableCollection<ConfigurationStateItemModel> FourthStateItems
        {
            get { return _FourthStateItems; }
            set
            {
                _FourthStateItems = value;
                this.RaisePropertyChanged("FourthStateItems");
            }
        }

        /// <summary>
        /// Items de estado seleccionado de la primera combinación
        /// </summary>
        public ConfigurationStateItemModel SelectedFirstStateItem
        {
            get { return _SelectedFirstConfigurationStateItemModel; }
            set
            {
                // A null value is ignored entirely. When a lookup in the load methods finds no
                // item, or a binding clears the selection, the previous item and stored numbers
                // stay as they were.
                if (value != null)
                {
                    _SelectedFirstConfigurationStateItemModel = value;
                    this.RaisePropertyChanged("SelectedFirstStateItem");
                    // An item with a Position writes its Bit and an address. One without a
                    // Position stores item 0 and clears the template item GUID.
                    if (value.Position != null)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FirstStateItem = (ushort)value.Bit;
                        // Positions 0 to 15 belong to the low word and 16 and above to the high
                        // word. With a state at address 100, a Position of 5 stores 100, and a
                        // Position of 18 stores RamAddressHigh, which LoadStates set to 102.
                        if (value.Position > 15)
                        {
                            // Uses the state model already selected for this slot, so the state
                            // must be chosen before its item.
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FirstState = (ushort)_SelectedFirstConfigurationStateModel.SelectedState.RamAddressHigh;
                        }
                        else
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FirstState = (ushort)_SelectedFirstConfigurationStateModel.SelectedState.RamAddressLow;
                        }

                        _ConfigurationFileItemTemplateOutput.StateOneItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FirstStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateOneItem = null;
                    }

                    // Fires for both branches, including during InitData, since the load methods
                    // assign the item through this property.
                    if (this.ChangedItem != null) { this.ChangedItem(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Items de estado seleccionado de la segunda combinación
        /// </summary>
        public ConfigurationStateItemModel SelectedSecondStateItem
        {
            get { return _SelectedSecondConfigurationStateItemModel; }
            set
            {
                // Same rules as the first slot: null is ignored, and Position above 15 selects the
                // high address.
                if (value != null)
                {
                    _SelectedSecondConfigurationStateItemModel = value;
                    this.RaisePropertyChanged("SelectedSecondStateItem");
                    if (value.Position != null)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].SecondStateItem = (ushort)value.Bit;
                        if (value.Position > 15)
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].SecondState = (ushort)_SelectedSecondConfigurationStateModel.SelectedState.RamAddressHigh;
                        }
                        else
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].SecondState = (ushort)_SelectedSecondConfigurationStateModel.SelectedState.RamAddressLow;
                        }

                        _ConfigurationFileItemTemplateOutput.StateTwoItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].SecondStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateTwoItem = null;
                    }

                    if (this.ChangedItem != null) { this.ChangedItem(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Items de estado seleccionado de la tercera combinación
        /// </summary>
        public ConfigurationStateItemModel SelectedThirdStateItem
        {
            get { return _SelectedThirdConfigurationStateItemModel; }
            set
            {
                // Same rules as the first slot: null is ignored, and Position above 15 selects the
                // high address.
                if (value != null)
                {
                    _SelectedThirdConfigurationStateItemModel = value;
                    this.RaisePropertyChanged("SelectedThirdStateItem");
                    if (value.Position != null)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].ThirdStateItem = (ushort)value.Bit;
                        if (value.Position > 15)
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].ThirdState = (ushort)_SelectedThirdConfigurationStateModel.SelectedState.RamAddressHigh;
                        }
                        else
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].ThirdState = (ushort)_SelectedThirdConfigurationStateModel.SelectedState.RamAddressLow;
                        }

                        _ConfigurationFileItemTemplateOutput.StateThreeItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].ThirdStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateThreeItem = null;
                    }

                    if (this.ChangedItem != null) { this.ChangedItem(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Items de estado seleccionado de la cuarta combinación
        /// </summary>
        public ConfigurationStateItemModel SelectedFourthStateItem
        {
            get { return _SelectedFourthConfigurationStateItemModel; }
            set
            {
                // Same rules as the first slot: null is ignored, and Position above 15 selects the
                // high address.
                if (value != null)
                {
                    _SelectedFourthConfigurationStateItemModel = value;
                    this.RaisePropertyChanged("SelectedFourthStateItem");
                    if (value.Position != null)
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FourthStateItem = (ushort)value.Bit;
                        if (value.Position > 15)
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FourthState = (ushort)_SelectedFourthConfigurationStateModel.SelectedState.RamAddressHigh;
                        }
                        else
                        {
                            _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FourthState = (ushort)_SelectedFourthConfigurationStateModel.SelectedState.RamAddressLow;
                        }

                        _ConfigurationFileItemTemplateOutput.StateFourItem = value.StateItemGuid;
                    }
                    else
                    {
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FourthStateItem = 0;
                        _ConfigurationFileItemTemplateOutput.StateFourItem = null;
                    }

                    if (this.ChangedItem != null) { this.ChangedItem(this, new EventArgs()); }
                }
            }
        }

        /// <summary>
        /// Puerta Lógica seleccionada
        /// </summary>
        public LogicDoorModel SelectedLogicDoor
        {
            get { return _SelectedLogicDoor; }
            set
            {
                // The field is stored even for null, but a null value skips the template write,
                // the notification and ChangedItem.
                _SelectedLogicDoor = value;
                if (value != null)
                {
                    _ConfigurationFileItemTemplateOutput.LogicGate = value.LogicDoorGuid;
                    this.RaisePropertyChanged("SelectedLogicDoor");
                    // The stored type depends on both gate and sub-gate, so the result is looked
                    // up with the current sub-gate. LoadLogicDoors assigns _SelectedSubLogicDoor
                    // before this setter first runs. The first result with matching Operation and
                    // SubOperation values wins.
                    LogicDoorResultModel matchResult = _LogicDoorResults.Where(x => x.Operation.Value == value.Value).Where(x => x.SubOperation.Value == _SelectedSubLogicDoor.Value).FirstOrDefault();
                    // The template write above happens even when no file item was found; only the
                    // numeric type is skipped.
                    if (_ConfigurationFileItemModel != null)
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].LogicDoorType = (ushort)matchResult.Value;

                    // Value 0 is the NA gate; it forces the sub-gate back to its NA entry. That
                    // runs the sub-gate setter, which rewrites LogicDoorType and
                    // IsEnabledTimePulse for the new pair.
                    if (value.Value == 0)
                    {
                        this.SelectedSubLogicDoor = this._SubLogicDoors.FirstOrDefault();
                    }
                    if (this.ChangedItem != null) { this.ChangedItem(this, new EventArgs()); }
                }
            }
        }
        /// <summary>
        /// Sub Puerta Lológica seleccionada
        /// </summary>
        public LogicDoorModel SelectedSubLogicDoor
        {
            get { return _SelectedSubLogicDoor; }
            set
            {
                // As with the gate, the field is stored even for null, but nothing else runs.
                _SelectedSubLogicDoor = value;
                if (value != null)
                {
                    this.RaisePropertyChanged("SelectedSubLogicDoor");
                    _ConfigurationFileItemTemplateOutput.SubLogicGate = value.LogicDoorGuid;
                    // The pulse time field follows the sub-gate; TimePulse itself is not changed
                    // here.
                    this.IsEnabledTimePulse = value.TimeEnabled;
                    // Mirrors the gate setter: the pair is formed from the current gate and the
                    // new sub-gate, so _SelectedLogicDoor must already be set.
                    LogicDoorResultModel matchResult = _LogicDoorResults.Where(x => x.Operation.Value == _SelectedLogicDoor.Value).Where(x => x.SubOperation.Value == value.Value).FirstOrDefault();
                    if (_ConfigurationFileItemModel != null)
                        _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].LogicDoorType = (ushort)matchResult.Value;
                    if (this.ChangedItem != null) { this.ChangedItem(this, new EventArgs()); }
                }
            }
        }
        /// <summary>
        /// Tiempo de pulso
        /// </summary>
        public virtual ushort TimePulse
        {
            get { return _TimePulse; }
            set
            {
                // Writes the value to both the file item, when one was found, and the template,
                // then raises ChangedItem; LoadTimePulse uses this setter, so loading also writes
                // back.
                _TimePulse = value;
                this.RaisePropertyChanged("TimePulse");
                if (_ConfigurationFileItemModel != null)
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].TimePulse = value;
                _ConfigurationFileItemTemplateOutput.TimePulse = value;
                if (this.ChangedItem != null) { this.ChangedItem(this, new EventArgs()); }
            }
        }

        /// <summary>
        /// Starts true and only raises PropertyChanged; nothing in this class reads it.
        /// </summary>
        private bool _Fix = true;
        public bool Fix { get { return _Fix; } set { _Fix = value; this.RaisePropertyChanged("Fix"); } }


        private bool _IsDropDownFirst;
        public bool IsDropDownFirst
        {
            get { return _IsDropDownFirst; }
            set
            {
                // Each IsDropDown flag raises DropDownOpen when set true and DropDownClose when
                // set false. It fires on every assignment, even if the value did not change.
                _IsDropDownFirst = value;
                this.RaisePropertyChanged("IsDropDownFirst");
                if (value)
                {
                    if (this.DropDownOpen != null) { this.DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (this.DropDownClose != null) { this.DropDownClose(this, new EventArgs()); }
                }
            }
        }

        private bool _IsDropDownSecond;
        public bool IsDropDownSecond
        {
            get { return _IsDropDownSecond; }
            set
            {
                // Same behavior as IsDropDownFirst.
                _IsDropDownSecond = value;
                this.RaisePropertyChanged("IsDropDownSecond");
                if (value)
                {
                    if (this.DropDownOpen != null) { this.DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (this.DropDownClose != null) { this.DropDownClose(this, new EventArgs()); }
                }
            }
        }

        private bool _IsDropDownThird;
        public bool IsDropDownThird
        {
            get { return _IsDropDownThird; }
            set
            {
                _IsDropDownThird = value;
                this.RaisePropertyChanged("IsDropDownThird");
                if (value)
                {
                    if (this.DropDownOpen != null) { this.DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (this.DropDownClose != null) { this.DropDownClose(this, new EventArgs()); }
                }
            }
        }

        private bool _IsDropDownFourth;
        public bool IsDropDownFourth
        {
            get { return _IsDropDownFourth; }
            set
            {
                _IsDropDownFourth = value;
                this.RaisePropertyChanged("IsDropDownFourth");
                if (value)
                {
                    if (this.DropDownOpen != null) { this.DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (this.DropDownClose != null) { this.DropDownClose(this, new EventArgs()); }
                }
            }
        }

        private bool _IsDropDownFirstItem;
        public bool IsDropDownFirstItem
        {
            get { return _IsDropDownFirstItem; }
            set
            {
                // The four item dropdown flags behave the same way, sharing the same two events.
                _IsDropDownFirstItem = value;
                this.RaisePropertyChanged("IsDropDownFirstItem");
                if (value)
                {
                    if (this.DropDownOpen != null) { this.DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (this.DropDownClose != null) { this.DropDownClose(this, new EventArgs()); }
                }
            }
        }

        private bool _IsDropDownSecondItem;
        public bool IsDropDownSecondItem
        {
            get { return _IsDropDownSecondItem; }
            set
            {
                _IsDropDownSecondItem = value;
                this.RaisePropertyChanged("IsDropDownSecondItem");
                if (value)
                {
                    if (this.DropDownOpen != null) { this.DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (this.DropDownClose != null) { this.DropDownClose(this, new EventArgs()); }
                }
            }
        }

        private bool _IsDropDownThirdItem;
        public bool IsDropDownThirdItem
        {
            get { return _IsDropDownThirdItem; }
            set
            {
                _IsDropDownThirdItem = value;
                this.RaisePropertyChanged("IsDropDownThirdItem");
                if (value)
                {
                    if (this.DropDownOpen != null) { this.DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (this.DropDownClose != null) { this.DropDownClose(this, new EventArgs()); }
                }
            }
        }

        private bool _IsDropDownFourthItem;
        public bool IsDropDownFourthItem
        {
            get { return _IsDropDownFourthItem; }
            set
            {
                _IsDropDownFourthItem = value;
                this.RaisePropertyChanged("IsDropDownFourthItem");
                if (value)
                {
                    if (this.DropDownOpen != null) { this.DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (this.DropDownClose != null) { this.DropDownClose(this, new EventArgs()); }
                }
            }
        }

        private bool _IsDropDownLogicDoor;
        public bool IsDropDownLogicDoor
        {
            get { return _IsDropDownLogicDoor; }
            set
            {
                // The gate and sub-gate dropdown flags also share DropDownOpen and DropDownClose.
                _IsDropDownLogicDoor = value;
                this.RaisePropertyChanged("IsDropDownLogicDoor");
                if (value)
                {
                    if (this.DropDownOpen != null) { this.DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (this.DropDownClose != null) { this.DropDownClose(this, new EventArgs()); }
                }
            }
        }

        private bool _IsDropDownSubLogicDoor;
        public bool IsDropDownSubLogicDoor
        {
            get { return _IsDropDownSubLogicDoor; }
            set
            {
                _IsDropDownSubLogicDoor = value;
                this.RaisePropertyChanged("IsDropDownSubLogicDoor");
                if (value)
                {
                    if (this.DropDownOpen != null) { this.DropDownOpen(this, new EventArgs()); }
                }
                else
                {
                    if (this.DropDownClose != null) { this.DropDownClose(this, new EventArgs()); }
                }
            }
        }

        #region Load Common Data

        /// <summary>
        /// Inicializar los datos
        /// </summary>
        public void InitData()
        {
            // Order matters. LoadStates sets _ConfigurationFileItemModel, which LoadLogicDoors
            // (independent branch) and every setter write through. LoadLogicDoors must finish
            // before a state setter can call CheckAllStates, which needs _LogicDoors.
            this.LoadStates();
            this.LoadLogicDoors();
            this.LoadTimePulse();

            // Only the right title and the output combination line are shown; the left title and
            // item text keep their collapsed defaults.
            this.VisisbilityTitleRight = Visibility.Visible;
            this.VisibilityItemOutputPL = Visibility.Visible;
            // Set before LoadedItem so handlers see the item as loaded; ChangedItem has already
            // fired several times during the loads above.
            this.IsLoaded = true;

            if (this.LoadedItem != null) { this.LoadedItem(this, new EventArgs()); }
        }

        /// <summary>
        /// Cargar las lalistas de estados
        /// </summary>
        private void LoadStates()
        {
            // Rebuilt from scratch on each call, with NA first so it becomes the default fallback
            // for every slot.
            this._States = new List<ConfigurationStateModel>();
            if (_MemoryAddresses == null)
            {
                // Without memory addresses the models use the four-argument constructor; the NA
                // model has no id and no GUID.
                this._States.Add(new ConfigurationStateModel(Resources.IdentifierNA, null, this._EquipmentData, null));
            }
            else
            {
                this._States.Add(new ConfigurationStateModel(Resources.IdentifierNA, null, this._EquipmentData, _MemoryAddresses, null));
            }

            // One pass over the equipment states, adding models in their original order after the
            // NA entry.
            foreach (State item in this._EquipmentData.States)
            {
                // Looks for an existing model with the same Name, so a repeated state name is not
                // added twice.
                ConfigurationStateModel match = this._States.Where(x => x.Name == item.Name).FirstOrDefault();

                if (_MemoryAddresses != null)
                {
                    // The memory entry is matched by the state's Id; when none matches, the state
                    // keeps whatever addresses it already had.
                    ConfigurationItemMemoryModel address = this._MemoryAddresses.Where(x => x.Id == item.Id).FirstOrDefault();
                    if (address != null)
                    {
                        item.RamAddressLow = address.Address;
                        // The high word sits two address units above the low word: an address of
                        // 100 gives RamAddressLow 100 and RamAddressHigh 102. This runs before the
                        // duplicate check, so addresses are set even for states that are not
                        // added.
                        item.RamAddressHigh = address.Address + 2;
                    }

                    if (match == null)
                    {
                        // Models carry the translated name; the LoadXState methods find them by
                        // NameTranlated for this reason.
                        this._States.Add(new ConfigurationStateModel(item.NameTranlated, item.Id, this._EquipmentData, _MemoryAddresses, item.Guid));
                    }
                }
                else
                {
                    if (match == null)
                    {
                        this._States.Add(new ConfigurationStateModel(item.NameTranlated, item.Id, this._EquipmentData, item.Guid));
                    }
                }
            }
            // The field was filled directly, so this is the only notification for the new list.
            this.RaisePropertyChanged("States");

            // The first file item whose Criterion equals this item's configuration Criterion;
            // every setter writes through it.
            _ConfigurationFileItemModel = _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();

            // With no matching file item, no slot is restored and the four state selections stay
            // null.
            if (_ConfigurationFileItemModel != null)
            {
                this.LoadFirstState(_ConfigurationFileItemModel);
                this.LoadSecondState(_ConfigurationFileItemModel);
                this.LoadThirdState(_ConfigurationFileItemModel);
                this.LoadFourthState(_ConfigurationFileItemModel);
            }
        }

        /// <summary>
        /// Cargar las companaciones lógicas
        /// </summary>
        private void LoadLogicDoors()
        {
            // Entry 0 is NA with Value 0 and no GUID; the fallbacks below and the gate setter's
            // reset depend on this position.
            this._LogicDoors = new List<LogicDoorModel>();
            this._LogicDoors.Add(new LogicDoorModel(Resources.IdentifierNA, 0, "/SICom;component/Images/Special/Empty.png", false, null));
            foreach (var item in this._EquipmentData.LogicGates)
            {
                // Image paths are built by prefixing the gate's Image name with the special images
                // folder.
                this._LogicDoors.Add(new LogicDoorModel(item.Name, item.Value, "/SICom;component/Images/Special/" + item.Image, item.Time, item.Guid));
            }
            this.RaisePropertyChanged("LogicDoors");

            this._SubLogicDoors = new List<LogicDoorModel>();
            // The sub-gate list also starts with an NA entry of Value 0, which the gate setter
            // selects when the gate is NA.
            this._SubLogicDoors.Add(new LogicDoorModel(Resources.IdentifierNA, 0, "/SICom;component/Images/Special/Empty.png", false, null));
            foreach (var item in this._EquipmentData.SubLogicGates)
            {
                this._SubLogicDoors.Add(new LogicDoorModel(item.Name, item.Value, "/SICom;component/Images/Special/" + item.Image, item.Time, item.Guid));
            }
            this.RaisePropertyChanged("SubLogicDoors");

            // Builds the full cross product, including NA pairs. For example, three gates and two
            // sub-gates give 4 × 3 = 12 results.
            this._LogicDoorResults = new List<LogicDoorResultModel>();
            foreach (LogicDoorModel logicDoorModel in this._LogicDoors)
            {
                foreach (LogicDoorModel subLogicDoorModel in this._SubLogicDoors)
                {
                    LogicDoorResultModel resultModel = new LogicDoorResultModel(logicDoorModel, subLogicDoorModel);
                    this._LogicDoorResults.Add(resultModel);
                }
            }

            // Both branches assign only the fields; the property setters run at the end of this
            // method.
            if (_IndependentFile)
            {
                // The gate is found by the template's LogicGate GUID, falling back to NA when none
                // matches.
                this._SelectedLogicDoor = this._LogicDoors.Where(x => x.LogicDoorGuid == _ConfigurationFileItemTemplateOutput.LogicGate).FirstOrDefault() ?? this._LogicDoors.FirstOrDefault();
                this._SelectedSubLogicDoor = this._SubLogicDoors.Where(x => x.LogicDoorGuid == _ConfigurationFileItemTemplateOutput.SubLogicGate).FirstOrDefault() ?? this._SubLogicDoors.FirstOrDefault();
                // Recomputes the numeric type from the pair chosen by GUID, so the file item
                // follows the template.
                LogicDoorResultModel matchResult = this._LogicDoorResults.Where(x => x.Operation.Value == _SelectedLogicDoor.Value).Where(x => x.SubOperation.Value == _SelectedSubLogicDoor.Value).FirstOrDefault();
                // Writes without a null check, so a matching file item must have been found by
                // LoadStates.
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].LogicDoorType = (ushort)matchResult.Value;
            }
            else
            {
                // Same Criterion lookup as in LoadStates.
                ConfigurationFileItemModel match = _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();
                if (match != null)
                {
                    // Decodes the stored LogicDoorType by finding the result with that Value. The
                    // gate and sub-gate are then recovered from its Operation and SubOperation
                    // values.
                    LogicDoorResultModel matchResult = this._LogicDoorResults.Where(x => x.Value == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].LogicDoorType).FirstOrDefault();
                    if (matchResult != null)
                    {
                        // The first gate with the Operation's value is taken; the same rule
                        // applies to the sub-gate on the next line.
                        this._SelectedLogicDoor = this._LogicDoors.Where(x => x.Value == matchResult.Operation.Value).FirstOrDefault();
                        this._SelectedSubLogicDoor = this._SubLogicDoors.Where(x => x.Value == matchResult.SubOperation.Value).FirstOrDefault();
                    }
                    else
                    {
                        // An unknown stored type falls back to NA for both gate and sub-gate.
                        this._SelectedLogicDoor = this._LogicDoors.FirstOrDefault();
                        this._SelectedSubLogicDoor = this._SubLogicDoors.FirstOrDefault();
                    }
                }
                else
                {
                    // No file item for this Criterion: both start at NA.
                    this._SelectedLogicDoor = this._LogicDoors.FirstOrDefault();
                    this._SelectedSubLogicDoor = this._SubLogicDoors.FirstOrDefault();
                }
            }
            // Reassigning through the properties runs the setters. They write the GUIDs and
            // LogicDoorType, set IsEnabledTimePulse and raise ChangedItem. The gate setter reads
            // _SelectedSubLogicDoor, which is already assigned above. If the gate is NA, the gate
            // setter resets the sub-gate first, and the next line then reassigns that NA sub-gate.
            this.SelectedLogicDoor = _SelectedLogicDoor;
            this.SelectedSubLogicDoor = _SelectedSubLogicDoor;
        }

        /// <summary>
        /// Cargar los tiempos de pulso
        /// </summary>
        private void LoadTimePulse()
        {
            // Independent files take the pulse time from the template.
            if (_IndependentFile)
            {
                this.TimePulse = this._ConfigurationFileItemTemplateOutput.TimePulse;
                return;
            }
            // Otherwise the pulse time comes from this item's entry in the matching file item.
            ConfigurationFileItemModel match = _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();
            if (match != null)
            {
                this.TimePulse = match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].TimePulse;
                return;
            }
            // No file item: the pulse is 0, which the setter also writes to the template.
            this.TimePulse = 0;
        }

        /// <summary>
        /// Cargar la información del primer estado
        /// </summary>
        /// <param name="match"></param>
        private void LoadFirstState(ConfigurationFileItemModel match)
        {
            // Called only when LoadStates found a file item, so match and
            // _ConfigurationFileItemModel refer to the same object here.
            if (_IndependentFile)
            {
                // The state is found by the template's StateOne GUID. It falls back to the first
                // entry of _States, the NA model, when no GUID matches.
                this._SelectedFirstConfigurationStateModel = this._States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateOne).FirstOrDefault() ?? this._States.FirstOrDefault();
                // Assigns the field and raises the notification directly instead of going through
                // SelectedFirstState. The setter would reset the item to the first entry, rewrite
                // the address, possibly reset the gate, and raise ChangedItem.
                this.RaisePropertyChanged("SelectedFirstState");
                // The item list must be loaded before an item can be searched for in it.
                this._SelectedFirstConfigurationStateModel.LoadStateItemModels();
                this._FirstStateItems = this._SelectedFirstConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("FirstStateItems");
                // Goes through the setter so the bit and address are written to the file item. If
                // no item carries the template's GUID, the setter receives null and ignores it.
                this.SelectedFirstStateItem =
                    this.FirstStateItems
                    .Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateOneItem).FirstOrDefault();
                // When the chosen model has no SelectedState, the stored address is cleared to 0.
                if (this._SelectedFirstConfigurationStateModel.SelectedState == null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FirstState = 0;
                }
            }
            else
            {
                // Records which word matched: true for the low address, false for the high
                // address.
                bool value = true;
                // The stored FirstState is compared with each state's low address first. Only if
                // none matches is it tried against the high addresses.
                State matchState = this._EquipmentData.States.Where(x => x.RamAddressLow == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FirstState).FirstOrDefault();
                if (matchState == null)
                {
                    value = false;
                    matchState = this._EquipmentData.States.Where(x => x.RamAddressHigh == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FirstState).FirstOrDefault();
                }
                if (matchState != null)
                {
                    // The model is found by name because models are named with NameTranlated.
                    this._SelectedFirstConfigurationStateModel = this._States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    // Keeps the template GUID in step with the state found in the file item.
                    this._ConfigurationFileItemTemplateOutput.StateOne = this._SelectedFirstConfigurationStateModel.StateGuid;
                    this.RaisePropertyChanged("SelectedFirstState");
                    this._SelectedFirstConfigurationStateModel.LoadStateItemModels();
                    this._FirstStateItems = this._SelectedFirstConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FirstStateItems");
                    // Low word: the stored item number is compared directly with Position, so a
                    // stored 3 matches Position 3.
                    if (value)
                    {
                        this.SelectedFirstStateItem = this.FirstStateItems
                        .Where(x => x.Position == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FirstStateItem).FirstOrDefault();
                    }
                    else
                    {
                        // High word: 16 is added to the stored item number before comparing with
                        // Position, so a stored 3 matches Position 19.
                        this.SelectedFirstStateItem = this.FirstStateItems
                        .Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FirstStateItem + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    // No state has the stored address. The slot falls back to the NA model, clears
                    // the template GUID and selects the first item of its list.
                    this._SelectedFirstConfigurationStateModel = this._States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                    this._ConfigurationFileItemTemplateOutput.StateOne = null;
                    this.RaisePropertyChanged("SelectedFirstState");
                    this._SelectedFirstConfigurationStateModel.LoadStateItemModels();
                    this._FirstStateItems = this._SelectedFirstConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FirstStateItems");
                    this.SelectedFirstStateItem = this.FirstStateItems.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Cargar la información del segundo estado
        /// </summary>
        /// <param name="match"></param>
        private void LoadSecondState(ConfigurationFileItemModel match)
        {
            // Same restoration as LoadFirstState, using StateTwo and the SecondState and
            // SecondStateItem values.
            if (_IndependentFile)
            {
                this._SelectedSecondConfigurationStateModel = this._States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateTwo).FirstOrDefault() ?? this._States.FirstOrDefault();
                this.RaisePropertyChanged("SelectedSecondState");
                this._SelectedSecondConfigurationStateModel.LoadStateItemModels();
                this._SecondStateItems = this._SelectedSecondConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("SecondStateItems");
                this.SelectedSecondStateItem =
                    this.SecondStateItems
                    .Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateTwoItem).FirstOrDefault();
                if (this._SelectedSecondConfigurationStateModel.SelectedState == null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].SecondState = 0;
                }
            }
            else
            {
                bool value = true;
                // Low address first, then high; the high case adds 16 to the stored item before
                // matching Position.
                State matchState = this._EquipmentData.States.Where(x => x.RamAddressLow == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].SecondState).FirstOrDefault();
                if (matchState == null)
                {
                    value = false;
                    matchState = this._EquipmentData.States.Where(x => x.RamAddressHigh == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].SecondState).FirstOrDefault();
                }
                if (matchState != null)
                {
                    this._SelectedSecondConfigurationStateModel = this._States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    this._ConfigurationFileItemTemplateOutput.StateTwo = this._SelectedSecondConfigurationStateModel.StateGuid;
                    this.RaisePropertyChanged("SelectedSecondState");
                    this._SelectedSecondConfigurationStateModel.LoadStateItemModels();
                    this._SecondStateItems = this._SelectedSecondConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("SecondStateItems");
                    if (value)
                    {
                        this.SelectedSecondStateItem = this.SecondStateItems
                        .Where(x => x.Position == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].SecondStateItem).FirstOrDefault();
                    }
                    else
                    {
                        this.SelectedSecondStateItem = this.SecondStateItems
                        .Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].SecondStateItem + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    this._SelectedSecondConfigurationStateModel = this._States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                    this._ConfigurationFileItemTemplateOutput.StateTwo = null;
                    this.RaisePropertyChanged("SelectedSecondState");
                    this._SelectedSecondConfigurationStateModel.LoadStateItemModels();
                    this._SecondStateItems = this._SelectedSecondConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("SecondStateItems");
                    this.SelectedSecondStateItem = this.SecondStateItems.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Cargar la información del tercer estado
        /// </summary>
        /// <param name="match"></param>
        private void LoadThirdState(ConfigurationFileItemModel match)
        {
            // Same restoration as LoadFirstState, using StateThree and the ThirdState and
            // ThirdStateItem values.
            if (_IndependentFile)
            {
                this._SelectedThirdConfigurationStateModel = this._States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateThree).FirstOrDefault() ?? this._States.FirstOrDefault();
                this.RaisePropertyChanged("SelectedThirdState");
                this._SelectedThirdConfigurationStateModel.LoadStateItemModels();
                this._ThirdStateItems = this._SelectedThirdConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("ThirdStateItems");
                this.SelectedThirdStateItem =
                    this.ThirdStateItems
                    .Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateThreeItem).FirstOrDefault();
                if (this._SelectedThirdConfigurationStateModel.SelectedState == null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].ThirdState = 0;
                }
            }
            else
            {
                bool value = true;
                // Low address first, then high; the high case adds 16 to the stored item before
                // matching Position.
                State matchState = this._EquipmentData.States.Where(x => x.RamAddressLow == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].ThirdState).FirstOrDefault();
                if (matchState == null)
                {
                    value = false;
                    matchState = this._EquipmentData.States.Where(x => x.RamAddressHigh == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].ThirdState).FirstOrDefault();
                }
                if (matchState != null)
                {
                    this._SelectedThirdConfigurationStateModel = this._States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    this._ConfigurationFileItemTemplateOutput.StateThree = this._SelectedThirdConfigurationStateModel.StateGuid;
                    this.RaisePropertyChanged("SelectedThirdState");
                    this._SelectedThirdConfigurationStateModel.LoadStateItemModels();
                    this._ThirdStateItems = this._SelectedThirdConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("ThirdStateItems");
                    if (value)
                    {
                        this.SelectedThirdStateItem = this.ThirdStateItems
                        .Where(x => x.Position == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].ThirdStateItem).FirstOrDefault();
                    }
                    else
                    {
                        this.SelectedThirdStateItem = this.ThirdStateItems
                        .Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].ThirdStateItem + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    this._SelectedThirdConfigurationStateModel = this._States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                    this._ConfigurationFileItemTemplateOutput.StateThree = null;
                    this.RaisePropertyChanged("SelectedThirdState");
                    this._SelectedThirdConfigurationStateModel.LoadStateItemModels();
                    this._ThirdStateItems = this._SelectedThirdConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("ThirdStateItems");
                    this.SelectedThirdStateItem = this.ThirdStateItems.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Cargar la información del cuarto estado
        /// </summary>
        /// <param name="match"></param>
        private void LoadFourthState(ConfigurationFileItemModel match)
        {
            // Same restoration as LoadFirstState, using StateFour and the FourthState and
            // FourthStateItem values.
            if (_IndependentFile)
            {
                this._SelectedFourthConfigurationStateModel = this._States.Where(x => x.StateGuid == _ConfigurationFileItemTemplateOutput.StateFour).FirstOrDefault() ?? this._States.FirstOrDefault();
                this.RaisePropertyChanged("SelectedFourthState");
                this._SelectedFourthConfigurationStateModel.LoadStateItemModels();
                this._FourthStateItems = this._SelectedFourthConfigurationStateModel.StateItemModels;
                this.RaisePropertyChanged("FourthStateItems");
                this.SelectedFourthStateItem =
                    this.FourthStateItems
                    .Where(x => x.StateItemGuid == _ConfigurationFileItemTemplateOutput.StateFourItem).FirstOrDefault();
                if (this._SelectedFourthConfigurationStateModel.SelectedState == null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FourthState = 0;
                }
            }
            else
            {
                bool value = true;
                // Low address first, then high; the high case adds 16 to the stored item before
                // matching Position.
                State matchState = this._EquipmentData.States.Where(x => x.RamAddressLow == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FourthState).FirstOrDefault();
                if (matchState == null)
                {
                    value = false;
                    matchState = this._EquipmentData.States.Where(x => x.RamAddressHigh == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FourthState).FirstOrDefault();
                }
                if (matchState != null)
                {
                    this._SelectedFourthConfigurationStateModel = this._States.Where(x => x.Name == matchState.NameTranlated).FirstOrDefault();
                    this._ConfigurationFileItemTemplateOutput.StateFour = this._SelectedFourthConfigurationStateModel.StateGuid;
                    this.RaisePropertyChanged("SelectedFourthState");
                    this._SelectedFourthConfigurationStateModel.LoadStateItemModels();
                    this._FourthStateItems = this._SelectedFourthConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FourthStateItems");
                    if (value)
                    {
                        this.SelectedFourthStateItem = this.FourthStateItems
                        .Where(x => x.Position == match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FourthStateItem).FirstOrDefault();
                    }
                    else
                    {
                        this.SelectedFourthStateItem = this.FourthStateItems
                        .Where(x => x.Position == (match.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FourthStateItem + 16)).FirstOrDefault();
                    }
                }
                else
                {
                    this._SelectedFourthConfigurationStateModel = this._States.Where(x => x.Name == Resources.IdentifierNA).FirstOrDefault();
                    this._ConfigurationFileItemTemplateOutput.StateFour = null;
                    this.RaisePropertyChanged("SelectedFourthState");
                    this._SelectedFourthConfigurationStateModel.LoadStateItemModels();
                    this._FourthStateItems = this._SelectedFourthConfigurationStateModel.StateItemModels;
                    this.RaisePropertyChanged("FourthStateItems");
                    this.SelectedFourthStateItem = this.FourthStateItems.FirstOrDefault();
                }
            }
        }

        /// <summary>
        /// Actualizar el estado 1 y cargar los items de estado
        /// </summary>
        private void UpdateFirstState()
        {
            // Reloads the item list of the newly chosen state so the item dropdown shows only that
            // state's items.
            this._SelectedFirstConfigurationStateModel.LoadStateItemModels();
            this._FirstStateItems = this._SelectedFirstConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("FirstStateItems");
            // Goes through the item setter, which writes the first item's bit, address and GUID,
            // or ignores null if the list is empty.
            this.SelectedFirstStateItem = this.FirstStateItems.FirstOrDefault();
            // This write comes after the item assignment above, so it determines the final
            // FirstState value: the low address, or 0 when the model has no SelectedState.
            if (this._SelectedFirstConfigurationStateModel.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FirstState = (ushort)_SelectedFirstConfigurationStateModel.SelectedState.RamAddressLow;
            }
            else
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FirstState = 0;
            }
        }

        /// <summary>
        /// Actualizar el estado 2 y cargar los items de estado
        /// </summary>
        private void UpdateSecondState()
        {
            // Same steps as UpdateFirstState for the second slot; the address write again comes
            // after the item assignment.
            this._SelectedSecondConfigurationStateModel.LoadStateItemModels();
            this._SecondStateItems = this._SelectedSecondConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("SecondStateItems");
            this.SelectedSecondStateItem = this.SecondStateItems.FirstOrDefault();
            if (this._SelectedSecondConfigurationStateModel.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].SecondState = (ushort)_SelectedSecondConfigurationStateModel.SelectedState.RamAddressLow;
            }
            else
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].SecondState = 0;
            }
        }

        /// <summary>
        /// Actualizar el estado 3 y cargar los items de estado
        /// </summary>
        private void UpdateThirdState()
        {
            // Same steps as UpdateFirstState for the third slot; the address write again comes
            // after the item assignment.
            this._SelectedThirdConfigurationStateModel.LoadStateItemModels();
            this._ThirdStateItems = this._SelectedThirdConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("ThirdStateItems");
            this.SelectedThirdStateItem = this.ThirdStateItems.FirstOrDefault();
            if (this._SelectedThirdConfigurationStateModel.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].ThirdState = (ushort)_SelectedThirdConfigurationStateModel.SelectedState.RamAddressLow;
            }
            else
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].ThirdState = 0;
            }
        }

        /// <summary>
        /// Actualizar el estado 4 y cargar los items de estado
        /// </summary>
        private void UpdateFourthState()
        {
            // Same steps as UpdateFirstState for the fourth slot; the address write again comes
            // after the item assignment.
            this._SelectedFourthConfigurationStateModel.LoadStateItemModels();
            this._FourthStateItems = this._SelectedFourthConfigurationStateModel.StateItemModels;
            this.RaisePropertyChanged("FourthStateItems");
            this.SelectedFourthStateItem = this.FourthStateItems.FirstOrDefault();
            if (this._SelectedFourthConfigurationStateModel.SelectedState != null)
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FourthState = (ushort)_SelectedFourthConfigurationStateModel.SelectedState.RamAddressLow;
            }
            else
            {
                _ConfigurationFileItemModel.ConfigurationFileItemOutputBusinessBModels[_ConfigurationItem.Position].FourthState = 0;
            }
        }

        /// <summary>
        /// Si todos los estados están en NA, volver a la primera puerta lógica
        /// </summary>
        private void CheckAllStates()
        {
            // Compares each slot's model Name with the NA label, so all four selections must be
            // non-null. It is called only from the state setters, after all four slots were
            // loaded.
            if (
                (this._SelectedFirstConfigurationStateModel.Name == Resources.IdentifierNA &&
                this._SelectedSecondConfigurationStateModel.Name == Resources.IdentifierNA) &&
                (this._SelectedThirdConfigurationStateModel.Name == Resources.IdentifierNA &&
                this._SelectedFourthConfigurationStateModel.Name == Resources.IdentifierNA))
            {
                // Resets the gate to NA. Its Value is 0, so the gate setter also resets the
                // sub-gate to NA and rewrites LogicDoorType.
                this.SelectedLogicDoor = this._LogicDoors.FirstOrDefault();
            }
        }
        #endregion
    }
}
