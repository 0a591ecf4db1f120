/*
 * Lists production equipment for a selection window and shows, for the chosen one, its runtime
 * database version and firmware vectors, all fetched from services resolved through IoCFactory.
 * Either constructor fills Equipments and then assigns SelectedEquipment. That setter calls
 * LoadVersions, which replaces DataBaseVersion and Versions and recomputes IsOkEnabled.
 * IsOkEnabled is true only while a firmware vector is selected.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Domain.MainModule.Services;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.App.Engine.Services;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using System.Windows;
using Dalnonia.SICom.Domain.Equipment.Services;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class EquipmentSelectorWindowViewModel : ViewModelBase
    {
        private ObservableCollection<SiComProductionEquipment> _Equipments;
        private SiComProductionEquipment _SelectedEquipment;

        private ObservableCollection<FirmwareVector> _Versions;
        private FirmwareVector _SelectedVersion;

        private string _DataBaseVersion;

        private bool _IsOkEnabled;

        #region Constructors

        public EquipmentSelectorWindowViewModel()
        {
            LoadEquipments();
        }

        /// <summary>
        /// Restricts the list to equipment with exactly this name and selects the first match; no
        /// version is chosen, so IsOkEnabled stays false until the view sets SelectedVersion.
        /// </summary>
        public EquipmentSelectorWindowViewModel(string equipment)
        {
            LoadEquipment(equipment);
        }

        #endregion

        #region ViewModel Properties

        public ObservableCollection<SiComProductionEquipment> Equipments
        {
            get
            {
                return _Equipments;
            }
            set
            {
                _Equipments = value;
                RaisePropertyChanged("Equipments");
            }
        }

        public SiComProductionEquipment SelectedEquipment
        {
            get
            {
                return _SelectedEquipment;
            }
            // A null value is stored but raises no notification and skips LoadVersions, so
            // Versions and DataBaseVersion keep the previous equipment's values.
            set
            {
                _SelectedEquipment = value;
                if (value != null)
                {
                    RaisePropertyChanged("SelectedEquipment");
                    LoadVersions();
                }
            }
        }

        public ObservableCollection<FirmwareVector> Versions
        {
            get { return _Versions; }
            set
            {
                _Versions = value;
                RaisePropertyChanged("Versions");
            }
        }

        public FirmwareVector SelectedVersion
        {
            get
            {
                return _SelectedVersion;
            }
            set
            {
                _SelectedVersion = value;
                if (value != null)
                {
                    IsOkEnabled = true;
                }
                else
                {
                    IsOkEnabled = false;
                }
                RaisePropertyChanged("SelectedVersion");
            }
        }

        public string DataBaseVersion
        {
            get
            {
                return _DataBaseVersion;
            }
            set
            {
                _DataBaseVersion = value;
                RaisePropertyChanged("DataBaseVersion");

            }
        }

        public bool IsOkEnabled
        {
            get
            {
                return _IsOkEnabled;
            }
            set
            {
                _IsOkEnabled = value;
                RaisePropertyChanged("IsOkEnabled");
            }
        }


        #endregion

        #region Operations
        private void LoadEquipments()
        {
            var service = IoCFactory.Resolve<ISiComProductionEquipmentService>();
            // Keeps entries whose Flavour equals the one in the App's ModelConfiguration and whose
            // Enabled flag is set, sorted by Name; Application.Current is cast to App, so the
            // application's own App must be running.
            Equipments = new ObservableCollection<SiComProductionEquipment>(service.FindProductionEquipments()
                                                                                    .Where(x => x.Flavour == (((App)Application.Current)).ModelConfiguration.Flavour)
                                                                                    .Where(x => x.Enabled)
                                                                                    .OrderBy(x => x.Name));

            // On an empty list this is null, so the setter skips LoadVersions and _Versions stays
            // null, which the next line checks.
            SelectedEquipment = _Equipments.FirstOrDefault();
            // Takes the last vector in the order the service returned them, which also turns
            // IsOkEnabled on.
            SelectedVersion = _Versions != null ? _Versions.LastOrDefault<FirmwareVector>() : null;
        }

        private void LoadEquipment(string equipment)
        {
            var service = IoCFactory.Resolve<ISiComProductionEquipmentService>();
            // Matches Name exactly with no flavour or Enabled filter; if several entries share the
            // name, the first one returned is selected.
            Equipments = new ObservableCollection<SiComProductionEquipment>(service.FindProductionEquipments()
                                                                                    .Where(x => x.Name == equipment));

            SelectedEquipment = _Equipments.FirstOrDefault();
        }

        private void LoadVersions()
        {
            // Both services are resolved with the selected equipment's Name as the key.
            IDataBaseService service = IoCFactory.Resolve<IDataBaseService>(_SelectedEquipment.Name);
            DataBaseVersion = service.FindDataBase((int)DataBaseType.Runtime).Version;

            IEquipmentService equipmentService = IoCFactory.Resolve<IEquipmentService>(_SelectedEquipment.Name);
            Versions = new ObservableCollection<FirmwareVector>(equipmentService.FindFirmwareVectors(_SelectedEquipment.Name));

            // SelectedVersion is not reset when Versions is replaced; during construction it is
            // still null here and only LoadEquipments sets it afterwards.
            if (SelectedVersion != null)
            {
                IsOkEnabled = true;
            }
            else
            {
                IsOkEnabled = false;
            }
        }

        #endregion

    }
}
