/*
 * Builds the view model for one configuration screen. It gathers the selected configuration's
 * items, plus the items of every same-named non-main configuration reloaded through the
 * equipment's configuration service. Each visible item becomes a child view model: output items go
 * into a list, and the first demand item becomes a single child. Children report load, change and
 * drop-down events back here, and this class relays them to its own subscribers. Once every output
 * child is loaded, the spinner stops and the screen shows the section that matches the
 * configuration type. The output template list passed in is shared, and a template is appended to
 * it for any output item that has none.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationBusinessBViewModel : ViewModelBase
    {
        #region Private Member

        /// <summary>
        /// Both sections start collapsed and stay that way until Model_LoadedItem finds every
        /// output child loaded. If the configuration type matches neither identifier, they stay
        /// collapsed.
        /// </summary>
        Visibility _VisibilityConfigurationOutputs = Visibility.Collapsed;
        Visibility _VisibilityConfigurationDemand = Visibility.Collapsed;

        /// <summary>
        /// Output children in item Position order, with at most one per item Id. After each load,
        /// index 0 becomes the selected output.
        /// </summary>
        ObservableCollection<ConfigurationItemOutputBusinessBViewModel> _ConfigurationItemOutputs;
        ConfigurationItemOutputBusinessBViewModel _SelectedConfigurationItemOutptut;

        /// <summary>
        /// Holds the single demand child; once it is set, later demand items are ignored.
        /// </summary>
        ConfigurationItemDemandBusinessBViewModel _SelectedConfigurationItemDemand;

        /// <summary>
        /// Starts true so the spinner shows from construction until Model_LoadedItem finds no
        /// unloaded output child.
        /// </summary>
        bool _IsSpin = true;
        /// <summary>
        /// True except between a child's drop-down opening and closing.
        /// </summary>
        bool _Fix = true;

        /// <summary>
        /// Shared with the caller, so templates appended by LoadConfigurationItemOutput are visible
        /// to whoever passed the list in.
        /// </summary>
        List<ConfigurationFileItemTemplateOutput> _ConfigurationFileItemTemplateOutputs;
        ConfigurationFileItemTemplateDemand _ConfigurationFileItemTemplateDemand;

        EquipmentData _EquipmentData;
        ConfigurationFileModel _ConfigurationFileModel;
        List<ConfigurationItemMemoryModel> _MemoryAddesses;

        bool _IndependentFile;

        #endregion

        #region Event Member

        /// <summary>
        /// Raised with this view model as the sender, never the child. Changes a child raises
        /// during construction reach no handler, because none can be attached before the
        /// constructor returns.
        /// </summary>
        public event EventHandler ChangedConfiguration;
        public event EventHandler DropDownOpen;
        public event EventHandler DropDownClose;

        #endregion

        #region Constructor

        public ConfigurationBusinessBViewModel(
                                                    Configuration configuration,
                                                    EquipmentData equipmentData,
                                                    ConfigurationFileModel configurationFileModel,
                                                    List<ConfigurationItemMemoryModel> addresses,
                                                    string filter,
                                                    List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs,
                                                    ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand,
                                                    bool independentFile
                                              )
        {
            this._EquipmentData = equipmentData;
            this._ConfigurationFileModel = configurationFileModel;
            this._MemoryAddesses = addresses;
            this.Name = configuration.Name;
            this.SelectedConfiguration = configuration;
            this._ConfigurationItemOutputs = new ObservableCollection<ConfigurationItemOutputBusinessBViewModel>();
            this._ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            this._ConfigurationFileItemTemplateDemand = configurationFileItemTemplateDemand;
            this._IndependentFile = independentFile;

            // A null or empty filter is normalised to string.Empty so LoadConfigurationItems still
            // takes its filter branch. That branch loads every visible item, with no restriction
            // on output type.
            if (string.IsNullOrEmpty(filter))
            {
                this.LoadConfigurationItems(string.Empty, null);
            }
            else
            {
                this.LoadConfigurationItems(filter, null);
            }
        }

        public ConfigurationBusinessBViewModel(
                                       Configuration configuration,
                                       EquipmentData equipmentData,
                                       ConfigurationFileModel configurationFileModel,
                                       List<ConfigurationItemMemoryModel> addresses,
                                       int id,
                                       List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs,
                                       ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand,
                                       bool independentFile
                                 )
        {
            this._EquipmentData = equipmentData;
            this._ConfigurationFileModel = configurationFileModel;
            this._MemoryAddesses = addresses;
            this.Name = configuration.Name;
            this.SelectedConfiguration = configuration;
            this._ConfigurationItemOutputs = new ObservableCollection<ConfigurationItemOutputBusinessBViewModel>();
            this._ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            this._ConfigurationFileItemTemplateDemand = configurationFileItemTemplateDemand;
            this._IndependentFile = independentFile;

            // A null filter sends LoadConfigurationItems down the single-item branch, which wraps
            // only the item whose Id equals id.
            this.LoadConfigurationItems(null, id);
        }

        #endregion

        #region Properties

        public Visibility VisibilityConfigurationOutputs
        {
            get { return _VisibilityConfigurationOutputs; }
            set { 
                _VisibilityConfigurationOutputs = value;
                RaisePropertyChanged("VisibilityConfigurationOutputs");
            }
        }

        public Visibility VisibilityConfigurationDemand
        {
            get { return _VisibilityConfigurationDemand; }
            set
            {
                _VisibilityConfigurationDemand = value;
                RaisePropertyChanged("VisibilityConfigurationDemand");
            }
        }

        public string Name
        {
            get;
            private set;
        }

        public ObservableCollection<ConfigurationItemOutputBusinessBViewModel> ConfigurationItems
        {
            get { return _ConfigurationItemOutputs; }
            set
            {
                _ConfigurationItemOutputs = value;
                RaisePropertyChanged("ConfigurationItems");
            }
        }

        public ConfigurationItemOutputBusinessBViewModel SelectedConfigurationItemOuptutViewModel
        {
            get { return _SelectedConfigurationItemOutptut; }
            set
            {
                _SelectedConfigurationItemOutptut = value;
                RaisePropertyChanged("SelectedConfigurationItemOuptutViewModel");
            }
        }

        public ConfigurationItemDemandBusinessBViewModel SelectedConfigurationItemViewModel
        {
            get { return _SelectedConfigurationItemDemand; }
            set
            {
                _SelectedConfigurationItemDemand = value;
                RaisePropertyChanged("SelectedConfigurationItemViewModel");
            }
        }

        public bool IsSpin
        {
            get { return _IsSpin; }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        public Configuration SelectedConfiguration
        {
            get;
            private set;
        }

        public bool Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        #endregion

        #region Public Method

        /// <summary>
        /// Empties only the output children; the selected output and the demand child keep their
        /// values.
        /// </summary>
        public void Clear()
        {
            _ConfigurationItemOutputs.Clear();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Collects the selected configuration's items, then puts in front of them the items of
        /// each non-main configuration with the same name. Those configurations are re-read by Id
        /// through the service resolved for this equipment's name. A non-null filter walks all
        /// items by Position, while a null filter loads just the item matching id.
        /// </summary>
        private void LoadConfigurationItems(string filter, int? id)
        {
            Configuration auxiliar;
            List<ConfigurationItem> items = new List<ConfigurationItem>();

            IConfigurationService configServ = IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);

            items.InsertRange(0, SelectedConfiguration.ConfigurationItems);

            // Configurations, for configuration main, get others items !!!
            foreach (var item in _EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name).Where(x => x.Main == false).ToList())
            {
                // Inserting at index 0 puts these items first. In the id branch the first match
                // wins, so an Id found in a non-main configuration is taken from there; in the
                // filter branch, OrderBy decides the order.
                auxiliar = configServ.FindConfigurationById(item.Id);
                items.InsertRange(0, auxiliar.ConfigurationItems);
            }

            if (filter != null)
            {
                // Example: items at Positions 3, 1 and 2 are built in the order 1, 2, 3. An item
                // is skipped when any ConfigurationVisibilities entry refers to its Id, and items
                // of neither type are passed over.
                foreach (var item in items.OrderBy(x => x.Position))
                {
                    if (_EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault() == null)
                    {
                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputB)
                        {
                            this.LoadConfigurationItemOutput(filter, item);
                        }
                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemDemand)
                        {
                            this.LoadConfigurationItemDemand(item);
                        }
                    }
                }

                // No child was created, so no child will report a load.
                if (_ConfigurationItemOutputs.Count == 0 && _SelectedConfigurationItemDemand == null)
                {
                    // Called with this object as sender so the spinner stops and a section is
                    // chosen even when every item was hidden, filtered out or of another type.
                    this.Model_LoadedItem(this, EventArgs.Empty);
                }
            }
            else
            {
                // This path applies no visibility check and never calls Model_LoadedItem directly,
                // so ending the spinner depends on the created child reporting its load.
                ConfigurationItem item = items.Where(x => x.Id == id.Value).FirstOrDefault();
                if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputB)
                {
                    this.LoadConfigurationItemOutput(null, item);
                }
                if (item.ItemType.ToString() == General.IdentifierConfigurationItemDemand)
                {
                    this.LoadConfigurationItemDemand(item);
                }
            }
        }

        private void LoadConfigurationItemOutput(string filter, ConfigurationItem item)
        {
            // An item already wrapped, such as one found in both the selected and a same-named
            // configuration, is not added a second time.
            ConfigurationItemOutputBusinessBViewModel configOutputs = _ConfigurationItemOutputs.Where(x => x.Id == item.Id).FirstOrDefault();
            if (configOutputs == null)
            {
                // Templates are matched on the item's Guid. A missing template is created and
                // added to the shared list even when the filter then excludes the item, so
                // item.Guid must have a value here.
                ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput = _ConfigurationFileItemTemplateOutputs.Where(x => x.ConfigurationItemId == item.Guid).FirstOrDefault();
                if (configurationFileItemTemplateOutput == null)
                {
                    configurationFileItemTemplateOutput = new ConfigurationFileItemTemplateOutput();
                    configurationFileItemTemplateOutput.ConfigurationItemId = item.Guid.Value;
                    _ConfigurationFileItemTemplateOutputs.Add(configurationFileItemTemplateOutput);
                }

                if (!string.IsNullOrEmpty(filter))
                {
                    // Compares the output type's name with the filter text, so only outputs of
                    // that type join the list.
                    if (item.ConfigurationItemOutput.OutputType.ToString() == filter)
                    {
                        configOutputs = new ConfigurationItemOutputBusinessBViewModel(item, _EquipmentData, _ConfigurationFileModel, _MemoryAddesses, configurationFileItemTemplateOutput, _IndependentFile);

                        // Handlers are attached before InitData so that any event the child raises
                        // while initialising reaches this view model.
                        configOutputs.LoadedItem += new EventHandler(Model_LoadedItem);
                        configOutputs.ChangedItem += new EventHandler(Model_ChangedItem);
                        configOutputs.DropDownClose += new EventHandler(Model_DropDownClose);
                        configOutputs.DropDownOpen += new EventHandler(Model_DropDownOpen);

                        configOutputs.InitData();

                        _ConfigurationItemOutputs.Add(configOutputs);

                        RaisePropertyChanged("ConfigurationItems");
                    }
                }
                else
                {
                    configOutputs = new ConfigurationItemOutputBusinessBViewModel(item, _EquipmentData, _ConfigurationFileModel, _MemoryAddesses, configurationFileItemTemplateOutput, _IndependentFile);
                  
                    configOutputs.LoadedItem += new EventHandler(Model_LoadedItem);
                    configOutputs.ChangedItem += new EventHandler(Model_ChangedItem);
                    configOutputs.DropDownClose += new EventHandler(Model_DropDownClose);
                    configOutputs.DropDownOpen += new EventHandler(Model_DropDownOpen);

                    configOutputs.InitData();

                    _ConfigurationItemOutputs.Add(configOutputs);

                    RaisePropertyChanged("ConfigurationItems");
                }
            }
            // Runs on every call, resetting the selection to the first output even when this item
            // was a duplicate or was filtered out.
            if (_ConfigurationItemOutputs.Count > 0)
            {
                SelectedConfigurationItemOuptutViewModel = _ConfigurationItemOutputs[0];
            }
        }

        private void LoadConfigurationItemDemand(ConfigurationItem item)
        {
            // Only the first demand item is wrapped. The demand child's drop-down events are not
            // subscribed, so Fix never changes because of it.
            ConfigurationItemDemandBusinessBViewModel configDemand = _SelectedConfigurationItemDemand;
            if (configDemand == null)
            {
                configDemand = new ConfigurationItemDemandBusinessBViewModel(item, _EquipmentData, _ConfigurationFileModel, _ConfigurationFileItemTemplateDemand, _IndependentFile);

                configDemand.LoadedItem += new EventHandler(Model_LoadedItem);
                configDemand.ChangedItem += new EventHandler(Model_ChangedItem);

                configDemand.InitData();

                _SelectedConfigurationItemDemand = configDemand;

                RaisePropertyChanged("SelectedConfigurationItemViewModel");
            }
        }

        #endregion

        #region Event Method

        private void Model_LoadedItem(object sender, EventArgs e)
        {
            // Checks only output children, so with none the condition passes at once, and a demand
            // child's load ends the spinner as soon as all outputs are loaded.
            if (_ConfigurationItemOutputs.Where(x => x.IsLoaded == false).FirstOrDefault() == null)
            {
                IsSpin = false;

                // The type name picks which section to show. The two checks cannot both match, and
                // a type matching neither leaves both visibilities as they were.
                if (SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationOutput)
                {
                    VisibilityConfigurationOutputs = Visibility.Visible;
                    VisibilityConfigurationDemand = Visibility.Collapsed;
                }
                if (SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationDemand)
                {
                    VisibilityConfigurationOutputs = Visibility.Collapsed;
                    VisibilityConfigurationDemand = Visibility.Visible;
                }
            }
        }

        private void Model_ChangedItem(object sender, EventArgs e)
        {
            // Passes a child's change on with this view model as sender; with no subscribers, the
            // change is simply dropped.
            if (ChangedConfiguration != null)
            {
                ChangedConfiguration(this, new EventArgs());
            }
        }

        private void Model_DropDownOpen(object sender, EventArgs e)
        {
            // Fix becomes false while a child's drop-down is open and returns to true in
            // Model_DropDownClose, and the event is passed on after each change.
            Fix = false;

            if (DropDownOpen != null)
            {
                DropDownOpen(this, new EventArgs());
            }
        }

        private void Model_DropDownClose(object sender, EventArgs e)
        {
            Fix = true;

            if (DropDownClose != null)
            {
                DropDownClose(this, new EventArgs());
            }
        }

        #endregion
    }
}
