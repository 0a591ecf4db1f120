/*
 * Builds the list of output view models for one BUSINESS configuration and tracks when they have
 * all loaded, changed or opened a drop-down. A constructor gathers the items of the selected
 * configuration plus those of every non-main configuration with the same name, fetched through the
 * configuration service. It turns each output-type item into a
 * ConfigurationItemOutputBusinessDViewModel. Every created output shares the equipment data, file
 * model, memory addresses and template list held here, and reports back through LoadedItem,
 * ChangedItem and DropDownOpen/Close. Those handlers turn the busy spinner off, accumulate the
 * reset flag and re-raise ChangedConfiguration, DropDownOpen and DropDownClose to this model's
 * listeners.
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
    /// <summary>Model de configuracion para sensores BUSINESS</summary>
    public class ConfigurationBusinessDViewModel : ViewModelBase
    {
        /// <summary>
        /// Outputs shown to the user, with at most one per configuration item Id, since
        /// LoadConfigurationItemOutput skips an Id already present.
        /// </summary>
        private ObservableCollection<ConfigurationItemOutputBusinessDViewModel> _ConfigurationItemOutputs;
        private ConfigurationItemOutputBusinessDViewModel _SelectedConfigurationItemOutptut;
        /// <summary>
        /// Template list received from the caller; templates created for items that have none are
        /// added to this same list, so the caller's list grows as outputs load.
        /// </summary>
        private List<ConfigurationFileItemTemplateOutput> _ConfigurationFileItemTemplateOutputs;
        private EquipmentData _EquipmentData;
        private ConfigurationFileModel _ConfigurationFileModel;
        private List<ConfigurationItemMemoryModel> _MemoryAddesses;
        /// <summary>
        /// Stays collapsed until every output has loaded and the configuration is of the output
        /// type.
        /// </summary>
        private Visibility _VisibilityConfigurationOutputs = System.Windows.Visibility.Collapsed;
        private Boolean _IndependentFile;
        private Boolean _IsNeedReset;
        /// <summary>
        /// Starts true so the busy indicator shows from construction until Model_LoadedItem finds
        /// no output still loading.
        /// </summary>
        private Boolean _IsSpin = true;
        /// <summary>
        /// True while no drop-down of any output is open; Model_DropDownOpen clears it and
        /// Model_DropDownClose sets it again.
        /// </summary>
        private Boolean _Fix = true;

        /// <summary>
        /// Used for a new configuration: a null or empty filter is passed on as String.Empty, which
        /// loads every output item, while any other filter keeps only outputs whose OutputType text
        /// equals it. Either way the filter is non-null, so LoadConfigurationItems never takes its
        /// id branch from this constructor.
        /// </summary>
        public ConfigurationBusinessDViewModel(
            Configuration configuration,
            EquipmentData equipmentData,
            ConfigurationFileModel configurationFileModel,
            List<ConfigurationItemMemoryModel> addresses,
            String filter,
            List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs,
            Boolean independentFile)
        {
            this._EquipmentData = equipmentData;
            this._ConfigurationFileModel = configurationFileModel;
            this._MemoryAddesses = addresses;
            this.Name = configuration.Name;
            this.SelectedConfiguration = configuration;
            this._ConfigurationItemOutputs = new ObservableCollection<ConfigurationItemOutputBusinessDViewModel>();
            this._ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            this._IndependentFile = independentFile;
            //Si se carga el filtro (new of config)
            if (String.IsNullOrEmpty(filter) == true)
            {
                this.LoadConfigurationItems(String.Empty, null);
            }
            else
            {
                this.LoadConfigurationItems(filter, null);
            }
        }
        /// <summary>
        /// Used for an existing configuration item: passes a null filter so LoadConfigurationItems
        /// looks up the single item with this id and loads it without any output type filtering.
        /// </summary>
        public ConfigurationBusinessDViewModel(
            Configuration configuration,
            EquipmentData equipmentData,
            ConfigurationFileModel configurationFileModel,
            List<ConfigurationItemMemoryModel> addresses,
            Int32 id,
            List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs,
            Boolean independentFile)
        {
            this._EquipmentData = equipmentData;
            this._ConfigurationFileModel = configurationFileModel;
            this._MemoryAddesses = addresses;
            this.Name = configuration.Name;
            this.SelectedConfiguration = configuration;
            this._ConfigurationItemOutputs = new ObservableCollection<ConfigurationItemOutputBusinessDViewModel>();
            this._ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            this._IndependentFile = independentFile;
            //Si se carga una configuracion existente.
            this.LoadConfigurationItems(null, id);
        }

        public event EventHandler ChangedConfiguration;
        /// <summary>Drop down open</summary>
        public event EventHandler DropDownOpen;
        /// <summary>Drop down close</summary>
        public event EventHandler DropDownClose;

        /// <summary>Visibility Configuration Outputs</summary>
        public Visibility VisibilityConfigurationOutputs
        {
            get { return this._VisibilityConfigurationOutputs; }
            set
            {
                this._VisibilityConfigurationOutputs = value;
                this.RaisePropertyChanged("VisibilityConfigurationOutputs");
            }
        }
        /// <summary>Configuration Name</summary>
        public String Name { get; private set; }
        /// <summary>Configuration items</summary>
        public ObservableCollection<ConfigurationItemOutputBusinessDViewModel> ConfigurationItems
        {
            get { return this._ConfigurationItemOutputs;  }
            set
            {
                this._ConfigurationItemOutputs = value;
                this.RaisePropertyChanged("ConfigurationItems");
            }
        } 
        /// <summary>Selected configuration item output</summary>
        public ConfigurationItemOutputBusinessDViewModel SelectedConfigurationItemOuptutViewModel
        {
            get { return this._SelectedConfigurationItemOutptut;  }
            set
            {
                this._SelectedConfigurationItemOutptut = value;
                this.RaisePropertyChanged("SelectedConfigurationItemOuptutViewModel");
            }
        }
        /// <summary>Is Spin</summary>
        public Boolean IsSpin
        {
            get { return this._IsSpin; }
            set
            {
                this._IsSpin = value;
                this.RaisePropertyChanged("IsSpin");
            }
        }
        /// <summary>Configuration</summary>
        public Configuration SelectedConfiguration { get; private set; }
        /// <summary>Fix</summary>
        public Boolean Fix
        {
            get { return this._Fix; }
            set
            {
                this._Fix = value;
                this.RaisePropertyChanged("Fix");
            }
        }
        /// <summary>Is need reset machine</summary>
        public Boolean IsNeedReset
        {
            get { return this._IsNeedReset; }
            set
            {
                this._IsNeedReset = value;
                this.RaisePropertyChanged("IsNeedReset");
            }
        }

        /// <summary>Limpia la configuracion</summary>
        public void Clear()
        {
            //Vaciamos la configuracion de salida.
            this._ConfigurationItemOutputs.Clear();
        }
        /// <summary>Load Configuration Items</summary>
        /// <param name="id">Si es null se esta cargando un archivo existente, sino una configuracion existente</param>
        private void LoadConfigurationItems(String filter, Int32? id)
        {
            //Api service
            IConfigurationService service = IoCFactory.Resolve<IConfigurationService>(this._EquipmentData.EquipmentName);
            //items
            var items = new List<ConfigurationItem>();
            //add configuration item, all to servicies
            items.InsertRange(0, SelectedConfiguration.ConfigurationItems);
            // Each InsertRange at index 0 puts the fetched items ahead of those gathered so far.
            // The filter branch reorders by Position anyway, but the id branch takes the first
            // match, so an Id found in the last fetched configuration is chosen before the
            // selected configuration's own item.
            foreach (var configuration in this._EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name).Where(x => x.Main == false).ToList())
            {
                var config = service.FindConfigurationById(configuration.Id);
                items.InsertRange(0, config.ConfigurationItems);
            }
            //load items
            if (filter != null)
            {
                // OrderBy is stable, so items with equal Position keep the gathered order. Only
                // items whose ItemType text equals the output-D identifier become outputs, and the
                // rest are ignored.
                foreach (ConfigurationItem configurationItem in items.OrderBy(x => x.Position))
                {
                    if (configurationItem.ItemType.ToString() == General.IdentifierConfigurationItemOutputD)
                    {
                        this.LoadConfigurationItemOutput(filter, configurationItem);
                    }
                }
                // No output was created, so no output will report a load.
                if (this._ConfigurationItemOutputs.Count == 0)
                {
                    this.Model_LoadedItem(this, EventArgs.Empty);
                }
            }
            else
            {
                // id has a value here because only the id constructor passes a null filter.
                var item = items.Where(x => x.Id == id.Value).FirstOrDefault();
                if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputD)
                {
                    this.LoadConfigurationItemOutput(null, item);
                }
            }
        }
        /// <summary>Load Configuration Item Output</summary>
        private void LoadConfigurationItemOutput(String filter, ConfigurationItem item)
        {
            // The same Id can reach this method more than once when it is gathered from several
            // configurations; this check keeps a single output per item.
            var itemDeposit = this._ConfigurationItemOutputs.Where(x => x.Id == item.Id).FirstOrDefault();
            if (itemDeposit == null)
            {
                // Templates are matched by the item's Guid, not its Id. A missing template is
                // created and added to the shared list, so each output has a template to write
                // into.
                var itemTemplateOutput = _ConfigurationFileItemTemplateOutputs.Where(x => x.ConfigurationItemId == item.Guid).FirstOrDefault();
                if (itemTemplateOutput == null)
                {
                    itemTemplateOutput = new ConfigurationFileItemTemplateOutput();
                    itemTemplateOutput.ConfigurationItemId = item.Guid.Value;
                    this._ConfigurationFileItemTemplateOutputs.Add(itemTemplateOutput);
                }

                // A non-empty filter creates an output only when the item's OutputType text equals
                // the filter; otherwise nothing is created. An empty or null filter creates the
                // output unconditionally in the else branch.
                if (String.IsNullOrEmpty(filter) == false)
                {
                    if (item.ConfigurationItemOutput.OutputType.ToString() == filter)
                    {
                        itemDeposit = new ConfigurationItemOutputBusinessDViewModel(item, this._EquipmentData, this._ConfigurationFileModel, this._MemoryAddesses, itemTemplateOutput, this._IndependentFile);
                        // Handlers are attached before InitData runs, so events raised while the
                        // output initializes already reach this model.
                        itemDeposit.LoadedItem += new EventHandler(Model_LoadedItem);
                        itemDeposit.ChangedItem += new EventHandler(Model_ChangedItem);
                        itemDeposit.DropDownClose += new EventHandler(Model_DropDownClose);
                        itemDeposit.DropDownOpen += new EventHandler(Model_DropDownOpen);
                        itemDeposit.InitData();
                        this._ConfigurationItemOutputs.Add(itemDeposit);
                        this.RaisePropertyChanged("ConfigurationItems");
                    }
                }
                else
                {
                    // No filter: the same creation and wiring as above, applied to every output
                    // item.
                    itemDeposit = new ConfigurationItemOutputBusinessDViewModel(item, this._EquipmentData, this._ConfigurationFileModel, this._MemoryAddesses, itemTemplateOutput, this._IndependentFile);
                    itemDeposit.LoadedItem += new EventHandler(Model_LoadedItem);
                    itemDeposit.ChangedItem += new EventHandler(Model_ChangedItem);
                    itemDeposit.DropDownClose += new EventHandler(Model_DropDownClose);
                    itemDeposit.DropDownOpen += new EventHandler(Model_DropDownOpen);
                    itemDeposit.InitData();
                    this._ConfigurationItemOutputs.Add(itemDeposit);
                    this.RaisePropertyChanged("ConfigurationItems");
                }
            }
            // Runs after every call, even when the item was skipped, so the first output in the
            // collection stays selected.
            if (this._ConfigurationItemOutputs.Count > 0)
            {
                this.SelectedConfigurationItemOuptutViewModel = this._ConfigurationItemOutputs[0];
            }
        }
        private void Model_LoadedItem(Object sender, EventArgs e)
        {
            // The check passes when no output is still loading, which also holds for an empty
            // collection. Each output reports on its own, so with three outputs only the report
            // that finds the last one loaded turns the spinner off.
            if (this._ConfigurationItemOutputs.Where(x => x.IsLoaded == false).FirstOrDefault() == null)
            {
                this.IsSpin = false;
                // Only configurations whose Type text equals the output identifier reveal the
                // outputs section.
                if (this.SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationOutput)
                {
                    //configuracion de tipo outs, mostramos el elemento que enciende el boton physical
                    this.VisibilityConfigurationOutputs = Visibility.Visible;
                }
            }
        }
        /// <summary>Model changed</summary>
        private void Model_ChangedItem(Object sender, EventArgs e)
        {
            var changedOutput = sender as ConfigurationItemOutputBusinessDViewModel;
            if (changedOutput == null)
            {
                this.IsNeedReset = this.IsNeedReset;
            }
            else
            {
                // IsNeedReset only ever turns on: once true it stays true, otherwise it takes the
                // flag of the item that sent the change.
                this.IsNeedReset = this.IsNeedReset ? this.IsNeedReset : changedOutput.IsNeedReset;
            }
            // Raised after the reset flag is updated, so listeners read the combined IsNeedReset.
            if (this.ChangedConfiguration != null) this.ChangedConfiguration(this, new EventArgs());
        }
        /// <summary>Drop down open</summary>
        private void Model_DropDownOpen(Object sender, EventArgs e)
        {
            // Fix mirrors the drop-down state of the outputs, and the event is passed on to this
            // model's listeners.
            this.Fix = false;
            if (this.DropDownOpen != null) this.DropDownOpen(this, new EventArgs());
        }
        /// <summary>Drop down close</summary>
        private void Model_DropDownClose(Object sender, EventArgs e)
        {
            this.Fix = true;
            if (this.DropDownClose != null) this.DropDownClose(this, new EventArgs());
        }
    }
}
