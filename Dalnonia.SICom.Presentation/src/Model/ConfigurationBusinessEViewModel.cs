/*
 * Builds the editing view model for one equipment configuration: a collection of output item
 * editors plus at most one demand editor and one relay-model editor. Each constructor stores the
 * shared equipment data, file model and templates, then calls LoadConfigurationItems. That method
 * merges the selected configuration's items with those of non-main configurations of the same name
 * and hands each item to a loader by type. Child editors are wired to this view model before their
 * InitData runs. Load completion, changes and drop-down state then flow up into IsSpin, the panel
 * visibilities, IsNeedReset, Fix and the forwarded events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Presentation.Core;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.ViewModel;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using System.Windows;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationBusinessEViewModel : ViewModelBase
    {
        #region member variables

        /// <summary>
        /// Output item editors in load order; LoadConfigurationItemOutput keeps at most one editor
        /// per configuration item Id here.
        /// </summary>
        private ObservableCollection<ConfigurationItemOutputBusinessEViewModel> _ConfigurationItemOutputs;
        /// <summary>
        /// Selected output editor; after each output load it is set back to the first entry of the
        /// collection.
        /// </summary>
        private ConfigurationItemOutputBusinessEViewModel _SelectedConfigurationItemOutptut;
        /// <summary>
        /// Holds the single demand editor; once it is set, later demand items are skipped by
        /// LoadConfigurationItemDemand.
        /// </summary>
        private ConfigurationItemDemandBusinessEViewModel _SelectedConfigurationItemDemand;
        /// <summary>
        /// Holds the single relay-model editor; once it is set, later model items are skipped by
        /// LoadConfigurationItemModel.
        /// </summary>
        private ConfigurationItemRelayModelBusinessEViewModel _SelectedConfigurationItemEquipmentName;

        /// <summary>
        /// All three panels start collapsed; Model_LoadedItem makes one of them visible according
        /// to the configuration type once loading is complete.
        /// </summary>
        private Visibility _VisibilityConfigurationOutputs = Visibility.Collapsed;
        private Visibility _VisibilityConfigurationDemand = Visibility.Collapsed;
        private Visibility _VisibilityConfigurationEquipmentName = Visibility.Collapsed;

        /// <summary>
        /// List owned by the caller; a template missing for an output item is created and appended
        /// to it, so the caller sees the new entry too.
        /// </summary>
        private List<ConfigurationFileItemTemplateOutput> _ConfigurationFileItemTemplateOutputs;
        private ConfigurationFileItemTemplateDemand _ConfigurationFileItemTemplateDemand;
        /// <summary>
        /// Only the third constructor sets this; the other two leave it null, and that null is what
        /// the relay-model editor receives.
        /// </summary>
        private ConfigurationFileItemTemplateRelayModel _ConfigurationFileItemTemplateModel;

        private EquipmentData _EquipmentData;
        private ConfigurationFileModel _ConfigurationFileModel;
        /// <summary>
        /// Passed unchanged to every output editor.
        /// </summary>
        private List<ConfigurationItemMemoryModel> _MemoryAddesses;

        /// <summary>
        /// Passed unchanged to every child editor.
        /// </summary>
        private bool _IndependentFile;

        /// <summary>
        /// Model_ChangedItem only ORs into this flag, so once true it can be cleared only by an
        /// outside assignment through IsNeedReset.
        /// </summary>
        private bool _IsNeedReset;
        /// <summary>
        /// True until the output editors have all loaded; Model_LoadedItem clears it.
        /// </summary>
        private bool _IsSpin = true;

        /// <summary>
        /// True while no child drop-down is open; the drop-down handlers toggle it.
        /// </summary>
        private bool _Fix = true;

        #endregion
        #region constructors

        /// <summary>
        /// Shows all visible items; a null or empty filter is turned into string.Empty, so from
        /// here LoadConfigurationItems always takes its list branch.
        /// </summary>
        public ConfigurationBusinessEViewModel(Configuration configuration, EquipmentData equipmentData, 
            ConfigurationFileModel configurationFileModel, List<ConfigurationItemMemoryModel> addresses, 
            string filter, List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs, 
            ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand, bool independentFile)
        {
            // The fields must be set before LoadConfigurationItems runs at the end, because the
            // loaders pass them on to each child editor.
            _EquipmentData = equipmentData;
            _ConfigurationFileModel = configurationFileModel;
            _MemoryAddesses = addresses;

            Name = configuration.Name;
            SelectedConfiguration = configuration;
            _ConfigurationItemOutputs = new ObservableCollection<ConfigurationItemOutputBusinessEViewModel>();
            _ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            _ConfigurationFileItemTemplateDemand = configurationFileItemTemplateDemand;

            _IndependentFile = independentFile;

            if (string.IsNullOrEmpty(filter))
                LoadConfigurationItems(string.Empty, null);
            else
                LoadConfigurationItems(filter, null);
        }

        /// <summary>
        /// Loads only the item with the given id by passing a null filter; the visibility checks of
        /// the list branch are not applied in that case.
        /// </summary>
        public ConfigurationBusinessEViewModel(Configuration configuration, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel,
            List<ConfigurationItemMemoryModel> addresses, int id, List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs,
            ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand, bool independentFile)
        {
            _EquipmentData = equipmentData;
            _ConfigurationFileModel = configurationFileModel;
            _MemoryAddesses = addresses;

            Name = configuration.Name;
            SelectedConfiguration = configuration;
            _ConfigurationItemOutputs = new ObservableCollection<ConfigurationItemOutputBusinessEViewModel>();
            _ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            _ConfigurationFileItemTemplateDemand = configurationFileItemTemplateDemand;

            _IndependentFile = independentFile;

            LoadConfigurationItems(null, id);
        }

        /// <summary>
        /// Same as the first constructor, but also takes the relay-model template that the
        /// relay-model editor writes the chosen equipment name into.
        /// </summary>
        public ConfigurationBusinessEViewModel(Configuration configuration, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel,
           List<ConfigurationItemMemoryModel> addresses, string filter, List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs,
           ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand, ConfigurationFileItemTemplateRelayModel configurationFileItemTemplateModel,
           bool independentFile)
        {
            _EquipmentData = equipmentData;
            _ConfigurationFileModel = configurationFileModel;
            _MemoryAddesses = addresses;

            Name = configuration.Name;
            SelectedConfiguration = configuration;
            _ConfigurationItemOutputs = new ObservableCollection<ConfigurationItemOutputBusinessEViewModel>();
            _ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            _ConfigurationFileItemTemplateDemand = configurationFileItemTemplateDemand;
            _ConfigurationFileItemTemplateModel = configurationFileItemTemplateModel;

            _IndependentFile = independentFile;

            if (string.IsNullOrEmpty(filter))
                LoadConfigurationItems(string.Empty, null);
            else
                LoadConfigurationItems(filter, null);
        }

        #endregion
        #region public properties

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

        public Visibility VisibilityConfigurationDemand
        {
            get
            {
                return _VisibilityConfigurationDemand;
            }
            set
            {
                _VisibilityConfigurationDemand = value;
                RaisePropertyChanged("VisibilityConfigurationDemand");
            }
        }

        public Visibility VisibilityConfigurationEquipmentName
        {
            get
            {
                return _VisibilityConfigurationEquipmentName;
            }
            set
            {
                _VisibilityConfigurationEquipmentName = value;
                RaisePropertyChanged("VisibilityConfigurationEquipmentName");
            }
        }

        public String Name { get; private set; }

        /// <summary>
        /// The loaders add to the field, so a collection assigned here receives later loads; the
        /// setter itself loads nothing.
        /// </summary>
        public ObservableCollection<ConfigurationItemOutputBusinessEViewModel> ConfigurationItems
        {
            get
            {
                return _ConfigurationItemOutputs;
            }
            set
            {
                _ConfigurationItemOutputs = value;
                RaisePropertyChanged("ConfigurationItems");
            }
        }

        public ConfigurationItemOutputBusinessEViewModel SelectedConfigurationItemOuptutViewModel
        {
            get
            {
                return _SelectedConfigurationItemOutptut;
            }
            set
            {
                _SelectedConfigurationItemOutptut = value;
                RaisePropertyChanged("SelectedConfigurationItemOuptutViewModel");
            }
        }

        public ConfigurationItemDemandBusinessEViewModel SelectedConfigurationItemViewModel
        {
            get
            {
                return _SelectedConfigurationItemDemand;
            }
            set
            {
                _SelectedConfigurationItemDemand = value;
                RaisePropertyChanged("SelectedConfigurationItemViewModel");
            }
        }

        public ConfigurationItemRelayModelBusinessEViewModel SelectedConfigurationItemEquipmentNameViewModel
        {
            get
            {
                return _SelectedConfigurationItemEquipmentName;
            }
            set
            {
                _SelectedConfigurationItemEquipmentName = value;
                RaisePropertyChanged("SelectedConfigurationItemEquipmentNameViewModel");
            }
        }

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

        public Configuration SelectedConfiguration { get; private set; }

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

        #endregion
        #region public methods

        /// <summary>
        /// Empties only the output collection; the demand and relay-model editors and the selected
        /// output keep their values.
        /// </summary>
        public void Clear()
        {
            _ConfigurationItemOutputs.Clear();
        }

        #endregion
        #region private methods

        /// <summary>
        /// Collects the candidate items and dispatches each to a loader by its ItemType string. A
        /// non-null filter selects list mode; a null filter selects single-item mode, where id must
        /// have a value.
        /// </summary>
        private void LoadConfigurationItems(string filter, int? id)
        {
            List<ConfigurationItem> configurationItems = new List<ConfigurationItem>();

            // The service implementation is resolved per equipment name.
            IConfigurationService service = IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);
            // Items of the selected configuration go in first; the items of each extra
            // configuration are then inserted at index 0, ahead of them.
            configurationItems.InsertRange(0, SelectedConfiguration.ConfigurationItems);

            Configuration externalConfiguration;

            // Example: with selected items [A, B] and extra configurations X then Y holding [x]
            // and [y], the merged list becomes [y, x, A, B]; extra configurations are re-read
            // through the service by Id.
            List<Configuration> configurations = _EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name).Where(x => x.Main == false).ToList();

            foreach (Configuration configuration in configurations)
            {
                externalConfiguration = service.FindConfigurationById(configuration.Id);
                configurationItems.InsertRange(0, externalConfiguration.ConfigurationItems);
            }

            // In list mode, items are visited by ascending Position, so output editors are added
            // in that order.
            if (filter != null)
            {
                foreach (ConfigurationItem item in configurationItems.OrderBy(x => x.Position))
                {
                    // An item is skipped when its own Visibility is false or when any entry in
                    // ConfigurationVisibilities refers to its Id.
                    if (item.Visibility && _EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault() == null)
                    {
                        // The three type checks are independent; an item whose type matches none
                        // of them is ignored.
                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputB)
                        {                            
                            LoadConfigurationItemOutput(filter, item);
                        }

                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemDemand)
                        {
                            LoadConfigurationItemDemand(item);
                        }

                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemModel)
                        {
                            LoadConfigurationItemModel(item);
                        }

                    }
                }
            }
            else
            {
                // Takes the first item with this Id in the merged list, so an extra
                // configuration's item comes before the selected one's; if none matches, item is
                // null and the ItemType access below throws a NullReferenceException.
                ConfigurationItem item = configurationItems.Where(x => x.Id == id.Value).FirstOrDefault();

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputB)
                {
                    LoadConfigurationItemOutput(null, item);
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemDemand)
                {
                    LoadConfigurationItemDemand(item);
                }

                if (item.ItemType.ToString() == General.IdentifierConfigurationItemModel)
                {
                    LoadConfigurationItemModel(item);
                }
            }
        }

        /// <summary>
        /// Adds an output editor for item unless one with the same Id is already present, creating
        /// an empty template keyed by the item's Guid when none exists.
        /// </summary>
        private void LoadConfigurationItemOutput(string filter, ConfigurationItem item)
        {
            ConfigurationItemOutputBusinessEViewModel configurationItem = _ConfigurationItemOutputs.Where(x => x.Id == item.Id).FirstOrDefault();

            if (configurationItem == null)
            {
                // Templates are matched on item.Guid, not on Id.
                ConfigurationFileItemTemplateOutput configurationFileItemTemplateOutput = _ConfigurationFileItemTemplateOutputs.Where(x => x.ConfigurationItemId == item.Guid).FirstOrDefault();

                if (configurationFileItemTemplateOutput == null)
                {
                    configurationFileItemTemplateOutput = new ConfigurationFileItemTemplateOutput();
                    // item.Guid is nullable; Value throws InvalidOperationException when it has no
                    // value.
                    configurationFileItemTemplateOutput.ConfigurationItemId = item.Guid.Value;
                    _ConfigurationFileItemTemplateOutputs.Add(configurationFileItemTemplateOutput);
                }

                // Both branches build, wire and add the editor in the same way; the filter value
                // itself is not passed on.
                if (!string.IsNullOrEmpty(filter))
                {
                    configurationItem = new ConfigurationItemOutputBusinessEViewModel(item, _EquipmentData, 
                        _ConfigurationFileModel, _MemoryAddesses, configurationFileItemTemplateOutput, _IndependentFile);
                    // Handlers are attached before InitData so that any LoadedItem or ChangedItem
                    // raised during initialisation reaches this view model.
                    configurationItem.LoadedItem += new EventHandler(Model_LoadedItem);
                    configurationItem.ChangedItem += new EventHandler(Model_ChangedItem);
                    configurationItem.DropDownClose += new EventHandler(Model_DropDownClose);
                    configurationItem.DropDownOpen += new EventHandler(Model_DropDownOpen);
                    configurationItem.InitData();

                    // The editor is added only after InitData, so a LoadedItem raised inside its
                    // InitData is checked against the editors added earlier, not against this one.
                    _ConfigurationItemOutputs.Add(configurationItem);
                    RaisePropertyChanged("ConfigurationItems");
                }
                else
                {
                    configurationItem = new ConfigurationItemOutputBusinessEViewModel(item, _EquipmentData,
                        _ConfigurationFileModel, _MemoryAddesses, configurationFileItemTemplateOutput, _IndependentFile);
                    configurationItem.LoadedItem += new EventHandler(Model_LoadedItem);
                    configurationItem.ChangedItem += new EventHandler(Model_ChangedItem);
                    configurationItem.DropDownClose += new EventHandler(Model_DropDownClose);
                    configurationItem.DropDownOpen += new EventHandler(Model_DropDownOpen);
                    configurationItem.InitData();

                    _ConfigurationItemOutputs.Add(configurationItem);
                    RaisePropertyChanged("ConfigurationItems");
                }
            }

            // Runs on every call, including a skipped duplicate, so the selection always returns
            // to the first output editor.
            if (_ConfigurationItemOutputs.Count > 0)
            {
                SelectedConfigurationItemOuptutViewModel = _ConfigurationItemOutputs[0];
            }
        }

        /// <summary>
        /// Creates the demand editor only for the first demand item seen; later demand items are
        /// ignored.
        /// </summary>
        private void LoadConfigurationItemDemand(ConfigurationItem item)
        {
            ConfigurationItemDemandBusinessEViewModel configurationItem = _SelectedConfigurationItemDemand;

            if (configurationItem == null)
            {
                configurationItem = new ConfigurationItemDemandBusinessEViewModel(item, _EquipmentData, 
                    _ConfigurationFileModel, _ConfigurationFileItemTemplateDemand, _IndependentFile);
                configurationItem.LoadedItem += new EventHandler(Model_LoadedItem);
                configurationItem.ChangedItem += new EventHandler(Model_ChangedItem);
                configurationItem.InitData();

                // The field is set directly and the notification is raised by name, bypassing the
                // property setter.
                _SelectedConfigurationItemDemand = configurationItem;
                RaisePropertyChanged("SelectedConfigurationItemViewModel");
            }
        }

        /// <summary>
        /// Same single-instance rule as the demand loader, using the relay-model template, which is
        /// null unless the third constructor was used.
        /// </summary>
        private void LoadConfigurationItemModel(ConfigurationItem item)
        {
            ConfigurationItemRelayModelBusinessEViewModel configurationItem = _SelectedConfigurationItemEquipmentName;

            if (configurationItem == null)
            {
                configurationItem = new ConfigurationItemRelayModelBusinessEViewModel(item, _EquipmentData,
                    _ConfigurationFileModel, _ConfigurationFileItemTemplateModel, _IndependentFile);
                configurationItem.LoadedItem += new EventHandler(Model_LoadedItem);
                configurationItem.ChangedItem += new EventHandler(Model_ChangedItem);
                configurationItem.InitData();

                _SelectedConfigurationItemEquipmentName = configurationItem;
                RaisePropertyChanged("SelectedConfigurationItemEquipmentNameViewModel");
            }
        }

        #endregion
        #region encapsulate methods

        /// <summary>
        /// Loading counts as finished when no output editor reports IsLoaded false, and an empty
        /// collection counts as finished. Example: a demand configuration has no output items, so
        /// when its demand editor raises LoadedItem the check finds nothing, IsSpin turns false and
        /// the demand panel becomes visible.
        /// </summary>
        private void Model_LoadedItem(object sender, EventArgs e)
        {
            if (_ConfigurationItemOutputs.Where(x => x.IsLoaded == false).FirstOrDefault() == null)
            {
                IsSpin = false;

                // Physical output, LED and logical configurations share the outputs panel; a type
                // that matches none of the checks leaves every visibility unchanged.
                if (SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationPhisicalOutput ||
                SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationLed ||
                SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationLogical)
                {
                    VisibilityConfigurationOutputs = Visibility.Visible;
                    VisibilityConfigurationDemand = Visibility.Collapsed;
                    VisibilityConfigurationEquipmentName = Visibility.Collapsed;
                }

                if (SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationDemand)
                {
                    VisibilityConfigurationOutputs = Visibility.Collapsed;
                    VisibilityConfigurationDemand = Visibility.Visible;
                    VisibilityConfigurationEquipmentName = Visibility.Collapsed;
                }

                if (SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationModel)
                {
                    VisibilityConfigurationOutputs = Visibility.Collapsed;
                    VisibilityConfigurationDemand = Visibility.Collapsed;
                    VisibilityConfigurationEquipmentName = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// The reset flag is OR-ed only with the output editor that raised the change.
        /// Changes in demand or model editors forward the event but leave the flag as it is.
        /// </summary>
        private void Model_ChangedItem(object sender, EventArgs e)
        {
            ConfigurationItemOutputBusinessEViewModel changedOutput = sender as ConfigurationItemOutputBusinessEViewModel;

            if (changedOutput != null)
            {
                IsNeedReset = IsNeedReset || changedOutput.IsNeedReset;
            }
            else
            {
                // Assigning the unchanged value still goes through the setter, so PropertyChanged
                // for IsNeedReset is raised anyway.
                IsNeedReset = IsNeedReset;
            }

            // The event is re-raised with this view model as sender, not the child editor.
            if (ChangedConfiguration != null)
                ChangedConfiguration(this, new EventArgs());
        }

        private void Model_DropDownOpen(object sender, EventArgs e)
        {
            // Fix goes false while a child drop-down is open and back to true when a drop-down
            // closes.
            Fix = false;

            if (DropDownOpen != null)
                DropDownOpen(this, new EventArgs());
        }

        private void Model_DropDownClose(object sender, EventArgs e)
        {
            Fix = true;

            if (DropDownClose != null)
                DropDownClose(this, new EventArgs());
        }

        #endregion
        #region events

        /// <summary>
        /// Raised for every ChangedItem of any child editor, after IsNeedReset has been updated.
        /// </summary>
        public event EventHandler ChangedConfiguration;

        public event EventHandler DropDownOpen;

        public event EventHandler DropDownClose;

        #endregion
    }
}
