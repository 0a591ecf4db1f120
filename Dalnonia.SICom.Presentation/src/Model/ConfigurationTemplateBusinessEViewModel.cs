/*
 * A WPF view model that builds one child view model per displayable item of a named configuration
 * and of its non-main siblings, and drives which panels are shown. The constructor stores the
 * template records and calls LoadConfigurationItems, which merges the item lists, keeps visible
 * items not listed in the equipment's ConfigurationVisibilities, and creates output children plus
 * a single demand child. Children report back through events: once no output child is still
 * unloaded, the spinner stops and panel visibility is chosen by configuration type, while change
 * and drop-down events are re-raised with this view model as sender. ShowConfiguration and
 * ShowConfigurationItem later fill the bound ConfigurationItems from the loaded outputs, and
 * NotIncluded empties it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Domain.Equipment;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationTemplateBusinessEViewModel : ViewModelBase
    {
        /// <summary>
        /// Holds every loaded output child; ConfigurationItems is the bound subset and is replaced
        /// with new collections, so changes to this list do not reach the view by themselves.
        /// </summary>
        ObservableCollection<ConfigurationTemplateItemOutputBusinessEViewModel> _ConfigurationItemOutputs;
        private ObservableCollection<ConfigurationTemplateItemOutputBusinessEViewModel> _ConfigurationItemOutputsView;
        private ConfigurationTemplateItemOutputBusinessEViewModel _SelectedConfigurationItemOutptut;
        private ConfigurationTemplateItemDemandBusinessEViewModel _SelectedConfigurationItemDemand;
        /// <summary>
        /// The caller's list reference is kept, so records appended by LoadConfigurationItemOutput
        /// are visible to whoever passed the list in.
        /// </summary>
        private List<ConfigurationFileItemTemplateOutput> _ConfigurationFileItemTemplateOutputs;
        private ConfigurationFileItemTemplateDemand _ConfigurationFileItemTemplateDemand;

        private Visibility _VisibilityConfigurationOutputs = Visibility.Collapsed;
        public Visibility VisibilityConfigurationOutputs
        {
            get { return _VisibilityConfigurationOutputs; }
            set { _VisibilityConfigurationOutputs = value; RaisePropertyChanged("VisibilityConfigurationOutputs"); }
        }
        private Visibility _VisibilityConfigurationDemand = Visibility.Collapsed;
        public Visibility VisibilityConfigurationDemand
        {
            get { return _VisibilityConfigurationDemand; }
            set { _VisibilityConfigurationDemand = value; RaisePropertyChanged("VisibilityConfigurationDemand"); }
        }
        private bool _IsIncluded;
        /// <summary>
        /// The spinner stays on until Model_LoadedItem finds no output child with IsLoaded false.
        /// </summary>
        private bool _IsSpin = true;
        /// <summary>
        /// False while a child's drop-down is open, true again when it closes.
        /// </summary>
        private bool _Fix = true;
        private EquipmentData _EquipmentData;
        public string Name { get; private set; }
        public ObservableCollection<ConfigurationTemplateItemOutputBusinessEViewModel> ConfigurationItems
        {
            get { return _ConfigurationItemOutputsView; }
            set { _ConfigurationItemOutputsView = value; RaisePropertyChanged("ConfigurationItems"); }
        }
        public ConfigurationTemplateItemOutputBusinessEViewModel SelectedConfigurationItemOuptutViewModel
        {
            get { return _SelectedConfigurationItemOutptut; }
            set { _SelectedConfigurationItemOutptut = value; RaisePropertyChanged("SelectedConfigurationItemOuptutViewModel"); }
        }
        public ConfigurationTemplateItemDemandBusinessEViewModel SelectedConfigurationItemViewModel
        {
            get { return _SelectedConfigurationItemDemand; }
            set { _SelectedConfigurationItemDemand = value; RaisePropertyChanged("SelectedConfigurationItemViewModel"); }
        }
        public bool IsSpin
        {
            get { return _IsSpin; }
            set { _IsSpin = value; RaisePropertyChanged("IsSpin"); }
        }
        public Configuration SelectedConfiguration { get; private set; }
        public bool Fix
        {
            get { return _Fix; }
            set { _Fix = value; RaisePropertyChanged("Fix"); }
        }
        public bool IsIncluded
        {
            get { return _IsIncluded; }
            set { _IsIncluded = value; RaisePropertyChanged("IsIncluded"); }
        }

        /// <summary>
        /// ConfigurationItems starts empty and loading only fills the internal list, so nothing is
        /// shown until ShowConfiguration or ShowConfigurationItem runs.
        /// </summary>
        public ConfigurationTemplateBusinessEViewModel(Configuration configuration, EquipmentData equipmentData, List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs, ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand)
        {
            _EquipmentData = equipmentData;
            Name = configuration.Name;

            _ConfigurationItemOutputs = new ObservableCollection<ConfigurationTemplateItemOutputBusinessEViewModel>();
            _ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            _ConfigurationFileItemTemplateDemand = configurationFileItemTemplateDemand;
            
            ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessEViewModel>();            
            LoadConfigurationItems(configuration);
        }
        public event EventHandler ChangedConfiguration;
        public event EventHandler DropDownOpen;
        public event EventHandler DropDownClose;
        /// <summary>
        /// Empties only the internal list; ConfigurationItems holds its own copy and keeps its
        /// entries, and event subscriptions on the removed children stay attached.
        /// </summary>
        public void Clear()
        {
            _ConfigurationItemOutputs.Clear();
        }        
        public void NotIncluded()
        {
            IsIncluded = false;
            ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessEViewModel>();
        }
        /// <summary>
        /// Repeats the merge and filter of LoadConfigurationItems against SelectedConfiguration,
        /// but only to set visibility: a panel becomes visible if any qualifying item has its type.
        /// Panels are never collapsed here.
        /// </summary>
        public void ShowConfiguration(Configuration configuration, bool allItems)
        {
            IsIncluded = true;
            IConfigurationService configurationService = IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);
            List<ConfigurationItem> configurationItems = new List<ConfigurationItem>();                
            // InsertRange at index 0 puts sibling items before the main ones; the later OrderBy
            // sorts by Position and is stable, so items with equal positions keep that
            // sibling-first order.
            configurationItems.InsertRange(0, SelectedConfiguration.ConfigurationItems);

            // Siblings share the Name and have Main false; each is fetched again by Id from the
            // service resolved for this equipment name, and its items are used instead of the
            // cached entry's.
            foreach (Configuration c1 in _EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name && !x.Main).ToList())
            {
                Configuration newConfiguration = configurationService.FindConfigurationById(c1.Id);
                configurationItems.InsertRange(0, newConfiguration.ConfigurationItems);
            }

            foreach (ConfigurationItem item in configurationItems.OrderBy(x => x.Position))
            {
                if (item.Visibility)
                {
                    // An item listed in ConfigurationVisibilities is skipped even when its own
                    // Visibility flag is true.
                    if (_EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault() == null)
                    {
                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputB)
                        {
                            // Each qualifying output item rebuilds the same full copy, so with
                            // allItems every loaded output child is shown.
                            if (allItems)
                                ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessEViewModel>(_ConfigurationItemOutputs);
                            VisibilityConfigurationOutputs = Visibility.Visible;                            
                        }
                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemDemand)
                        { VisibilityConfigurationDemand = Visibility.Visible; }
                    }
                }
            }                
        }
        /// <summary>
        /// int.Parse throws on a non-numeric itemId. With itemId "7", only children whose
        /// SelectedConfigurationItem.Id is 7 are kept, and passing false below stops
        /// ShowConfiguration from replacing that filtered collection.
        /// </summary>
        public void ShowConfigurationItem(Configuration configuration, string itemId)
        {
            ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessEViewModel>(_ConfigurationItemOutputs.Where(x => x.SelectedConfigurationItem.Id == int.Parse(itemId)));
            ShowConfiguration(configuration, false);
        }        
        private void LoadConfigurationItems(Configuration configuration)
        {
            IConfigurationService configurationService = IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);
            // Set before anything else because ShowConfiguration and Model_LoadedItem both read
            // SelectedConfiguration.
            SelectedConfiguration = configuration;            
            List<ConfigurationItem> configurationItems = new List<ConfigurationItem>();
            configurationItems.InsertRange(0, SelectedConfiguration.ConfigurationItems);
            
            foreach (Configuration c1 in _EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name && !x.Main).ToList())
            {
                Configuration newConfiguration = configurationService.FindConfigurationById(c1.Id);
                configurationItems.InsertRange(0, newConfiguration.ConfigurationItems);
            }

            foreach (ConfigurationItem item in configurationItems.OrderBy(x => x.Position))
            {
                if (item.Visibility)
                {                    
                    if (_EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault() == null)
                    {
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
        private void LoadConfigurationItemOutput(ConfigurationItem item)
        {
            // Looking up by Id means an item that appears in both the main and a sibling list gets
            // only one child.
            ConfigurationTemplateItemOutputBusinessEViewModel configItem = _ConfigurationItemOutputs.Where(x => x.Id == item.Id).FirstOrDefault();

            if (configItem == null)
            {
                // Template records are matched on the item's Guid; when none matches, a new record
                // is created from Guid.Value and added to the shared list so the child's settings
                // have somewhere to be stored.
                ConfigurationFileItemTemplateOutput configFileItem = _ConfigurationFileItemTemplateOutputs.Where(x => x.ConfigurationItemId == item.Guid).FirstOrDefault();
                if (configFileItem == null)
                {
                    configFileItem = new ConfigurationFileItemTemplateOutput();
                    configFileItem.ConfigurationItemId = item.Guid.Value;
                    _ConfigurationFileItemTemplateOutputs.Add(configFileItem);
                }

                configItem = new ConfigurationTemplateItemOutputBusinessEViewModel(item, _EquipmentData, configFileItem);
                // Handlers are attached before InitData, so events raised while it runs already
                // reach this view model.
                configItem.LoadedItem += new EventHandler(Model_LoadedItem);
                configItem.ChangedItem += new EventHandler(Model_ChangedItem);
                configItem.DropDownClose += new EventHandler(Model_DropDownClose);
                configItem.DropDownOpen += new EventHandler(Model_DropDownOpen);
                configItem.InitData();
                _ConfigurationItemOutputs.Add(configItem);
                RaisePropertyChanged("ConfigurationItems");
            }
            // The selection is reset to the first output child every time an output item is
            // processed, so after loading it points at the first one created.
            if (_ConfigurationItemOutputs.Count > 0)
                SelectedConfigurationItemOuptutViewModel = _ConfigurationItemOutputs[0];
        }

        private void LoadConfigurationItemDemand(ConfigurationItem item)
        {
            // Only the first demand item gets a child; later demand items find the field already
            // set and are skipped.
            ConfigurationTemplateItemDemandBusinessEViewModel demand = _SelectedConfigurationItemDemand;
            if (demand == null)
            {
                // A null demand record from the caller is replaced with an empty one held only in
                // this field.
                if (_ConfigurationFileItemTemplateDemand == null)
                {
                    _ConfigurationFileItemTemplateDemand = new ConfigurationFileItemTemplateDemand();
                }

                demand = new ConfigurationTemplateItemDemandBusinessEViewModel(item, _EquipmentData, _ConfigurationFileItemTemplateDemand);
                demand.LoadedItem += new EventHandler(Model_LoadedItem);
                demand.ChangedItem += new EventHandler(Model_ChangedItem);
                demand.InitData();
                _SelectedConfigurationItemDemand = demand;
                RaisePropertyChanged("SelectedConfigurationItemViewModel");
            }            
        }

        /// <summary>
        /// Runs on every LoadedItem, from the demand child as well as output children, and acts
        /// only when no output child is unloaded. Example: with three output children, the event
        /// after the second loads does nothing and the one after the third stops the spinner; with
        /// no output children, the first event completes at once.
        /// </summary>
        private void Model_LoadedItem(object sender, EventArgs e)
        {
            ConfigurationTemplateItemOutputBusinessEViewModel x = _ConfigurationItemOutputs.Where(y => !y.IsLoaded).FirstOrDefault();
            if (x == null)
            {
                IsSpin = false;

                // Physical output, LED and logical configurations show the outputs panel, demand
                // configurations show the demand panel, and any other type leaves both
                // visibilities as they were.
                if (SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationPhisicalOutput || 
                    SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationLed || 
                    SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationLogical)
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
        /// <summary>
        /// The event is re-raised with this view model as sender, so subscribers see the
        /// configuration rather than the individual item.
        /// </summary>
        private void Model_ChangedItem(object sender, EventArgs e)
        {
            if (ChangedConfiguration != null)
                ChangedConfiguration(this, new EventArgs());
        }
        private void Model_DropDownOpen(object sender, EventArgs e)
        {
            // Fix is cleared before DropDownOpen is raised, so handlers already see it as false.
            Fix = false;
            if (DropDownOpen != null)
                DropDownOpen(this, new EventArgs());
        }
        private void Model_DropDownClose(object sender, EventArgs e)
        {
            // Fix is restored before DropDownClose is raised, mirroring the open handler.
            Fix = true;
            if (DropDownClose != null)
                DropDownClose(this, new EventArgs());
        }
    }
}
