/*
 * Builds the output child view models for one equipment configuration and controls which of them
 * the view shows. The constructor gathers the items of the configuration and of any non-main
 * configurations that share its name. It keeps the visible, non-hidden items of the output type
 * and creates one child for each. Each child is matched to a template output record by Guid, or a
 * new record is added to the caller's list. All children live in a backing collection, while
 * ConfigurationItems holds a separate copy that the Show methods fill and NotIncluded empties.
 * Child events drive the spinner, the output visibility, the Fix flag and the events forwarded to
 * the parent.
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
    public class ConfigurationTemplateBusinessAViewModel : ViewModelBase
    {
        /// <summary>
        /// Every child created for this configuration. The displayed collection is rebuilt from it
        /// as a copy, so changes here only appear after a Show method runs again.
        /// </summary>
        private ObservableCollection<ConfigurationTemplateItemOutputBusinessAViewModel> _ConfigurationItemOutputs;
        private ObservableCollection<ConfigurationTemplateItemOutputBusinessAViewModel> _ConfigurationItemOutputsView;
        private ConfigurationTemplateItemOutputBusinessAViewModel _SelectedConfigurationItemOutptut;
        /// <summary>
        /// This is the caller's list instance, so records added for unmatched items are visible to
        /// the caller as well.
        /// </summary>
        private List<ConfigurationFileItemTemplateOutput> _ConfigurationFileItemTemplateOutputs;
        private Visibility _VisibilityConfigurationOutputs = Visibility.Collapsed;
        private bool _IsIncluded;
        /// <summary>
        /// Stays true until Model_LoadedItem finds no child that is still unloaded.
        /// </summary>
        private bool _IsSpin = true;
        private bool _Fix = true;

        private EquipmentData _EquipmentData;
        public Visibility VisibilityConfigurationOutputs
        {
            get { return _VisibilityConfigurationOutputs; }
            set
            {
                _VisibilityConfigurationOutputs = value;
                RaisePropertyChanged("VisibilityConfigurationOutputs");
            }
        }
        // Compartir el evento entre abuelo y padre
        public event EventHandler ChangedConfiguration;
        public event EventHandler DropDownOpen;
        public event EventHandler DropDownClose;

        public string Name { get; private set; }

        public ObservableCollection<ConfigurationTemplateItemOutputBusinessAViewModel> ConfigurationItems
        {
            get { return _ConfigurationItemOutputsView; }
            set
            {
                _ConfigurationItemOutputsView = value;
                RaisePropertyChanged("ConfigurationItems");
            }
        }
        public ConfigurationTemplateItemOutputBusinessAViewModel SelectedConfigurationItemOuptutViewModel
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

        /// <summary>
        /// Si es true permite abrir o cerrar los combos, false para evitar acciones accidentales
        /// </summary>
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


        /// <summary>
        /// ConfigurationItems is set to an empty collection before loading, so the view shows no
        /// children until ShowConfiguration or one of its filtered variants copies them in.
        /// </summary>
        public ConfigurationTemplateBusinessAViewModel(Configuration configuration, EquipmentData equipmentData, List<ConfigurationFileItemTemplateOutput> configurationFileItemTemplateOutputs, ConfigurationFileItemTemplateDemand configurationFileItemTemplateDemand)
        {
            _EquipmentData = equipmentData;
            Name = configuration.Name;
            _ConfigurationItemOutputs = new ObservableCollection<ConfigurationTemplateItemOutputBusinessAViewModel>();
            _ConfigurationFileItemTemplateOutputs = configurationFileItemTemplateOutputs;
            ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessAViewModel>();
            // Runs last because it reads _EquipmentData, the template list and the backing
            // collection assigned above.
            LoadConfigurationItems(configuration);
        }
        public void Clear()
        {
            // Only the backing collection is emptied; the copy already held by ConfigurationItems
            // keeps its entries.
            _ConfigurationItemOutputs.Clear();
        }
        public void NotIncluded()
        {
            IsIncluded = false;
            ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessAViewModel>();// para no mostar nada
        }
        /// <summary>
        /// Gathers and filters items the same way LoadConfigurationItems does, starting from
        /// SelectedConfiguration. If at least one qualifying output item exists, outputs become
        /// visible, and when allItems is true the display is replaced by all children. With no
        /// qualifying item, the display and the visibility stay as they were.
        /// </summary>
        public void ShowConfiguration(Configuration configuration, bool allItems)
        {
            IsIncluded = true;

            var configurationService = IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);

            Configuration cfg;
            var configurationItems = new List<ConfigurationItem>();

            configurationItems.InsertRange(0, SelectedConfiguration.ConfigurationItems);
            var configurationLogical = _EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name).Where(x => x.Main == false).ToList();
            foreach (var item in configurationLogical)
            {
                cfg = configurationService.FindConfigurationById(item.Id);
                configurationItems.InsertRange(0, cfg.ConfigurationItems);
            }

            foreach (var item in configurationItems.OrderBy(x => x.Position))
            {

                if (item.Visibility && _EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault() == null) //Filtrar los items que fueron eliminados
                {
                    if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputA)
                    {
                        if (allItems)
                        {
                            // Assigned once per qualifying item, each time with the same full
                            // copy, so the outcome equals a single assignment.
                            ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessAViewModel>(_ConfigurationItemOutputs);
                        }
                        VisibilityConfigurationOutputs = Visibility.Visible;
                    }

                }
            }
        }

        public void ShowConfigurationItems(Configuration configuration, string type)
        {
            // int.Parse throws on a null or non-numeric type. Passing false below keeps this
            // filtered subset instead of replacing it with all children; for example, type "2"
            // shows only children whose output type is 2.
            ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessAViewModel>(_ConfigurationItemOutputs.Where(x => x.SelectedConfigurationItem.ConfigurationItemOutput.OutputType == int.Parse(type)));
            ShowConfiguration(configuration, false);
        }

        public void ShowConfigurationItem(Configuration configuration, string itemId)
        {
            // Same filtering as ShowConfigurationItems, but matched on the child's item Id, so at
            // most the children for that one item are shown.
            ConfigurationItems = new ObservableCollection<ConfigurationTemplateItemOutputBusinessAViewModel>(_ConfigurationItemOutputs.Where(x => x.SelectedConfigurationItem.Id == int.Parse(itemId)));
            ShowConfiguration(configuration, false);
        }

        private void LoadConfigurationItems(Configuration configuration)
        {
            var configurationService = IoCFactory.Resolve<IConfigurationService>(_EquipmentData.EquipmentName);

            Configuration cfg;
            SelectedConfiguration = configuration;
            var configurationItems = new List<ConfigurationItem>();
            //En caso de que la configurcion es compartida para su correcto uso debe mirar cuales son fisicas y cuales son logicas
            configurationItems.InsertRange(0, SelectedConfiguration.ConfigurationItems);
            // Non-main configurations with the same name as the selected one are treated as its
            // logical parts, and each one is reloaded through the service by Id.
            var configurationLogical = _EquipmentData.Configurations.Where(x => x.Name == SelectedConfiguration.Name).Where(x => x.Main == false).ToList();
            foreach (var item in configurationLogical)
            {
                cfg = configurationService.FindConfigurationById(item.Id);
                // Each logical set goes to the front of the list, ahead of items added earlier,
                // which only matters when positions tie.
                configurationItems.InsertRange(0, cfg.ConfigurationItems);
            }

            // OrderBy is stable. With main items A at position 3 and B at 1 and logical item C at
            // 2, the list C, A, B is processed as B, C, A.
            foreach (var item in configurationItems.OrderBy(x => x.Position))
            {

                // An item is kept only when it is flagged visible and no entry in the equipment's
                // ConfigurationVisibilities refers to its Id.
                if (item.Visibility && _EquipmentData.ConfigurationVisibilities.Where(x => x.ConfigurationItem.Id == item.Id).FirstOrDefault() == null) //Filtrar los items que fueron eliminados
                {
                    if (item.ItemType.ToString() == General.IdentifierConfigurationItemOutputA)
                    {
                        LoadConfigurationItemOutput(item);
                    }
                }
            }
        }

        private void LoadConfigurationItemOutput(ConfigurationItem item)
        {
            // Deduplicates by Id, so an item gathered from more than one configuration produces a
            // single child.
            var cio = _ConfigurationItemOutputs.Where(x => x.Id == item.Id).FirstOrDefault();

            if (cio == null)
            {
                // Template records are matched on the item's Guid, not on its Id.
                var configurationFileItemTemplateOutput = _ConfigurationFileItemTemplateOutputs.Where(x => x.ConfigurationItemId == item.Guid).FirstOrDefault();
                if (configurationFileItemTemplateOutput == null)
                {
                    configurationFileItemTemplateOutput = new ConfigurationFileItemTemplateOutput();
                    configurationFileItemTemplateOutput.ConfigurationItemId = (Guid)item.Guid;
                    _ConfigurationFileItemTemplateOutputs.Add(configurationFileItemTemplateOutput);
                }

                cio = new ConfigurationTemplateItemOutputBusinessAViewModel(item, _EquipmentData, configurationFileItemTemplateOutput);
                // Handlers are attached before InitData so that any of these events raised while
                // the child initializes reach this view model.
                cio.LoadedItem += new EventHandler(Model_LoadedItem);
                cio.ChangedItem += new EventHandler(Model_ChangedItem);
                cio.DropDownClose += new EventHandler(Model_DropDownClose);
                cio.DropDownOpen += new EventHandler(Model_DropDownOpen);
                cio.InitData();
                _ConfigurationItemOutputs.Add(cio);
                RaisePropertyChanged("ConfigurationItems");
            }

            // Runs for every qualifying item, duplicates included, so once loading ends the first
            // child is the selected one.
            if (_ConfigurationItemOutputs.Count > 0)
                SelectedConfigurationItemOuptutViewModel = _ConfigurationItemOutputs[0];
        }

        private void Model_LoadedItem(object sender, EventArgs e)
        {
            // Each child's load notification triggers this check. The spinner stops and the
            // visibility is decided only when no child remains with IsLoaded false.
            var cio = _ConfigurationItemOutputs.Where(x => x.IsLoaded == false).FirstOrDefault();
            if (cio == null)
            {
                IsSpin = false;
                //Solo debe mostrar las salidas logicas y fisicas.
                //el modelo logico no se le suman las salidas, por eso se ocultan tambien.
                if (SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationPhisicalOutput || SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationLed || SelectedConfiguration.Type.ToString() == General.IdentifierConfigurationLogical)
                {
                    // Outputs are shown only for physical output, LED and logical configuration
                    // types; every other type collapses them.
                    VisibilityConfigurationOutputs = Visibility.Visible;
                }
                else
                {
                    VisibilityConfigurationOutputs = Visibility.Collapsed;
                }
            }
        }
        /// <summary>
        /// Re-raises a child's change as ChangedConfiguration, with this view model rather than the
        /// child as sender.
        /// </summary>
        private void Model_ChangedItem(object sender, EventArgs e)
        {
            if (ChangedConfiguration != null)
                ChangedConfiguration(this, new EventArgs());
        }
        private void Model_DropDownOpen(object sender, EventArgs e)
        {
            // Cleared while a child's dropdown is open and restored to true on close, with the
            // event forwarded to the parent each time.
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
    }
}
