/*
 * Lets the user pick the equipment name for a relay-model configuration item from a fixed list of
 * two names, and writes the choice into both the matching configuration file item and the
 * relay-model template. After construction InitData must be called: it finds the file item whose
 * Criterion equals the item's configuration Criterion, builds the choice list and picks the
 * initial name. It then marks the view model loaded and raises LoadedItem.
 */
using System;
using System.Linq;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Dto;

namespace Dalnonia.SICom.Presentation.Model
{
    public class ConfigurationItemRelayModelBusinessEViewModel : ViewModelBase
    {
        #region private members

        private EquipmentData _EquipmentData;
        private ConfigurationItem _ConfigurationItem;
        private ConfigurationFileItemTemplateRelayModel _ConfigurationFileItemTemplateModel;
        private ConfigurationFileModel _ConfigurationFileModel;
        /// <summary>
        /// When true, the initial name comes from the template; otherwise it comes from the
        /// configuration file or the equipment data.
        /// </summary>
        private bool _IndependentFile;
        private ObservableCollection<RelayNameModel> _RelaysName;
        /// <summary>
        /// File item matching the configuration's Criterion, or null; InitData sets it before the
        /// choice list is loaded.
        /// </summary>
        private ConfigurationFileItemModel _ConfigurationFileItemModel;
        private string _EquipmentName;

        #endregion
        #region constructor

        public ConfigurationItemRelayModelBusinessEViewModel(ConfigurationItem configurationItem, EquipmentData equipmentData, ConfigurationFileModel configurationFileModel, ConfigurationFileItemTemplateRelayModel configurationFileItemTemplateModel, bool independentFile)
        {
            IsLoaded = false;

            _ConfigurationItem = configurationItem;
            _ConfigurationFileModel = configurationFileModel;
            _ConfigurationFileItemTemplateModel = configurationFileItemTemplateModel;
            _EquipmentData = equipmentData;

            _IndependentFile = independentFile;
        }

        #endregion
        #region properties

        public int Id
        {
            get
            {
                return _ConfigurationItem.Id;
            }
        }

        public string ItemName
        {
            get
            {
                return _ConfigurationItem.Name;
            }
        }

        public string TranslatedName
        {
            get
            {
                return _ConfigurationItem.NameTranlated;
            }
        }

        public Boolean IsLoaded { get; set; }

        public ObservableCollection<RelayNameModel> RelaysName
        {
            get
            {
                return _RelaysName;
            }
            set
            {
                _RelaysName = value;
                RaisePropertyChanged("RelaysName");
            }
        }

        /// <summary>
        /// The getter returns null when the stored name is not in the list; before InitData,
        /// RelaysName is still null and Where throws.
        /// </summary>
        public RelayNameModel EquipmentName
        {
            get
            {
                return _RelaysName.Where(x => x.Name == _EquipmentName).FirstOrDefault();
            }
            // Needs a non-null value; a present file item needs at least one general model, since
            // only index 0 is written.
            set
            {
                _EquipmentName = value.Name;
                RaisePropertyChanged("EquipmentName");

                if (_ConfigurationFileItemModel != null)
                {
                    _ConfigurationFileItemModel.ConfigurationFileItemGeneralModels[0].EquipmentName = value.Name;
                }

                _ConfigurationFileItemTemplateModel.EquipmentName = value.Name;

                if (ChangedItem != null)
                    ChangedItem(this, new EventArgs());
            }
        }

        #endregion
        #region public methods

        public void InitData()
        {
            // Must run before LoadRelayModel so that the initial selection is also written back to
            // the file item.
            _ConfigurationFileItemModel = _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();

            LoadRelayModel();

            IsLoaded = true;

            if (LoadedItem != null)
                LoadedItem(this, new EventArgs());
        }

        #endregion
        #region private methods

        private void LoadRelayModel()
        {
            RelaysName = new ObservableCollection<RelayNameModel>();
            RelaysName.Add(new RelayNameModel("SILA"));
            RelaysName.Add(new RelayNameModel("SIAF"));

            if (_IndependentFile)
            {
                // Only a template name found in the list is selected; otherwise nothing is
                // selected.
                RelayNameModel relay = _RelaysName.Where(x => x.Name == _ConfigurationFileItemTemplateModel.EquipmentName).FirstOrDefault();
                if (relay != null)
                    EquipmentName = relay;
            }
            else
            {
                ConfigurationFileItemModel match = _ConfigurationFileModel.ConfigurationItems.Where(x => x.Criterion == _ConfigurationItem.Configuration.Criterion).FirstOrDefault();

                if (match != null)
                {
                    RelayNameModel relay = _RelaysName.Where(x => x.Name == match.ConfigurationFileItemGeneralModels[0].EquipmentName).FirstOrDefault();
                    if (relay != null)
                        EquipmentName = relay;
                    // The template gets the file's name even when it is not one of the two choices
                    // and nothing was selected.
                    _ConfigurationFileItemTemplateModel.EquipmentName = match.ConfigurationFileItemGeneralModels[0].EquipmentName;
                }
                else
                {
                    // With no matching file item, the equipment's own name becomes the default and
                    // is written to the template whether or not it is in the list.
                    RelayNameModel relay = _RelaysName.Where(x => x.Name == _EquipmentData.EquipmentName).FirstOrDefault();
                    if (relay != null)
                        EquipmentName = relay;
                    _ConfigurationFileItemTemplateModel.EquipmentName = _EquipmentData.EquipmentName;
                }
            }

            // Raised again so that bindings refresh even when no name was selected and the setter
            // never ran.
            RaisePropertyChanged("EquipmentName");
        }

        #endregion
        #region events

        public event EventHandler LoadedItem;

        /// <summary>
        /// Also raised during InitData whenever an initial name is selected, so a parent that
        /// subscribes first sees a change while loading.
        /// </summary>
        public event EventHandler ChangedItem;

        #endregion
    }
}
