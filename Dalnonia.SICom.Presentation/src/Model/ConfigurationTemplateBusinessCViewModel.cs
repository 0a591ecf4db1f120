/*
 * Builds the presentation state for one configuration of an equipment. It gathers the
 * configuration's own items and those of same-named non-main configurations, creates one child
 * view model per visible output or input item, and pairs each child with a file template that is
 * either found in or appended to lists owned by the caller. The children live in master
 * collections, while the bound ConfigurationItemOutputs and ConfigurationItemInputs expose
 * separate view collections that the Show methods fill with all children or a filtered subset and
 * that NotIncluded empties. Child events flow up: loading ends the spinner and picks the visible
 * panel, item changes become ChangedConfiguration, and drop-down events toggle Fix and are
 * re-raised.
 */
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Presentation.Core;
using System.Collections.Generic;
using System.Linq;
using Dalnonia.SICom.Infrastructure.Resources;
using System.Windows;
using System;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationTemplateBusinessCViewModel : ViewModelBase
    {
        #region Attributes
        /// <summary>
        /// Master lists that hold every child view model built during construction, at most one per
        /// configuration item id. The Show methods only read them, so a filter can always be
        /// rebuilt from the full set.
        /// </summary>
        private ObservableCollection<ConfigurationTemplateItemOutputBusinessCViewModel> _ConfigurationItemOutputs;
        private ObservableCollection<ConfigurationTemplateItemInputBusinessCViewModel> _ConfigurationItemInputs;

        /// <summary>
        /// Collections bound through ConfigurationItemInputs and ConfigurationItemOutputs. They are
        /// fresh copies or filtered subsets of the master lists, so adding to or clearing one side
        /// leaves the other unchanged.
        /// </summary>
        private ObservableCollection<ConfigurationTemplateItemInputBusinessCViewModel> _ConfigurationItemInputsView;
        private ObservableCollection<ConfigurationTemplateItemOutputBusinessCViewModel> _ConfigurationItemOutputsView;

        private ConfigurationTemplateItemOutputBusinessCViewModel _SelectedConfigurationItemOutptut;
        private ConfigurationTemplateItemInputBusinessCViewModel _SelectedConfigurationItemInput;

        /// <summary>
        /// Kept by reference from the constructor caller, so templates created here for items that
        /// lack one are appended to the caller's own lists.
        /// </summary>
        private List<ConfigurationFileItemTemplateOutput> _ConfigurationFileItemTemplateOutputs;
        private List<ConfigurationFileItemTemplateInput> _ConfigurationFileItemTemplateInputs;

        private bool _IsIncluded;

        /// <summary>
        /// Both panels start collapsed and become visible only through ShowConfiguration or
        /// Model_LoadedItem.
        /// </summary>
        private Visibility _VisibilityConfigurationOutputs = Visibility.Collapsed;
        private Visibility _VisibilityConfigurationInputs = Visibility.Collapsed;
        private EquipmentData _EquipmentData;

        /// <summary>
        /// IsSpin stays true until Model_LoadedItem finds no unloaded output child. Fix is cleared
        /// while a child drop-down is open and set again when it closes.
        /// </summary>
        private bool _IsSpin = true;
        private bool _Fix = true;
        #endregion

        #region Constructor
        public ConfigurationTemplateBusinessCViewModel(Configuration configuration, EquipmentData equipmentData, List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs, List<ConfigurationFileItemTemplateInput> configurationFileItemTemplateInputs)
        {
            // _EquipmentData must be set before LoadConfigurationItems runs, because that method
            // resolves the service by equipment name and reads the equipment's configurations and
            // visibility overrides.
            this._EquipmentData = equipmentData;
            this.Name = configuration.Name;
            this._ConfigurationItemOutputs = new ObservableCollection<ConfigurationTemplateItemOutputBusinessCViewModel>();
            this._ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            this._ConfigurationItemInputs = new ObservableCollection<ConfigurationTemplateItemInputBusinessCViewModel>();
            this._ConfigurationFileItemTemplateInputs = configurationFileItemTemplateInputs;

            // The bound view collections start empty, so nothing is listed until a Show method
            // copies children in, even though the master lists fill during loading below.
            this.ConfigurationItemOutputs = new ObservableCollection<ConfigurationTemplateItemOutputBusinessCViewModel>();
            this.ConfigurationItemInputs = new ObservableCollection<ConfigurationTemplateItemInputBusinessCViewModel>();

            this.LoadConfigurationItems(configuration);
        }
        #endregion

        #region Events
        public event EventHandler ChangedConfiguration;
        public event EventHandler DropDownOpen;
        public event EventHandler DropDownClose;
        #endregion

        #region Properties
        public Visibility VisibilityConfigurationOutputs
        {
            get { return this._VisibilityConfigurationOutputs; }
            set 
            {
                this._VisibilityConfigurationOutputs = value;
                this.RaisePropertyChanged("VisibilityConfigurationOutputs");
            }
        }
        public Visibility VisibilityConfigurationInputs
        {
            get { return this._VisibilityConfigurationInputs; }
            set
            {
                this._VisibilityConfigurationInputs = value;
                this.RaisePropertyChanged("VisibilityConfigurationInputs");
            }
        }

        public string Name { get; private set; }

        public ObservableCollection<ConfigurationTemplateItemOutputBusinessCViewModel> ConfigurationItemOutputs
        {
            get { return this._ConfigurationItemOutputsView; }
            set
            {
                this._ConfigurationItemOutputsView = value;
                this.RaisePropertyChanged("ConfigurationItemOutputs");
            }
        }

        public ObservableCollection<ConfigurationTemplateItemInputBusinessCViewModel> ConfigurationItemInputs
        {
            get { return this._ConfigurationItemInputsView; }
            set
            {
                this._ConfigurationItemInputsView = value;
                this.RaisePropertyChanged("ConfigurationItemInputs");
            }
        }

        public ConfigurationTemplateItemOutputBusinessCViewModel SelectedConfigurationItemOuptutViewModel
        {
            get { return this._SelectedConfigurationItemOutptut; }
            set
            {
                this._SelectedConfigurationItemOutptut = value;
                this.RaisePropertyChanged("SelectedConfigurationItemOuptutViewModel");
            }
        }

        public ConfigurationTemplateItemInputBusinessCViewModel SelectedConfigurationItemInputViewModel
        {
            get { return this._SelectedConfigurationItemInput; }
            set
            {
                this._SelectedConfigurationItemInput = value;
                this.RaisePropertyChanged("SelectedConfigurationItemInputViewModel");
            }
        }

        public bool IsSpin
        {
            get { return this._IsSpin; }
            set 
            {
                this._IsSpin = value;
                this.RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Set once by LoadConfigurationItems and then reused by ShowConfiguration and
        /// Model_LoadedItem.
        /// </summary>
        public Configuration SelectedConfiguration { get; private set; }

        public bool Fix
        {
            get { return this._Fix; }
            set
            {
                this._Fix = value;
                RaisePropertyChanged("Fix");
            }
        }

        public bool IsIncluded
        {
            get { return this._IsIncluded; }
            set
            {
                this._IsIncluded = value;
                this.RaisePropertyChanged("IsIncluded");
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Empties only the master output list. The input list, the bound view collections and the
        /// caller's template lists keep their contents.
        /// </summary>
        public void Clear()
        {
            this._ConfigurationItemOutputs.Clear();
        }

        /// <summary>
        /// Hides this configuration by swapping in empty view collections. The master lists stay
        /// filled, so a later ShowConfiguration with allItems true restores everything without
        /// reloading.
        /// </summary>
        public void NotIncluded()
        {
            this.IsIncluded = false;
            this.ConfigurationItemOutputs = new ObservableCollection<ConfigurationTemplateItemOutputBusinessCViewModel>();
            this.ConfigurationItemInputs = new ObservableCollection<ConfigurationTemplateItemInputBusinessCViewModel>();
        }

        /// <summary>
        /// Repeats the gathering and filtering walk of LoadConfigurationItems over
        /// SelectedConfiguration, but it only decides which panels to show instead of creating
        /// children. A panel turns visible when at least one qualifying item of its kind exists and
        /// is otherwise left as it was. With allItems true the matching view collection is refilled
        /// from the master list; with false, whatever filtered collection the caller set beforehand
        /// is kept.
        /// </summary>
        public void ShowConfiguration(Configuration configuration, bool allItems)
        {
            this.IsIncluded = true;
            var configurationItemService = IoCFactory.Resolve<IConfigurationService>(this._EquipmentData.EquipmentName);

            List<ConfigurationItem> configurationItemCompelte = new List<ConfigurationItem>();
            configurationItemCompelte.InsertRange(0, this.SelectedConfiguration.ConfigurationItems);

            // Same merge as in LoadConfigurationItems, so both walks see the same item set.
            foreach (var item in this._EquipmentData.Configurations.Where(x => x.Name == this.SelectedConfiguration.Name).Where(x => !x.Main).ToList())
            {
                var configurationMain = configurationItemService.FindConfigurationById(item.Id);
                configurationItemCompelte.InsertRange(0, configurationMain.ConfigurationItems);
            }
            foreach (var item in configurationItemCompelte.OrderBy(x => x.Position))
            {
                if (item.Visibility)
                {
                    // An override entry for the item's id excludes it here just as it does during
                    // loading, so a panel only opens for item kinds that actually received
                    // children.
                    var visibilityIsRequired = this._EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault();
                    if (visibilityIsRequired == null)
                    {
                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputC)
                        {
                            // A copy of the full master list replaces any earlier filter. It is
                            // rebuilt once for each qualifying item, with the same result every
                            // time.
                            if (allItems)
                                this.ConfigurationItemOutputs = new ObservableCollection<ConfigurationTemplateItemOutputBusinessCViewModel>(this._ConfigurationItemOutputs);
                            this.VisibilityConfigurationOutputs = Visibility.Visible;
                        }
                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemInputC)
                        {
                            if (allItems)
                                this.ConfigurationItemInputs = new ObservableCollection<ConfigurationTemplateItemInputBusinessCViewModel>(this._ConfigurationItemInputs);
                            this.VisibilityConfigurationInputs = Visibility.Visible;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Shows only the output children whose item's OutputType equals type parsed as an integer;
        /// a non-numeric type throws FormatException before anything changes. ShowConfiguration
        /// then runs with allItems false, so this filter survives.
        /// </summary>
        public void ShowConfigurationItemOutputs(Configuration configuration, string type)
        {
            this.ConfigurationItemOutputs = new ObservableCollection<ConfigurationTemplateItemOutputBusinessCViewModel>(this._ConfigurationItemOutputs.Where(x => x.SelectedConfigurationItem.ConfigurationItemOutput.OutputType == int.Parse(type)));
            this.ShowConfiguration(configuration, false);
        }

        /// <summary>
        /// Keeps only the output child whose configuration item id equals itemId. An id with no
        /// child leaves an empty list, while the panel can still become visible.
        /// </summary>
        public void ShowConfigurationItemOutput(Configuration configuration, string itemId)
        {
            this.ConfigurationItemOutputs = new ObservableCollection<ConfigurationTemplateItemOutputBusinessCViewModel>(this._ConfigurationItemOutputs.Where(x => x.SelectedConfigurationItem.Id == int.Parse(itemId)));
            this.ShowConfiguration(configuration, false);
        }

        /// <summary>
        /// Input counterpart of ShowConfigurationItemOutput; the output view collection is left as
        /// it was.
        /// </summary>
        public void ShowConfigurationItemInput(Configuration configuration, string itemId)
        {
            this.ConfigurationItemInputs = new ObservableCollection<ConfigurationTemplateItemInputBusinessCViewModel>(this._ConfigurationItemInputs.Where(x => x.SelectedConfigurationItem.Id == int.Parse(itemId)));
            this.ShowConfiguration(configuration, false);
        }
        #endregion

        #region Load methods
        /// <summary>
        /// Builds the child view models once, at construction. Items are merged, ordered by
        /// Position and filtered, then dispatched by ItemType to the output or input loader; an
        /// item whose type matches neither identifier is skipped.
        /// </summary>
        private void LoadConfigurationItems(Configuration configuration)
        {
            var configurationItemService = IoCFactory.Resolve<IConfigurationService>(this._EquipmentData.EquipmentName);

            this.SelectedConfiguration = configuration;
            List<ConfigurationItem> configurationItemCompelte = new List<ConfigurationItem>();
            configurationItemCompelte.InsertRange(0, this.SelectedConfiguration.ConfigurationItems);

            // Each non-main configuration with the selected name is fetched by id, and its items
            // are inserted at the front. OrderBy keeps the existing order among equal keys, so on
            // a tie the later-fetched configuration's items come first and the selected
            // configuration's own items come last: own item A at position 1 plus fetched item B at
            // position 1 yields B, then A.
            foreach (var item in this._EquipmentData.Configurations.Where(x => x.Name == this.SelectedConfiguration.Name).Where(x => !x.Main).ToList())
            {
                var configurationMain = configurationItemService.FindConfigurationById(item.Id);
                configurationItemCompelte.InsertRange(0, configurationMain.ConfigurationItems);
            }

            foreach (var item in configurationItemCompelte.OrderBy(x => x.Position))
            {
                // Items flagged not visible, or having an entry in ConfigurationVisibilities, get
                // no child view model.
                if (item.Visibility)
                {
                    var visibilityIsRequired = this._EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault();
                    if (visibilityIsRequired == null)
                    {
                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputC)
                        {
                            this.LoadConfigurationItemOutput(item);
                        }
                        if (item.ItemType.ToString() == General.IdentifierConfigurationItemInputC)
                        {
                            this.LoadConfigurationItemInput(item);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates the output child unless one with the same id already exists, so an item reached
        /// twice through the merged configurations is wrapped only once.
        /// </summary>
        private void LoadConfigurationItemOutput(ConfigurationItem item)
        {
            var itemViewModel = this._ConfigurationItemOutputs.Where(x => x.Id == item.Id).FirstOrDefault();
            if (itemViewModel == null)
            {
                // Templates are matched on the item's Guid. When none matches, a new template is
                // appended to the shared list, and in that case the item must carry a Guid, since
                // Guid.Value throws on a null value.
                var itemTemplate = this._ConfigurationFileItemTemplateOutputs.Where(x => x.ConfigurationItemId == item.Guid).FirstOrDefault();
                if (itemTemplate == null)
                {
                    itemTemplate = new ConfigurationFileItemTemplateOutput();
                    itemTemplate.ConfigurationItemId = item.Guid.Value;

                    this._ConfigurationFileItemTemplateOutputs.Add(itemTemplate);
                }
                itemViewModel = new ConfigurationTemplateItemOutputBusinessCViewModel(item, this._EquipmentData, itemTemplate);
                // Handlers are attached before InitData so that events raised while the child
                // initialises reach this view model.
                itemViewModel.LoadedItem += Model_LoadedItem;
                itemViewModel.ChangedItem += Model_ChangedItem;
                itemViewModel.DropDownClose += Model_DropDownClose;
                itemViewModel.DropDownOpen += Model_DropDownOpen;

                // InitData runs before the child is added to the master list, so a
                // Model_LoadedItem call made from inside it sees only the children added earlier.
                itemViewModel.InitData();

                this._ConfigurationItemOutputs.Add(itemViewModel);
                this.RaisePropertyChanged("ConfigurationItemOutputs");
            }

            // Runs on every call, so the selection resets to the first output child each time an
            // output item is processed, even one that already existed.
            if (this._ConfigurationItemOutputs.Count > 0)
            {
                this.SelectedConfigurationItemOuptutViewModel = this._ConfigurationItemOutputs[0];
            }
        }

        /// <summary>
        /// Input counterpart of LoadConfigurationItemOutput, with the same id check and template
        /// lookup. Only LoadedItem and ChangedItem are forwarded, since input children declare no
        /// drop-down events.
        /// </summary>
        private void LoadConfigurationItemInput(ConfigurationItem item)
        {
            var itemInputViewModel = this._ConfigurationItemInputs.Where(x => x.Id == item.Id).FirstOrDefault();
            if (itemInputViewModel == null)
            {
                var itemTemplate = this._ConfigurationFileItemTemplateInputs.Where(x => x.ConfigurationItemId == item.Guid).FirstOrDefault();
                if (itemTemplate == null)
                {
                    itemTemplate = new ConfigurationFileItemTemplateInput();
                    itemTemplate.ConfigurationItemId = item.Guid.Value;

                    this._ConfigurationFileItemTemplateInputs.Add(itemTemplate);
                }
                itemInputViewModel = new ConfigurationTemplateItemInputBusinessCViewModel(item, this._EquipmentData, itemTemplate);
                itemInputViewModel.LoadedItem += Model_LoadedItem;
                itemInputViewModel.ChangedItem += Model_ChangedItem;

                // The input child's InitData selects an input, which raises ChangedItem and
                // therefore ChangedConfiguration, and then raises LoadedItem, all while this
                // constructor is still running.
                itemInputViewModel.InitData();
               
                this._ConfigurationItemInputs.Add(itemInputViewModel);
                this.RaisePropertyChanged("ConfigurationItemOutputs");
            }
            
            if (this._ConfigurationItemInputs.Count > 0)
            {
                this.SelectedConfigurationItemInputViewModel = this._ConfigurationItemInputs[0];
            }
        }
        #endregion

        #region Evens
        /// <summary>
        /// Only output children are checked. When none is left unloaded, including when there are
        /// none at all, the spinner stops. For an input-only configuration, the first input child's
        /// LoadedItem already finds the output list empty and ends the spinner.
        /// </summary>
        private void Model_LoadedItem(object sender, EventArgs e)
        {
            if (this._ConfigurationItemOutputs.Where(x => x.IsLoaded == false).FirstOrDefault() == null)
            {
                this.IsSpin = false;
                // Physical output, LED and logical configurations show the output panel, and an
                // input configuration shows the input panel. Any other type leaves both
                // visibilities as they were.
                if (this.SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationPhisicalOutput || this.SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationLed || this.SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationLogical)
                {
                    this.VisibilityConfigurationOutputs = Visibility.Visible;
                    this.VisibilityConfigurationInputs = Visibility.Collapsed;
                }
                if (this.SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationInput)
                {
                    this.VisibilityConfigurationOutputs = Visibility.Collapsed;
                    this.VisibilityConfigurationInputs = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Re-raises the change as ChangedConfiguration with this view model as the sender, so
        /// listeners learn which configuration changed but not which item.
        /// </summary>
        private void Model_ChangedItem(object sender, EventArgs e)
        {
            if (this.ChangedConfiguration != null)
            {
                this.ChangedConfiguration(this, new EventArgs());
            }
        }

        /// <summary>
        /// Handles the DropDownOpen event of the Model control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Model_DropDownOpen(object sender, EventArgs e)
        {
            // Fix is cleared before the event is forwarded, so listeners already see the new
            // value.
            this.Fix = false;
            if (this.DropDownOpen != null)
            {
                this.DropDownOpen(this, new EventArgs());
            }
        }

        /// <summary>
        /// Handles the DropDownClose event of the Model control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Model_DropDownClose(object sender, EventArgs e)
        {
            // Fix is restored before forwarding, mirroring Model_DropDownOpen.
            this.Fix = true;
            if (this.DropDownClose != null)
            {
                this.DropDownClose(this, new EventArgs());
            }
        }
        #endregion
    }
}
