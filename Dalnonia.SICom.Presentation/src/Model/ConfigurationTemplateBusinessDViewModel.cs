/*
 * Builds a view model for one configuration that collects its output-type items, plus those of
 * every non-main configuration with the same name in the equipment data, into child view models
 * for display. The constructor loads these children once into a private full collection, each tied
 * to a template output record from a shared list. The Show methods then set the bound
 * ConfigurationItems to the full collection or a filtered copy of it. Events from the children
 * come back through the handlers: loading ends the spinner and sets output visibility, while
 * change and dropdown events are raised again to this model's listeners.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using System.Windows;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationTemplateBusinessDViewModel : ViewModelBase
    {
        #region Constructors

        /// <summary>
        /// Full set of child view models, filled only while loading; ConfigurationItems is the
        /// subset on display, and Clear empties only this one.
        /// </summary>
        private ObservableCollection<ConfigurationTemplateItemOutputBusinessDViewModel>
           _ConfigurationItemOutputs;

        /// <summary>
        /// Backing field for ConfigurationItems; the Show methods and NotIncluded assign a new
        /// collection instead of editing it, so the setter raises the change notification.
        /// </summary>
        private ObservableCollection<ConfigurationTemplateItemOutputBusinessDViewModel> _ConfigurationItemOutputsView;

        private ConfigurationTemplateItemOutputBusinessDViewModel _SelectedConfigurationItemOutptut;


        /// <summary>
        /// The caller's own list object, not a copy, so records added here for items with no match
        /// are also added to the caller's list.
        /// </summary>
        private List<ConfigurationFileItemTemplateOutput> _ConfigurationFileItemTemplateOutputs;

        private Visibility _VisibilityConfigurationOutputs = Visibility.Collapsed;

        private bool _IsIncluded;

        /// <summary>
        /// Starts true and is cleared by Model_LoadedItem only once no child is still unloaded.
        /// </summary>
        private bool _IsSpin = true;

        private EquipmentData _EquipmentData;

        public ConfigurationTemplateBusinessDViewModel(Configuration configuration, EquipmentData equipmentData,
            List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs,
            ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand)
        {
            _EquipmentData = equipmentData;
            Name = configuration.Name;
            _ConfigurationItemOutputs = new ObservableCollection<ConfigurationTemplateItemOutputBusinessDViewModel>();

            _ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;

            // Starts empty; loading fills only the private collection, so nothing is displayed
            // until a Show method runs.
            ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessDViewModel>();

            // Must run last, because loading reads _EquipmentData and
            // _ConfigurationFileItemTemplateOutputs, which are set above.
            LoadConfigurationItems(configuration);
        }

        #endregion

        #region View

        /// <summary>
        /// False while a child's dropdown is open, set back to true when it closes.
        /// </summary>
        private bool _Fix = true;

        public event EventHandler ChangedConfiguration;
        public event EventHandler DropDownOpen;
        public event EventHandler DropDownClose;

        public Visibility VisibilityConfigurationOutputs
        {
            get { return _VisibilityConfigurationOutputs; }
            set
            {
                _VisibilityConfigurationOutputs = value;
                RaisePropertyChanged("VisibilityConfigurationOutputs");
            }
        }

        public string Name { get; private set; }

        public ObservableCollection<ConfigurationTemplateItemOutputBusinessDViewModel> ConfigurationItems
        {
            get { return _ConfigurationItemOutputsView; }
            set
            {
                _ConfigurationItemOutputsView = value;
                RaisePropertyChanged("ConfigurationItems");
            }
        }

        public ConfigurationTemplateItemOutputBusinessDViewModel SelectedConfigurationItemOuptutViewModel
        {
            get { return _SelectedConfigurationItemOutptut; }
            set
            {
                _SelectedConfigurationItemOutptut = value;
                RaisePropertyChanged("SelectedConfigurationItemOuptutViewModel");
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

        public Configuration SelectedConfiguration { get; private set; }

        public bool Fix
        {
            get { return _Fix; }
            set
            {
                _Fix = value;
                RaisePropertyChanged("Fix");
            }
        }


        public bool IsIncluded
        {
            get { return _IsIncluded; }
            set
            {
                _IsIncluded = value;
                RaisePropertyChanged("IsIncluded");
            }
        }

        #endregion

        #region Methods

        public void Clear()
        {
            _ConfigurationItemOutputs.Clear();
        }

        public void NotIncluded()
        {
            IsIncluded = false;
            // Only the displayed collection is replaced; the loaded children stay, so a later Show
            // call can display them again.
            ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessDViewModel>();

        }

        /// <summary>
        /// Rebuilds the same merged item list as loading, from SelectedConfiguration. For each
        /// visible output item with no hiding entry, it shows the outputs panel. When allItems is
        /// true, it also displays the full collection; when false, the subset a filter method set
        /// just before is kept.
        /// </summary>
        public void ShowConfiguration(Configuration configuration, bool allItems)
        {
            IsIncluded = true;
            // The service instance is resolved by the equipment's name.
            var configurationService = IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);
            var configurationItems = new List<ConfigurationItem>();

            // Items of the other configurations are inserted at index 0, ahead of these. Because
            // OrderBy is stable, on equal Position the items fetched last come first.
            configurationItems.InsertRange(0, SelectedConfiguration.ConfigurationItems);

            foreach (var itemConfiguration in
                    _EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name).Where(x => !x.Main).
                    ToList())
            {
                // Items are taken from the configuration the service returns for each id, not from
                // the entry in Configurations.
                var resultConfiguration = configurationService.FindConfigurationById(itemConfiguration.Id);
                configurationItems.InsertRange(0, resultConfiguration.ConfigurationItems);
            }

            foreach (var itemConfiguration in configurationItems.OrderBy(x => x.Position))
            {
                // Quitar los items a mostrar  que no sean visibles
                if (!itemConfiguration.Visibility) continue;
                // Any ConfigurationVisibilities entry for the item's id hides it, whatever else
                // the entry holds.
                var resultVisibility =
                    _EquipmentData.ConfigurationVisibilities.Where(
                        x => x.ConfigurationItem.Id == itemConfiguration.Id).FirstOrDefault();

                if (resultVisibility != null) continue;

                // Only items whose type text equals the output-D identifier count; all other types
                // are skipped.
                if (itemConfiguration.ItemType.ToString() == General.IdentifierConfigurationItemOutputD)
                {
                    if (allItems)
                        ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessDViewModel>
                            (_ConfigurationItemOutputs);
                    VisibilityConfigurationOutputs = Visibility.Visible;
                }
            }
        }

        public void ShowConfigurationItems(Configuration configuration, string type)
        {
            // Keeps children whose output type equals the parsed number, e.g. type "2" keeps those
            // with OutputType 2. A non-numeric type makes int.Parse throw while the collection is
            // built.
            ConfigurationItems =
            new ObservableCollection<ConfigurationTemplateItemOutputBusinessDViewModel>(
                _ConfigurationItemOutputs.Where(x => x.SelectedConfigurationItem.ConfigurationItemOutput.OutputType == int.Parse(type)));
            ShowConfiguration(configuration, false);
        }

        public void ShowConfigurationItem(Configuration configuration, string itemId)
        {
            // Same as the type filter, but matching the item id, so it normally yields at most one
            // child; a non-numeric itemId throws.
            ConfigurationItems = new
                ObservableCollection<ConfigurationTemplateItemOutputBusinessDViewModel>(
                    _ConfigurationItemOutputs.Where(x => x.SelectedConfigurationItem.Id == int.Parse(itemId)));
            ShowConfiguration(configuration, false);
        }

        private void LoadConfigurationItems(Configuration configuration)
        {
            var configurationService = IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);
            // Stored for later use by the Show methods and by Model_LoadedItem.
            SelectedConfiguration = configuration;

            var configurationItems = new List<ConfigurationItem>();

            configurationItems.InsertRange(0, SelectedConfiguration.ConfigurationItems);

            foreach (var itemConfiguration in
                    _EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name).Where(x => !x.Main).
                    ToList())
            {
                var resultConfiguration = configurationService.FindConfigurationById(itemConfiguration.Id);
                configurationItems.InsertRange(0, resultConfiguration.ConfigurationItems);
            }

            foreach (var itemConfiguration in configurationItems.OrderBy(x => x.Position))
            {
                // Quitar los items a mostrar  que no sean visibles
                if (!itemConfiguration.Visibility) continue;
                var resultVisibility =
                    _EquipmentData.ConfigurationVisibilities.Where(
                        x => x.ConfigurationItem.Id == itemConfiguration.Id).FirstOrDefault();

                if (resultVisibility != null) continue;

                if (itemConfiguration.ItemType.ToString() == General.IdentifierConfigurationItemOutputD)
                {
                    // The item is passed on individually; the called method ignores items that
                    // already have a child.
                    LoadConfigurationItemOutput(itemConfiguration);
                }
            }
        }

        private void LoadConfigurationItemOutput(ConfigurationItem item)
        {
            // Lookup by Id, so an item met twice in the merged list still gets only one child view
            // model.
            var result =
                _ConfigurationItemOutputs.Where(x => x.Id == item.Id).FirstOrDefault();

            if (result == null)
            {
                // Links the item to its template record by Guid. With no match, a new record is
                // created and appended to the shared list; Guid.Value requires the item to have a
                // Guid.
                var configurationFileTemplateOutput =
                    _ConfigurationFileItemTemplateOutputs.Where(x => x.ConfigurationItemId == item.Guid).
                        FirstOrDefault();

                if (configurationFileTemplateOutput == null)
                {
                    configurationFileTemplateOutput = new ConfigurationFileItemTemplateOutput();
                    configurationFileTemplateOutput.ConfigurationItemId = item.Guid.Value;
                    _ConfigurationFileItemTemplateOutputs.Add(configurationFileTemplateOutput);
                }

                var itemConfigurationViewModel = new ConfigurationTemplateItemOutputBusinessDViewModel(item,
                                                                             _EquipmentData,
                                                                             configurationFileTemplateOutput);

                // Handlers are attached before InitData, so events it raises reach this model.
                itemConfigurationViewModel.LoadedItem += Model_LoadedItem;
                itemConfigurationViewModel.ChangedItem += Model_ChangedItem;
                itemConfigurationViewModel.DropDownClose += Model_DropDownClose;
                itemConfigurationViewModel.DropDownOpen += Model_DropDownOpen;
                itemConfigurationViewModel.InitData();
                // Only the private collection grows; the notification fires, but the displayed
                // collection is unchanged.
                _ConfigurationItemOutputs.Add(itemConfigurationViewModel);
                RaisePropertyChanged("ConfigurationItems");
            }

            // Selection is reset to the first child after every call, even when no child was
            // added.
            if (_ConfigurationItemOutputs.Count > 0)
                SelectedConfigurationItemOuptutViewModel = _ConfigurationItemOutputs[0];

        }

        /// <summary>
        /// Every child's LoadedItem runs this check, so the work below happens once no child has
        /// IsLoaded false.
        /// </summary>
        private void Model_LoadedItem(object sender, EventArgs e)
        {
            if (
                _ConfigurationItemOutputs.Where(x => x.IsLoaded == false).FirstOrDefault() == null)
            {
                IsSpin = false;

                // The outputs panel shows only for physical output, LED and logical
                // configurations; any other type collapses it.
                if (SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationPhisicalOutput ||
                    SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationLed ||
                    SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationLogical)
                    VisibilityConfigurationOutputs = Visibility.Visible;
                else
                    VisibilityConfigurationOutputs = Visibility.Collapsed;
            }
        }

        private void Model_ChangedItem(object sender, EventArgs e)
        {
            // Raised again with this model as sender and fresh EventArgs, so listeners never see
            // the child.
            if (ChangedConfiguration != null)
                ChangedConfiguration(this, new EventArgs());
        }

        private void Model_DropDownOpen(object sender, EventArgs e)
        {
            // Cleared before the event is raised, so listeners already see Fix as false.
            Fix = false;
            if (DropDownOpen != null)
                DropDownOpen(this, new EventArgs());
        }

        private void Model_DropDownClose(object sender, EventArgs e)
        {
            // Set back before notifying, so listeners of DropDownClose see Fix as true.
            Fix = true;
            if (DropDownClose != null)
                DropDownClose(this, new EventArgs());
        }

        #endregion
    }
}
