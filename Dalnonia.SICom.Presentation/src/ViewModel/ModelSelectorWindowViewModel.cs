using System;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.MainModule.Entities;
using System.Collections.Generic;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Collections.ObjectModel;
using Dalnonia.SICom.App.Engine.Services;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Clase para el ViewModel de la ventana selector
    /// </summary>
    public class ModelSelectorWindowViewModel : ViewModelBase
    {
        #region ATRIBUTOS
        private SiComProductionEquipment _SelectedEquipment;
        private FirmwareVector _FirmwareVector;
        private List<Feature> _EquipmentFeatures;
        private ObservableCollection<FeatureViewModel> _Features;
        private FeatureViewModel _FeatureViewModel;
        private string _Model;
        private string _FullName;
        #endregion

        /// <summary>
        /// Constructor ModelSelectorWindowViewModel que simplemente recibe los parámetros y llama al método
        /// InitData para incializar la información de la ventana
        /// </summary>
        /// <param name="selectedEquipment"></param>
        /// <param name="firmwareVector"></param>
        public ModelSelectorWindowViewModel(SiComProductionEquipment selectedEquipment, FirmwareVector firmwareVector)
        {
            _SelectedEquipment = selectedEquipment;
            _FirmwareVector = firmwareVector;

            InitData();
        }

        /// <summary>
        /// Colección de las features que se utiliza posteriormente para sacar el modelo
        /// </summary>
        public ObservableCollection<FeatureViewModel> Features
        {
            get
            {
                return _Features;
            }

            set
            {
                RaisePropertyChanged("Features");
            }
        }

        public string FullName
        {
            get
            {
                return _FullName;
            }

            set
            {
                _FullName = value;
                RaisePropertyChanged("FullName");
            }
        }

        public string Model
        {
            get
            {
                return _Model;
            }

            set
            {
                _Model = value;
                RaisePropertyChanged("Model");
            }
        }

        public int ProductionEquipmentVersionId
        {
            get; private set;
        }

        public int ConfigurationType
        {
            get; private set;
        }

        public int SettingsType
        {
            get; private set;
        }

        /// <summary>
        /// Resolves each service by the equipment name, then walks firmware combination, firmware
        /// set version, structure and equipment version; if any step finds nothing, the version
        /// properties stay 0 and no features are loaded.
        /// </summary>
        private void InitData()
        {


            //Se obtiene la version de estructura a partir de la combinación de Firmware
            //que recibe el constructor.
            IFirmwareSetVersionService firmwareSetVersionService = IoCFactory.Resolve<IFirmwareSetVersionService>(_SelectedEquipment.Name);
            FirmwareSetVersion firmwareSetVersion = firmwareSetVersionService.FindFirmwareSetVersionByFirmwareCombinationId(_FirmwareVector.FirmwareCombinationId);


            //Se obtiene la estructura a partir de la versión de Firmware Set
            if (firmwareSetVersion != null)
            {
                IStructureService structureService = IoCFactory.Resolve<IStructureService>(_SelectedEquipment.Name);
                Structure structure = structureService.FindStructureByFirmwareSetVersionId(firmwareSetVersion.Id);

                if (structure != null)
                {
                    //Se obtiene la versión del equipo a partir de la estructura recibida. Se guarda para luego guardar el equipo en la base de datos.
                    IProductionEquipmentVersionService productionEquipmentVersionService = IoCFactory.Resolve<IProductionEquipmentVersionService>(_SelectedEquipment.Name);
                    ProductionEquipmentVersion selectedProductionEquipmentVersion = productionEquipmentVersionService.FindProductionEquipmentVersionByStructureId(structure.Id);

                    if (selectedProductionEquipmentVersion != null)
                    {
                        // These three values are kept so the equipment can later be saved with the
                        // matching version.
                        ProductionEquipmentVersionId = selectedProductionEquipmentVersion.Id;
                        SettingsType = selectedProductionEquipmentVersion.SettingsType;
                        ConfigurationType = selectedProductionEquipmentVersion.ConfigurationType;

                        IFeatureService featureService = IoCFactory.Resolve<IFeatureService>(_SelectedEquipment.Name);
                        _EquipmentFeatures = featureService.FindFeaturesByFeatureVersionSetId(selectedProductionEquipmentVersion.FeatureSetVersion.Id);

                        LoadFeatures();
                    }
                }
            }
        }

        /// <summary>
        /// Each feature view model is subscribed so any change of selection rebuilds the model
        /// code.
        /// </summary>
        private void LoadFeatures()
        {
            _Features = new ObservableCollection<FeatureViewModel>();
            foreach (Feature feature in _EquipmentFeatures)
            {
                // The last created view model stays in the field; only the collection is used
                // afterwards.
                _FeatureViewModel = new FeatureViewModel(feature, null, null);
                _FeatureViewModel.SelectedItem += FeatureViewModel_SelectedItem;

                _Features.Add(_FeatureViewModel);
            }

            RaisePropertyChanged("Features");

            // The model is built once here so it shows the initial feature values before any user
            // change.
            LoadModel();
        }

        // Carga en la propiedad Model los valores seleccionados de las features
        private void LoadModel()
        {
            // The model code is the selected values of all features concatenated in collection
            // order; with values A, 1 and X it is A1X, and the full name is the equipment name
            // directly followed by it.
            string model = string.Empty;
            // cargar los valores seleccionados de las features en propiedad Model
            foreach (FeatureViewModel featureVM in _Features)
            {
                model += featureVM.SelectedFeatureValue.Value;
            }
            this.Model = model;
            FullName = _SelectedEquipment.Name + model;
        }

        private void FeatureViewModel_SelectedItem(object sender, System.EventArgs e)
        {
            LoadModel();
        }

    }
}
