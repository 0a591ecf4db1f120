/*
 * Builds the view state for one configuration's output and demand items. The constructor gathers
 * the selected configuration's items and the items of every non-main configuration with the same
 * name, fetched through a configuration service resolved by equipment name. It keeps the items
 * that are visible and have no entry in the equipment's visibility exclusions, then builds one
 * output child view model per item id into a master list and at most one demand child view model.
 * Child events drive the rest: LoadedItem stops the spinner and sets panel visibility, ChangedItem
 * is re-raised as ChangedConfiguration, and dropdown events toggle Fix and are forwarded. The Show
 * methods rebuild the displayed ConfigurationItems from the master list, either filtered or whole,
 * and NotIncluded empties it.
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
    /// <summary>
    /// ViewModel for the structure of some configuration item outputs.
    /// </summary>
    public class ConfigurationTemplateBusinessBViewModel : ViewModelBase
    {
        #region Variables

        /// <summary>
        /// Master list of output child view models, with at most one per item Id. Only
        /// LoadConfigurationItemOutput adds to it, and the displayed collection is always built as
        /// a copy of it.
        /// </summary>
        private ObservableCollection<ConfigurationTemplateItemOutputBusinessBViewModel>
            _ConfigurationItemOutputs;

        /// <summary>
        /// Backing field for ConfigurationItems, the subset on display. It is replaced as a whole
        /// and never edited in place.
        /// </summary>
        private ObservableCollection<ConfigurationTemplateItemOutputBusinessBViewModel>
            _ConfigurationItemOutputsView;

        /// <summary>
        /// Starts collapsed. Only Model_LoadedItem and ShowConfiguration change it.
        /// </summary>
        private Visibility _VisibilityConfigurationOutputs = Visibility.Collapsed;

        private Visibility _VisibilityConfigurationDemand = Visibility.Collapsed;

        /// <summary>
        /// Reset to the first master entry after every output item load.
        /// </summary>
        private ConfigurationTemplateItemOutputBusinessBViewModel
            _SelectedConfigurationItemOutptut;

        /// <summary>
        /// Also acts as a cache: LoadConfigurationItemDemand builds a demand view model only while
        /// this is null, so an instance never has more than one.
        /// </summary>
        private ConfigurationTemplateItemDemandBusinessBViewModel
            _SelectedConfigurationItemDemand;

        /// <summary>
        /// Starts true and is cleared by Model_LoadedItem once no output child reports IsLoaded
        /// false.
        /// </summary>
        private bool _IsSpin = true;

        /// <summary>
        /// Holds the caller's list by reference. New entries appended for items that have none are
        /// therefore visible in the caller's list as well.
        /// </summary>
        private List<ConfigurationFileItemTemplateOutput>
            _ConfigurationFileItemTemplateOutputs;

        /// <summary>
        /// May be null on entry. It is created on the first demand item.
        /// </summary>
        private ConfigurationFileItemTemplateDemand
            _ConfigurationFileItemTemplateDemand;

        /// <summary>
        /// Set true by ShowConfiguration and false by NotIncluded.
        /// </summary>
        private Boolean _IsIncluded;

        /// <summary>
        /// True except while a child output dropdown is open.
        /// </summary>
        private bool _Fix = true;

        /// <summary>
        /// Used to resolve the service by EquipmentName, to find sibling configurations and to
        /// check visibility exclusions.
        /// </summary>
        private EquipmentData _EquipmentData;

        #endregion

        #region Constructors
        /// <summary>
        /// Initialize the viewmodel with the data to show.
        /// </summary>
        /// <param name="configuration">Data to load.</param>
        /// <param name="equipmentData">Equipment data with configurations</param>
        /// <param name="configurationFileItemTemplateOutputs">Configuration file  outpust items</param>
        /// <param name="configurationFileItemTemplateDemand">Configuration file demand items</param>
        public ConfigurationTemplateBusinessBViewModel(
            Configuration configuration,
            EquipmentData equipmentData,
            List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs,
            ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand)
        {
            // Must be assigned before LoadConfigurationItems, which resolves the service through
            // it.
            _EquipmentData = equipmentData;
            Name = configuration.Name;
            _ConfigurationItemOutputs =
                new ObservableCollection<ConfigurationTemplateItemOutputBusinessBViewModel>();

              // Both template sources must be in place before loading, because the output load
              // searches and appends to this list and the demand load uses the demand entry.
              _ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
              _ConfigurationFileItemTemplateDemand = configurationFileItemTemplateDemand;

              // Starts empty. Loading fills only the master list, so nothing is displayed until a
              // Show method copies entries across.
              ConfigurationItems = new ObservableCollection
                <ConfigurationTemplateItemOutputBusinessBViewModel>();

            // Loading runs synchronously, so child LoadedItem events raised during InitData reach
            // Model_LoadedItem before the constructor returns.
            LoadConfigurationItems(configuration);
        }
        #endregion

        #region Events

        /// <summary>
        /// Raised when the file is changing.
        /// </summary>
        public event EventHandler ChangedConfiguration;

        /// <summary>
        /// Raised when the dropdown is opening.
        /// </summary>
        public event EventHandler DropDownOpen;

        /// <summary>
        /// Raised when the dropdown is closing.
        /// </summary>
        public event EventHandler DropDownClose;

        #endregion

        #region Properties

        /// <summary>
        /// Visibility of the outputs panel. It is raised to Visible by ShowConfiguration and
        /// switched by Model_LoadedItem according to configuration type.
        /// </summary>
        public Visibility VisibilityConfigurationOutputs
        {
            set
            {
                _VisibilityConfigurationOutputs = value;
                RaisePropertyChanged("VisibilityConfigurationOutputs");
            }

            get
            {
                return _VisibilityConfigurationOutputs;
            }
        }
        /// <summary>
        /// Visibility of the demand.
        /// </summary>
        public Visibility VisibilityConfigurationDemand
        {
            set
            {
                _VisibilityConfigurationDemand = value;
                RaisePropertyChanged("VisibilityConfigurationDemand");
            }

            get
            {
                return _VisibilityConfigurationDemand;
            }
        }

        /// <summary>
        /// Name of the configuration.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Available configuration items.
        /// </summary>
        public ObservableCollection
            <ConfigurationTemplateItemOutputBusinessBViewModel> ConfigurationItems
        {
            // Raising the notification makes bound views rebind, which the Show and NotIncluded
            // methods rely on when they swap in a new collection.
            set
            {
                _ConfigurationItemOutputsView = value;
                RaisePropertyChanged("ConfigurationItems");
            }

            get
            {
                return _ConfigurationItemOutputsView;
            }
        }

        /// <summary>
        /// Selected configuration items. Output.
        /// </summary>
        public ConfigurationTemplateItemOutputBusinessBViewModel
            SelectedConfigurationItemOuptutViewModel
        {
            set
            {
                _SelectedConfigurationItemOutptut = value;
                RaisePropertyChanged("SelectedConfigurationItemOuptutViewModel");
            }

            get
            {
                return _SelectedConfigurationItemOutptut;
            }
        }


        /// <summary>
        /// Selected configuration items. Demand.
        /// </summary>
        public ConfigurationTemplateItemDemandBusinessBViewModel
            SelectedConfigurationItemViewModel
        {
            set
            {
                _SelectedConfigurationItemDemand = value;
                RaisePropertyChanged("SelectedConfigurationItemViewModel");
            }

            get
            {
                return _SelectedConfigurationItemDemand;
            }
        }


        /// <summary>
        /// Holds whether the loading data animation must be shown or not.
        /// </summary>
        public bool IsSpin
        {
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }

            get
            {
                return _IsSpin;
            }
        }

        /// <summary>
        /// Selected configuration.
        /// </summary>
        public Configuration SelectedConfiguration { get; private set; }

        /// <summary>
        /// Control to allow the dropdown. Outputs.
        /// </summary>	
        public bool Fix
        {
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }

            get
            {
                return _Fix;
            }
        }


        /// <summary>
        /// Control included or not the selected configuraion.
        /// </summary>	
        public Boolean IsIncluded
        {
            set
            {
                _IsIncluded = value;
                RaisePropertyChanged("IsIncluded");
            }

            get
            {
                return _IsIncluded;
            }
        }


        #endregion

        #region Public

        /// <summary>
        /// Clear the view model.
        /// </summary>
        public void Clear()
        {
            // Empties only the master list. The displayed collection, the selections and the
            // demand view model stay as they are, and later Show calls yield empty lists because
            // nothing reloads the master list.
            _ConfigurationItemOutputs.Clear();
        }


        /// <summary>
        /// Marks the configuration as excluded and shows an empty list. The master list and the
        /// visibility flags keep their values.
        /// </summary>
        public void NotIncluded()
        {
            IsIncluded = false;
            ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessBViewModel>();
        }   

        /// <summary>
        /// Get all the items of the configuration in a lazy load.
        /// </summary>
        /// <param name="configuration">Configuration data.</param>
        /// <param name="allItems">Whether all the output items must be shown.</param>
        public void ShowConfiguration(Configuration configuration, bool allItems)
        {
            // Walks SelectedConfiguration's items with the same gathering and filtering as
            // LoadConfigurationItems, but only adjusts display state and creates no children.
            IsIncluded = true;
            IConfigurationService serviceConfiguration =
              IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);

            List<ConfigurationItem> configurationItems = new List<ConfigurationItem>();
            Configuration config;
            // The own items go in first, and each sibling's items are then inserted in front of
            // them. Because OrderBy is stable, ties on Position keep that order: own A at position
            // 2 and sibling B at position 2 yield B then A.
            configurationItems.InsertRange(0, SelectedConfiguration.ConfigurationItems);

            // Siblings are configurations in the equipment data with the same Name and Main false.
            // Only their Ids are used here.
            foreach (Configuration c in _EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name).Where(x => x.Main == false).ToList())
            {
                // The full configuration is fetched by Id, and its items are the ones merged in.
                config = serviceConfiguration.FindConfigurationById(c.Id);

                configurationItems.InsertRange(0, config.ConfigurationItems);
            }


            // Keeps items that are visible and have no ConfigurationVisibilities entry whose
            // ConfigurationItem Id matches.
            foreach (ConfigurationItem item in configurationItems.OrderBy(x => x.Position))
            {
                if (item.Visibility)
                {
                    if (_EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault() == null)
                    {
                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputB)
                        {
                            if (allItems)
                            {
                                // With allItems true, the display becomes a copy of the whole
                                // master list, rebuilt for each qualifying output item with the
                                // same result each time. With false, the filtered list chosen by
                                // the caller stays.
                                ConfigurationItems = new
                                    ObservableCollection
                                    <ConfigurationTemplateItemOutputBusinessBViewModel>(_ConfigurationItemOutputs);
                            }
                            // Visibility is only ever raised here and never collapsed. If both
                            // item kinds are present, both panels end up visible, whatever
                            // Model_LoadedItem set earlier.
                            VisibilityConfigurationOutputs = Visibility.Visible;
                        }

                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemDemand)
                        {
                            VisibilityConfigurationDemand = Visibility.Visible;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get the items of the configuration in a lazy load.
        /// Filters by configuration item.
        /// </summary>
        /// <param name="configuration">Configuration data.</param>
        /// <param name="type">Only the items with this type.</param>
        public void ShowConfigurationItems(Configuration configuration, string type)
        {
            // int.Parse throws FormatException on a non-numeric type before ShowConfiguration
            // runs, so IsIncluded stays unchanged. For example, type "3" keeps the outputs whose
            // OutputType is 3.
            ConfigurationItems =
                new ObservableCollection
                <ConfigurationTemplateItemOutputBusinessBViewModel>
                (_ConfigurationItemOutputs.Where(
                x => x.SelectedConfigurationItem.ConfigurationItemOutput.OutputType == int.Parse(type)));

            // Passing false keeps the filtered list just assigned instead of restoring all items.
            ShowConfiguration(configuration, false);
        }

        /// <summary>
        /// Get the item of the configuration.
        /// Filters by configuration item.
        /// </summary>
        /// <param name="configuration">Configuration data.</param>
        /// <param name="itemId">Only the item with this id.</param>
        public void ShowConfigurationItem(Configuration configuration, string itemId)
        {
            // Keeps the outputs whose SelectedConfigurationItem.Id equals the parsed id. A
            // non-numeric itemId throws before any state changes.
            ConfigurationItems =
                new ObservableCollection
                <ConfigurationTemplateItemOutputBusinessBViewModel>
                (_ConfigurationItemOutputs.Where(x => x.SelectedConfigurationItem.Id == int.Parse(itemId)));

            ShowConfiguration(configuration, false);
        }

        /// <summary>
        /// Load lazyly the items in the configuration.
        /// </summary>
        /// <param name="configuration">Configuration to show.</param>
        private void LoadConfigurationItems(Configuration configuration)
        {
            IConfigurationService serviceConfiguration =
                IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);

            // Must be set before any child is built: a child can raise LoadedItem during InitData,
            // and Model_LoadedItem reads SelectedConfiguration.Type. ShowConfiguration also walks
            // this value later.
            SelectedConfiguration = configuration;

            List<ConfigurationItem> configurationItems = new List<ConfigurationItem>();
            Configuration config;
            configurationItems.InsertRange(0, SelectedConfiguration.ConfigurationItems);

            foreach (Configuration c in _EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name).Where(x => x.Main == false).ToList())
            {
                config = serviceConfiguration.FindConfigurationById(c.Id);

                configurationItems.InsertRange(0, config.ConfigurationItems);
            }
            
            
            // Sorting by Position makes the master list follow Position, so its first entry, which
            // becomes the selection, has the lowest position.
            foreach (ConfigurationItem item in configurationItems.OrderBy(x=>x.Position) )
            {
                if (item.Visibility)
                {
                    if (_EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault() == null)
                    {
                        // Item types are compared as strings against the identifier constants. An
                        // item that matches neither constant is skipped.
                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputB)
                        {
                            LoadConfigurationItemOutput(item);
                        }

                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemDemand)
                        {
                            LoadConfigurationItemDemand(item);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Load lazyly a configuration item output type.
        /// </summary>
        /// <param name="item">Item to load.</param>
        private void LoadConfigurationItemOutput(ConfigurationItem item)
        {
            // If an item with the same Id was already loaded, for example because it appears both
            // in the own and in a sibling configuration, no second child is built.
            var configurationItemsOutputsBViewModel = _ConfigurationItemOutputs.Where(x => x.Id == item.Id).FirstOrDefault();

            if (configurationItemsOutputsBViewModel == null)
            {
                // Template entries are matched by the item's Guid, not its Id.
                ConfigurationFileItemTemplateOutput configFileItem =
                    _ConfigurationFileItemTemplateOutputs.Where(x => x.ConfigurationItemId == item.Guid).FirstOrDefault();

                if (configFileItem == null)
                {
                    configFileItem = new ConfigurationFileItemTemplateOutput();
                    configFileItem.ConfigurationItemId = item.Guid.Value;

                    // Appended to the caller's list so the new entry stays with the template data.
                    _ConfigurationFileItemTemplateOutputs.Add(configFileItem);
                }

                configurationItemsOutputsBViewModel = new
                    ConfigurationTemplateItemOutputBusinessBViewModel(item, _EquipmentData, configFileItem);

                // Handlers are attached before InitData so that events raised inside it are
                // caught.
                configurationItemsOutputsBViewModel.LoadedItem +=
                    new EventHandler(Model_LoadedItem);
                configurationItemsOutputsBViewModel.ChangedItem +=
                    new EventHandler(Model_ChangedItem);
                configurationItemsOutputsBViewModel.DropDownClose +=
                    new EventHandler(Model_DropDownClose);
                configurationItemsOutputsBViewModel.DropDownOpen +=
                    new EventHandler(Model_DropDownOpen);

                // During InitData the child is not yet in the master list, so an all-loaded check
                // run from Model_LoadedItem at that moment does not see it.
                configurationItemsOutputsBViewModel.InitData();

                _ConfigurationItemOutputs.Add(configurationItemsOutputsBViewModel);

                // Notifies under ConfigurationItems even though only the master list changed.
                RaisePropertyChanged("ConfigurationItems");
            }

            // Runs even when the item was already loaded, so each call resets the selection to the
            // first entry.
            if (_ConfigurationItemOutputs.Count > 0)
            {
                SelectedConfigurationItemOuptutViewModel =
                    _ConfigurationItemOutputs[0];
            }
        }

        /// <summary>
        /// Load lazyly a configuration item demand type.
        /// </summary>
        /// <param name="item">Item to load.</param>
        private void LoadConfigurationItemDemand(ConfigurationItem item)
        {
            // Only the first demand item reached, the one with the lowest Position, gets a view
            // model. Later demand items find this one and are ignored.
            ConfigurationTemplateItemDemandBusinessBViewModel
                configurationItemDemandBViewModel = _SelectedConfigurationItemDemand;

            if (configurationItemDemandBViewModel == null)
            {
                // A missing demand template is created here and kept only in this field. The
                // caller does not receive it.
                if (_ConfigurationFileItemTemplateDemand == null)
                {
                    _ConfigurationFileItemTemplateDemand = new ConfigurationFileItemTemplateDemand();
                }
                configurationItemDemandBViewModel = new
                    ConfigurationTemplateItemDemandBusinessBViewModel(item, _EquipmentData, _ConfigurationFileItemTemplateDemand);

                // Demand children get no dropdown handlers, so they never affect Fix.
                configurationItemDemandBViewModel.LoadedItem +=
                    new EventHandler(Model_LoadedItem);
                configurationItemDemandBViewModel.ChangedItem +=
                    new EventHandler(Model_ChangedItem);

                // The demand child raises LoadedItem synchronously, so Model_LoadedItem runs
                // before this view model is stored.
                configurationItemDemandBViewModel.InitData();

                // The field is set directly and the notification is raised by hand, which has the
                // same effect as the property setter.
                _SelectedConfigurationItemDemand = configurationItemDemandBViewModel;

                RaisePropertyChanged("SelectedConfigurationItemViewModel");
            }
        }
        #endregion

        #region Private

        /// <summary>
        /// A loaded item is shown. Hide de running animation if necessary.
        /// </summary>
        /// <param name="sender">Who is sending the event.</param>
        /// <param name="e">Event arguments.</param>
        void Model_LoadedItem(object sender, EventArgs e)
        {
            // "All loaded" means no output child reports IsLoaded false. With an empty master list
            // this holds at once, so in a demand-only configuration the demand child's event stops
            // the spinner.
            if (_ConfigurationItemOutputs.Where(x => !x.IsLoaded).FirstOrDefault() == null)
            {
                IsSpin = false;

                // The configuration type is compared as a string. The three output kinds show the
                // outputs panel, demand shows the demand panel, and any other type leaves
                // visibility unchanged.
                if (SelectedConfiguration.Type.ToString() ==
                    General.IdentifierConfigurationPhisicalOutput ||
                    SelectedConfiguration.Type.ToString() ==
                    General.IdentifierConfigurationLed ||
                    SelectedConfiguration.Type.ToString() ==
                    General.IdentifierConfigurationLogical)
                {
                    VisibilityConfigurationOutputs = Visibility.Visible;
                    VisibilityConfigurationDemand = Visibility.Collapsed;
                }

                if (SelectedConfiguration.Type.ToString() ==
                    General.IdentifierConfigurationDemand)
                {
                    VisibilityConfigurationOutputs = Visibility.Collapsed;
                    VisibilityConfigurationDemand = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// A change has been done in the viewmodel. Fired 
        /// the changed event to indicate that something has been changed.
        /// Used to manage changes in template.
        /// </summary>
        /// <param name="sender">Who fires the event</param>
        /// <param name="e">Arguments of the event.</param>
        void Model_ChangedItem(object sender, EventArgs e)
        {
            // Re-raised with this view model as sender, so handlers cannot tell which child
            // changed.
            if (ChangedConfiguration != null)
            {
                ChangedConfiguration(this, new EventArgs());
            }
        }

        /// <summary>
        /// The dropdown has been opened..
        /// </summary>
        /// <param name="sender">Who fires the event</param>
        /// <param name="e">Arguments of the event.</param>
        void Model_DropDownOpen(object sender, EventArgs e)
        {
            // Fix is false while a child dropdown is open, and the event is forwarded with this
            // view model as sender.
            Fix = false;

            if (DropDownOpen != null)
            {
                DropDownOpen(this, new EventArgs());
            }
        }

        /// <summary>
        /// The dropdown is closing
        /// </summary>
        /// <param name="sender">Who fires the event</param>
        /// <param name="e">Arguments of the event.</param>
        void Model_DropDownClose(object sender, EventArgs e)
        {
            // Restores Fix when the child dropdown closes, then forwards the event.
            Fix = true;

            if (DropDownClose != null)
            {
                DropDownClose(this, new EventArgs());
            }
        }
        #endregion
    }
}
