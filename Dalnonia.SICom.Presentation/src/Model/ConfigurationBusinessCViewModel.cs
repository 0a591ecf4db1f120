namespace Dalnonia.SICom.Presentation.Model
{
    #region Usings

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

    #endregion

    /// <summary>
    ///     Class that represents the model view of a configuration business c
    /// </summary>
    public class ConfigurationBusinessCViewModel : Core.ViewModelBase
    {
        #region Attributes

        /// <summary>
        ///     Attribute that represents at the configuration items outputs
        /// </summary>
        private ObservableCollection<ConfigurationItemOutputBusinessCViewModel> _ConfigurationItemOutputs;

        /// <summary>
        ///     Attribute that represents at the configuration item inputs
        /// </summary>
        private ObservableCollection<ConfigurationItemInputBusinessCViewModel> _ConfigurationItemInputs;

        /// <summary>
        ///     Attribute that represents at the selected configuration item output
        /// </summary>
        private ConfigurationItemOutputBusinessCViewModel _SelectedConfigurationItemOutput;

        /// <summary>
        ///     Attribute that represents at the selected configuration item input
        /// </summary>
        private ConfigurationItemInputBusinessCViewModel _SelectedConfigurationItemInput;

        /// <summary>
        ///     Attribute that represents at the visibility configuration outputs
        /// </summary>
        private Visibility _VisibilityConfigurationOutputs = Visibility.Collapsed;

        /// <summary>
        ///     Attribute that represents at the visibility configuration inputs
        /// </summary>
        private Visibility _VisibilityConfigurationInputs = Visibility.Collapsed;

        /// <summary>
        ///     Attribute that represents at the configuration file item templates outputs
        /// </summary>
        private List<ConfigurationFileItemTemplateOutput> _ConfigurationFileItemTemplateOutputs;

        /// <summary>
        ///     Attribute that represents at the configuration file item templates inputs
        /// </summary>
        private List<ConfigurationFileItemTemplateInput> _ConfigurationFileItemTemplateInputs;

        /// <summary>
        ///     Attribute that represents at the equipment data
        /// </summary>
        private EquipmentData _EquipmentData;

        /// <summary>
        ///     Attribute that represents at the configuration file model
        /// </summary>
        private ConfigurationFileModel _ConfigurationFileModel;

        /// <summary>
        ///     Attribute that represents at the memory addesses
        /// </summary>
        private List<ConfigurationItemMemoryModel> _MemoryAddesses;

        /// <summary>
        ///     Attribute that represents at a logic value that indicates if the file is independent
        /// </summary>
        private bool _IndependentFile;

        /// <summary>
        ///     Attribute that represents at a logic value that indicates if the items are still loading
        /// </summary>
        private bool _IsSpin = true;

        /// <summary>
        ///     Attribute that represents at the fix
        /// </summary>
        private bool _Fix = true;

        #endregion

        #region Constructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConfigurationBusinessCViewModel" /> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="equipmentData">The equipment data.</param>
        /// <param name="configurationFileModel">The configuration file model.</param>
        /// <param name="filter">The filter.</param>
        /// <param name="configurationFileItemTemplateOutputs">The configuration file item template outputs.</param>
        /// <param name="configurationFileItemTemplateInputs">The configuration file item template inputs.</param>
        /// <param name="independentFile">
        ///     if set to <c>true</c> [independent file].
        /// </param>
        public ConfigurationBusinessCViewModel(Configuration configuration
                                               , EquipmentData equipmentData
                                               , ConfigurationFileModel configurationFileModel
                                               , string filter
                                               , List<ConfigurationFileItemTemplateOutput>
                                                     configurationFileItemTemplateOutputs
                                               , List<ConfigurationFileItemTemplateInput>
                                                     configurationFileItemTemplateInputs
                                               , bool independentFile)
        {
            // Equipment data must be set before loading, because the load resolves the service by
            // equipment name and reads its states and configurations.
            _EquipmentData = equipmentData;
            _ConfigurationFileModel = configurationFileModel;
            Name = configuration.Name;
            SelectedConfiguration = configuration;

            // The collections are created before loading because the load methods look for
            // existing rows in them and add rows to them.
            _ConfigurationItemOutputs = new ObservableCollection<ConfigurationItemOutputBusinessCViewModel>();
            _ConfigurationItemInputs = new ObservableCollection<ConfigurationItemInputBusinessCViewModel>();

            _ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            _ConfigurationFileItemTemplateInputs = configurationFileItemTemplateInputs;

            // The flag is stored before loading because every row created during the load receives
            // it.
            _IndependentFile = independentFile;

            // Null and empty filters are both passed as an empty string, so this constructor
            // always takes the filter path and never the id path.
            if (string.IsNullOrEmpty(filter))
            {
                LoadConfigurationItems(string.Empty, null);
            }
            else
            {
                LoadConfigurationItems(filter, null);
            }
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="ConfigurationBusinessCViewModel" /> class.
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="equipmentData">The equipment data.</param>
        /// <param name="configurationFileModel">The configuration file model.</param>
        /// <param name="id">The identifier.</param>
        /// <param name="configurationFileItemTemplateOutputs">The configuration file item template outputs.</param>
        /// <param name="configurationFileItemTemplateInputs">The configuration file item template inputs.</param>
        /// <param name="independentFile">
        ///     if set to <c>true</c> [independent file].
        /// </param>
        public ConfigurationBusinessCViewModel(Configuration configuration
                                               , EquipmentData equipmentData
                                               , ConfigurationFileModel configurationFileModel
                                               , int id
                                               , List<ConfigurationFileItemTemplateOutput>
                                                     configurationFileItemTemplateOutputs
                                               , List<ConfigurationFileItemTemplateInput>
                                                     configurationFileItemTemplateInputs
                                               , bool independentFile)
        {
            _EquipmentData = equipmentData;
            _ConfigurationFileModel = configurationFileModel;
            Name = configuration.Name;
            SelectedConfiguration = configuration;

            _ConfigurationItemOutputs = new ObservableCollection<ConfigurationItemOutputBusinessCViewModel>();
            _ConfigurationItemInputs = new ObservableCollection<ConfigurationItemInputBusinessCViewModel>();

            _ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            _ConfigurationFileItemTemplateInputs = configurationFileItemTemplateInputs;

            _IndependentFile = independentFile;

            // Passing a null filter selects the single-item path in LoadConfigurationItems, and no
            // output type filter is applied.
            LoadConfigurationItems(null, id);
        }

        #endregion

        #region Events

        /// <summary>
        ///     Event that represents at changed configuration
        /// </summary>
        public event EventHandler ChangedConfiguration;

        /// <summary>
        ///     Event for the notification when it is open as drop down the combobox
        /// </summary>
        public event EventHandler DropDownOpen;

        /// <summary>
        ///     Event for the notification when it is close as drop down the combobox
        /// </summary>
        public event EventHandler DropDownClose;

        #endregion

        #region Declarations

        /// <summary>
        ///     Property that represents at the visibility configuration outputs
        /// </summary>
        /// <value>The visibility configuration outputs.</value>
        public Visibility VisibilityConfigurationOutputs
        {
            get
            {
                return _VisibilityConfigurationOutputs;
            }
            set
            {
                _VisibilityConfigurationOutputs = value;
                RaisePropertyChanged("VisibilityConfigurationOutputs");
            }
        }

        /// <summary>
        ///     Property that represents at the visibility configuration inputs
        /// </summary>
        /// <value>The visibility configuration inputs.</value>
        public Visibility VisibilityConfigurationInputs
        {
            get
            {
                return _VisibilityConfigurationInputs;
            }
            set
            {
                _VisibilityConfigurationInputs = value;
                RaisePropertyChanged("VisibilityConfigurationInputs");
            }
        }

        /// <summary>
        ///     Property that represents at a configuration name business c
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        ///     Property that represents at the configuration item outputs
        /// </summary>
        public ObservableCollection<ConfigurationItemOutputBusinessCViewModel> ConfigurationItemOutputs
        {
            get
            {
                return _ConfigurationItemOutputs;
            }
            set
            {
                _ConfigurationItemOutputs = value;
                RaisePropertyChanged("ConfigurationItemOutputs");
            }
        }

        /// <summary>
        ///     Property that represents at the selected configuration item output view model
        /// </summary>
        /// <value>
        ///     The selected configuration item output view model.
        /// </value>
        public ConfigurationItemOutputBusinessCViewModel SelectedConfigurationItemOutputViewModel
        {
            get
            {
                return _SelectedConfigurationItemOutput;
            }
            set
            {
                _SelectedConfigurationItemOutput = value;
                RaisePropertyChanged("SelectedConfigurationItemOutputViewModel");
            }
        }

        /// <summary>
        ///     Property that represents at the configuration item inputs
        /// </summary>
        /// <value>
        ///     The configuration item inputs.
        /// </value>
        public ObservableCollection<ConfigurationItemInputBusinessCViewModel> ConfigurationItemInputs
        {
            get
            {
                return _ConfigurationItemInputs;
            }
            set
            {
                _ConfigurationItemInputs = value;
                RaisePropertyChanged("ConfigurationItemInputs");
            }
        }

        /// <summary>
        ///     Property that represents at the selected configuration item input view model
        /// </summary>
        /// <value>
        ///     The selected configuration item input view model.
        /// </value>
        public ConfigurationItemInputBusinessCViewModel SelectedConfigurationItemInputViewModel
        {
            get
            {
                return _SelectedConfigurationItemInput;
            }
            set
            {
                _SelectedConfigurationItemInput = value;
                RaisePropertyChanged("SelectedConfigurationItemInputViewModel");
            }
        }

        /// <summary>
        ///     Property that represents at a logic value that indicates if the items are still loading
        /// </summary>
        public bool IsSpin
        {
            get
            {
                return _IsSpin;
            }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        ///     Property that represents at the selected configuration
        /// </summary>
        public Configuration SelectedConfiguration { get; private set; }

        /// <summary>
        ///     Property that represents at the fix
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

        #endregion

        #region Methods

        /// <summary>
        ///     Method that clears the configuration items
        /// </summary>
        public void Clear()
        {
            // Only the rows are cleared. Memory addresses, templates and the current selections
            // are kept.
            _ConfigurationItemOutputs.Clear();
            _ConfigurationItemInputs.Clear();
        }

        /// <summary>
        ///     Method that loads the configuration items
        /// </summary>
        /// <param name="filter">
        ///     string that represents at filter
        /// </param>
        /// <param name="id">
        ///     int that represents at identifier
        /// </param>
        private void LoadConfigurationItems(string filter, int? id)
        {
            var configurationItems = new List<ConfigurationItem>();

            // The service is resolved by equipment name, so each connected device type gets its
            // own configuration service implementation.
            IConfigurationService configurationService =
                IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);

            // The selected configuration's own items go in first, and each related configuration's
            // items are then inserted at the front. Related items therefore come before the main
            // ones, although the later ordering by Position decides the final load order.
            configurationItems.InsertRange(0, SelectedConfiguration.ConfigurationItems);

            // Only configurations with the same name that are not main are merged in, and each is
            // fetched again through the service so that its item list is complete.
            foreach (Configuration configuration in
                _EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name)
                              .Where(x => x.Main == false)
                              .ToList())
            {
                Configuration configurationTemporal = configurationService.FindConfigurationById(configuration.Id);

                configurationItems.InsertRange(0, configurationTemporal.ConfigurationItems);
            }

            _MemoryAddesses = new List<ConfigurationItemMemoryModel>();

            // Memory positions start at the first criterion position and advance by each state's
            // RAM size in order of its RAM position, so every mapped criterion gets the running
            // total of the sizes before it. For example, a start of 100 and sizes 4 then 2 map the
            // first state to 100 and the second to 104.
            int ramMemoryPosition = _EquipmentData.ConfigurationInformation.FirstCriterionPosition.Value;

            // States are ordered by RAM position first because the running offset only matches
            // real addresses when sizes are added in address order.
            foreach (State state in _EquipmentData.States.OrderBy(x => x.PositionRamAdress))
            {
                if (state.PositionRamAdress != null)
                {
                    if (state.SizeRamAdress != null)
                    {
                        var configurationItemMemoryModel =
                            new ConfigurationItemMemoryModel(state.Criterion, ramMemoryPosition);

                        _MemoryAddesses.Add(configurationItemMemoryModel);

                        // Only states in the RAM layout, with both a position and a size, advance
                        // the position.
                        ramMemoryPosition += state.SizeRamAdress.Value;
                    }
                }
            }

            // A non-null filter, which may be empty, loads every item sorted by position. A null
            // filter means a single item is being loaded by id. The id constructor is the only
            // caller that passes null.
            if (filter != null)
            {
                foreach (ConfigurationItem configurationItem in configurationItems.OrderBy(x => x.Position))
                {
                    // Item types are matched by comparing their string form to resource
                    // identifiers, so renaming an enum member changes which branch an item takes.
                    if (configurationItem.ItemType.ToString() == General.IdentifierConfigurationItemOutputC)
                    {
                        LoadConfigurationItemOutput(filter, configurationItem);
                    }

                    if (configurationItem.ItemType.ToString() == General.IdentifierConfigurationItemInputC)
                    {
                        LoadConfigurationItemInput(filter, configurationItem);
                    }
                }

                // No row was created, so no row will report a load.
                if (_ConfigurationItemOutputs.Count == 0 && _ConfigurationItemInputs.Count == 0)
                {
                    Model_LoadedItem(this, EventArgs.Empty);
                }
            }
            else
            {
                // In the id path exactly one item is loaded. The id must belong to the selected
                // configuration or to one of its merged related configurations.
                ConfigurationItem configurationItem =
                    configurationItems.Where(x => x.Id == id.Value).FirstOrDefault();

                if (configurationItem.ItemType.ToString() == General.IdentifierConfigurationItemOutputC)
                {
                    LoadConfigurationItemOutput(null, configurationItem);
                }

                if (configurationItem.ItemType.ToString() == General.IdentifierConfigurationItemInputC)
                {
                    LoadConfigurationItemInput(null, configurationItem);
                }
            }
        }

        /// <summary>
        ///     Method that loads the configuration item output
        /// </summary>
        /// <param name="filter">
        ///     string that represents at the filter
        /// </param>
        /// <param name="item">
        ///     ConfigurationItem that represents at item
        /// </param>
        private void LoadConfigurationItemOutput(string filter, ConfigurationItem item)
        {
            // An item already in the list is not added again. This keeps a repeated id across
            // merged configurations from producing duplicate rows.
            ConfigurationItemOutputBusinessCViewModel configurationItemOutput =
                _ConfigurationItemOutputs.Where(x => x.Id == item.Id).FirstOrDefault();

            if (configurationItemOutput == null)
            {
                // Templates are matched to items by Guid. When there is no template, a new one is
                // created and added to the shared list passed in by the caller, so the caller sees
                // the new templates after loading.
                ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput =
                    _ConfigurationFileItemTemplateOutputs
                        .Where(x => x.ConfigurationItemId == item.Guid)
                        .FirstOrDefault();

                if (configurationFileItemTemplateOutput == null)
                {
                    configurationFileItemTemplateOutput = new ConfigurationFileItemTemplateOutput();
                    configurationFileItemTemplateOutput.ConfigurationItemId = item.Guid.Value;

                    _ConfigurationFileItemTemplateOutputs.Add(configurationFileItemTemplateOutput);
                }

                // An empty filter behaves like no filter, and every output item gets a row. A
                // non-empty filter keeps only outputs whose output type, as a string, equals the
                // filter.
                if (filter != null && filter != string.Empty)
                {
                    if (item.ConfigurationItemOutput.OutputType.ToString() == filter)
                    {
                        configurationItemOutput = new ConfigurationItemOutputBusinessCViewModel
                                                      (item
                                                       , _EquipmentData
                                                       , _ConfigurationFileModel
                                                       , _MemoryAddesses
                                                       , configurationFileItemTemplateOutput
                                                       , _IndependentFile);

                        // Handlers are attached before InitData so that a LoadedItem or
                        // ChangedItem raised during initialisation still reaches this model.
                        configurationItemOutput.LoadedItem +=
                            Model_LoadedItem;
                        configurationItemOutput.ChangedItem +=
                            Model_ChangedItem;
                        configurationItemOutput.DropDownClose +=
                            Model_DropDownClose;
                        configurationItemOutput.DropDownOpen +=
                            Model_DropDownOpen;

                        // InitData is called before the row is added. When the load completes
                        // synchronously, the load check in Model_LoadedItem does not count this
                        // row yet.
                        configurationItemOutput.InitData();

                        _ConfigurationItemOutputs.Add(configurationItemOutput);

                        RaisePropertyChanged("ConfigurationItemOutputs");
                    }
                }
                else
                {
                    configurationItemOutput = new ConfigurationItemOutputBusinessCViewModel
                                                  (item
                                                   , _EquipmentData
                                                   , _ConfigurationFileModel
                                                   , _MemoryAddesses
                                                   , configurationFileItemTemplateOutput
                                                   , _IndependentFile);

                    configurationItemOutput.LoadedItem +=
                        Model_LoadedItem;
                    configurationItemOutput.ChangedItem +=
                        Model_ChangedItem;
                    configurationItemOutput.DropDownClose +=
                        Model_DropDownClose;
                    configurationItemOutput.DropDownOpen +=
                        Model_DropDownOpen;

                    configurationItemOutput.InitData();

                    _ConfigurationItemOutputs.Add(configurationItemOutput);

                    RaisePropertyChanged("ConfigurationItemOutputs");
                }
            }

            // The first output row is selected again after every item, so the first row always
            // ends up as the selection, whatever order items arrive in.
            if (_ConfigurationItemOutputs.Count > 0)
            {
                SelectedConfigurationItemOutputViewModel = _ConfigurationItemOutputs[0];
            }
        }

        /// <summary>
        ///     Method that loads the configuration item input
        /// </summary>
        /// <param name="filter">string that represents at the filter</param>
        /// <param name="item">ConfigurationItem that represents at the item</param>
        private void LoadConfigurationItemInput(string filter, ConfigurationItem item)
        {
            ConfigurationItemInputBusinessCViewModel configurationItemInput =
                _ConfigurationItemInputs.Where(x => x.Id == item.Id).FirstOrDefault();

            if (configurationItemInput == null)
            {
                // Input templates follow the same Guid matching and creation rule as output
                // templates, and new templates are added to the caller's list.
                ConfigurationFileItemTemplateInput configurationFileItemTemplateInput =
                    _ConfigurationFileItemTemplateInputs
                        .Where(x => x.ConfigurationItemId == item.Guid)
                        .FirstOrDefault();

                if (configurationFileItemTemplateInput == null)
                {
                    configurationFileItemTemplateInput = new ConfigurationFileItemTemplateInput();
                    configurationFileItemTemplateInput.ConfigurationItemId = item.Guid.Value;

                    _ConfigurationFileItemTemplateInputs.Add(configurationFileItemTemplateInput);
                }

                // Inputs are never filtered by output type. Every input item gets a row whenever
                // the filter path runs.
                configurationItemInput = new ConfigurationItemInputBusinessCViewModel
                                             (item, _EquipmentData, _ConfigurationFileModel
                                              , configurationFileItemTemplateInput, _IndependentFile);

                // Input rows do not forward drop-down events, so Fix changes only through output
                // rows.
                configurationItemInput.LoadedItem += Model_LoadedItem;
                configurationItemInput.ChangedItem += Model_ChangedItem;

                configurationItemInput.InitData();

                _ConfigurationItemInputs.Add(configurationItemInput);
                RaisePropertyChanged("ConfigurationItemInputs");
            }

            if (_ConfigurationItemInputs.Count > 0)
            {
                SelectedConfigurationItemInputViewModel = _ConfigurationItemInputs[0];
            }
        }

        /// <summary>
        ///     Method that handles the loaded item
        /// </summary>
        /// <param name="sender">
        ///     object that represents at sender
        /// </param>
        /// <param name="e">
        ///     EventArgs that represents as event arguments
        /// </param>
        private void Model_LoadedItem(object sender, System.EventArgs e)
        {
            // The spinner stops as soon as either list has no rows still loading. An empty list
            // counts as fully loaded, so a configuration with only inputs stops the spinner on the
            // first loaded input.
            if(_ConfigurationItemOutputs.Where(x => !x.IsLoaded).FirstOrDefault() == null)
            {
                IsSpin = false;
                // Only the list that matches the selected configuration's type is made visible.
                // Both lists start collapsed until their rows finish loading.
                if (SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationOutput)
                {
                    VisibilityConfigurationOutputs = Visibility.Visible;
                    VisibilityConfigurationInputs = Visibility.Collapsed;
                }   
            }

            // This check runs after the output check. For a configuration whose type is input, the
            // inputs panel wins even when outputs are also loaded.
            if (_ConfigurationItemInputs.Where(x => !x.IsLoaded).FirstOrDefault() == null)
            {
                IsSpin = false;
                if (SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationInput)
                {
                    VisibilityConfigurationOutputs = Visibility.Collapsed;
                    VisibilityConfigurationInputs = Visibility.Visible;
                }                
            }            
        }

        /// <summary>
        ///     Method that handles the changed item
        /// </summary>
        /// <param name="sender">
        ///     object that represents at the sender
        /// </param>
        /// <param name="e">
        ///     EventArgs that represents at the event arguments
        /// </param>
        private void Model_ChangedItem(object sender, System.EventArgs e)
        {
            // Any row change is raised as one configuration-level change, and the sending row is
            // not passed on.
            if (ChangedConfiguration != null)
            {
                ChangedConfiguration(this, new System.EventArgs());
            }
        }

        /// <summary>
        ///     Method that represents at the model drop down open
        /// </summary>
        /// <param name="sender">
        ///     object which represents at the sender
        /// </param>
        /// <param name="e">
        ///     EventArgs which represents at the event arguments
        /// </param>
        private void Model_DropDownOpen(object sender, System.EventArgs e)
        {
            // Fix is cleared while a drop-down is open and set again when it closes, and
            // subscribers are notified after Fix changes.
            Fix = false;

            if (DropDownOpen != null)
            {
                DropDownOpen(this, new System.EventArgs());
            }
        }

        /// <summary>
        ///     Method that represents at the model drop down close
        /// </summary>
        /// <param name="sender">
        ///     object which represents at the sender
        /// </param>
        /// <param name="e">
        ///     EventArgs which represents at the event arguments
        /// </param>
        private void Model_DropDownClose(object sender, System.EventArgs e)
        {
            // Fix becomes true on any close, even when several drop-downs were opened, because
            // opens are not counted.
            Fix = true;

            if (DropDownClose != null)
            {
                DropDownClose(this, new System.EventArgs());
            }
        }

        #endregion
    }
}
