/*
 * Drives a four-step wizard over the definition vectors of one production equipment. _Stage holds
 * the current step from 1 to 4, and NextStage and BackStage move it by one, swapping which stage
 * panel is visible and showing or hiding Back and Next. Leaving stage two needs a selected
 * definition vector, enforced only through EnabledNext. When OptionAdd is true, entering stage
 * three asks the definition service for the firmware count and set version, and entering stage
 * four submits the three firmware strings; an invalid firmware steps back to stage three. The
 * service is resolved once in InitData and reused by the later calls.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Domain.MainModule.Services;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.App.Engine.Services;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.App.Engine.Exceptions;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class ManageEquipmentDefinitionsWindowViewModel : ViewModelBase
    {
        private SiComProductionEquipment _SelectedEquipment;
        /// <summary>
        /// Current wizard step, 1 to 4; NextStage does nothing at 4 and BackStage does nothing at
        /// 1.
        /// </summary>
        private int _Stage = 1;
        /// <summary>
        /// Visibility fields without an initializer hold Visibility.Visible, the enum's default, so
        /// stage one, Cancel, Next and the first two firmware fields start shown.
        /// </summary>
        private Visibility _VisibilityStageOne;
        private Visibility _VisibilityStageTwo = Visibility.Collapsed;
        private Visibility _VisibilityStageThree = Visibility.Collapsed;
        private Visibility _VisibilityStageFour = Visibility.Collapsed;
        private Visibility _VisibilityCancel;
        private Visibility _VisibilityNext;
        private Visibility _VisibilityBack = Visibility.Collapsed;
        /// <summary>
        /// Starts true so Next works on stage one, which needs no selection.
        /// </summary>
        private bool _EnabledNext = true;
        private bool _OptionAdd = true;
        /// <summary>
        /// Only stored and notified; no stage transition reads it.
        /// </summary>
        private bool _OptionClone;
        private List<DefinitionVector> _DefinitionVectors;
        private DefinitionVector _SelectedDefinitionVector;
        private Visibility _VisibilityFirmwareOne;
        private Visibility _VisibilityFirmwareTwo;
        private Visibility _VisibilityFirmwareThree = Visibility.Collapsed;
        private string _FirstFirmware;
        private string _SecondFirmware;
        private string _ThirdFirmware;
        /// <summary>
        /// Filled through the out parameter of GetFirmwaresInfo and read by Combinations and
        /// AddFirmware.
        /// </summary>
        private FirmwareSetVersion _SelectedFimwareSetVersion;
        private IDefinitionService _DefinitionService;

        #region Operations
        private RelayCommand _CancelCommand;
        private RelayCommand _BackCommand;
        private RelayCommand _NextCommand;

        public ManageEquipmentDefinitionsWindowViewModel(SiComProductionEquipment selectedEquipment)
        {
            _SelectedEquipment = selectedEquipment;
            InitData();
        }

        public Visibility VisibilityStageOne
        {
            get
            {
                return _VisibilityStageOne;
            }
            set
            {
                _VisibilityStageOne = value;
                RaisePropertyChanged("VisibilityStageOne");
            }
        }

        public Visibility VisibilityStageTwo
        {
            get
            {
                return _VisibilityStageTwo;
            }
            set
            {
                _VisibilityStageTwo = value;
                RaisePropertyChanged("VisibilityStageTwo");
            }
        }

        public Visibility VisibilityStageThree
        {
            get
            {
                return _VisibilityStageThree;
            }
            set
            {
                _VisibilityStageThree = value;
                RaisePropertyChanged("VisibilityStageThree");
            }
        }

        public Visibility VisibilityStageFour
        {
            get
            {
                return _VisibilityStageFour;
            }
            set
            {
                _VisibilityStageFour = value;
                RaisePropertyChanged("VisibilityStageFour");
            }
        }

        public Visibility VisibilityCancel
        {
            get
            {
                return _VisibilityCancel;
            }
            set
            {
                _VisibilityCancel = value;
                RaisePropertyChanged("");
            }
        }

        public Visibility VisibilityNext
        {
            get
            {
                return _VisibilityNext;
            }
            set
            {
                _VisibilityNext = value;
                RaisePropertyChanged("VisibilityNext");
            }
        }

        public Visibility VisibilityBack
        {
            get
            {
                return _VisibilityBack;
            }
            set
            {
                _VisibilityBack = value;
                RaisePropertyChanged("VisibilityBack");
            }
        }

        public bool EnabledNext
        {
            get
            {
                return _EnabledNext;
            }
            set
            {
                _EnabledNext = value;
                RaisePropertyChanged("EnabledNext");
            }
        }

        public Visibility VisibilityFirmwareOne
        {
            get
            {
                return _VisibilityFirmwareOne;
            }
            set
            {
                _VisibilityFirmwareOne = value;
                RaisePropertyChanged("VisibilityFirmwareOne");
            }
        }

        public Visibility VisibilityFirmwareTwo
        {
            get
            {
                return _VisibilityFirmwareTwo;
            }
            set
            {
                _VisibilityFirmwareTwo = value;
                RaisePropertyChanged("VisibilityFirmwareTwo");
            }
        }

        public Visibility VisibilityFirmwareThree
        {
            get
            {
                return _VisibilityFirmwareThree;
            }
            set
            {
                _VisibilityFirmwareThree = value;
                RaisePropertyChanged("VisibilityFirmwareThree");
            }
        }

        /// <summary>
        /// Created on first access and reused afterwards; NextCommand and BackCommand follow the
        /// same pattern.
        /// </summary>
        public RelayCommand CancelCommand
        {
            get
            {
                if (_CancelCommand == null)
                {
                    _CancelCommand = new RelayCommand(x =>
                    {
                        Cancel();
                    });
                }
                return _CancelCommand;
            }
        }

        public RelayCommand NextCommand
        {
            get
            {
                if (_NextCommand == null)
                {
                    _NextCommand = new RelayCommand(x =>
                    {
                        NextStage();
                    });
                }
                return _NextCommand;
            }
        }

        public RelayCommand BackCommand
        {
            get
            {
                if (_BackCommand == null)
                {
                    _BackCommand = new RelayCommand(x =>
                    {
                        BackStage();
                    });
                }
                return _BackCommand;
            }
        }

        public bool OptionAdd
        {
            get
            {
                return _OptionAdd;
            }
            set
            {
                _OptionAdd = value;
                RaisePropertyChanged("OptionAdd");
            }
        }

        public bool OptionClone
        {
            get
            {
                return _OptionClone;
            }
            set
            {
                _OptionClone = value;
                RaisePropertyChanged("OptionClone");
            }
        }

        public List<DefinitionVector> DefinitionVectors
        {
            get
            {
                return _DefinitionVectors;
            }
            set
            {
                _DefinitionVectors = value;
                RaisePropertyChanged("DefinitionVectors");
            }
        }

        public DefinitionVector SelectedDefinitonVector
        {
            get
            {
                return _SelectedDefinitionVector;
            }
            set
            {
                _SelectedDefinitionVector = value;
                // Picking a definition enables Next; clearing the selection in stage two disables it.
                if (_SelectedDefinitionVector != null)
                {
                    EnabledNext = true;
                }
                else if (_Stage == 2)
                {
                    EnabledNext = false;
                }
                RaisePropertyChanged("SelectedDefinitonVector");
            }
        }

        public string FirstFirmware
        {
            get
            {
                return _FirstFirmware;
            }
            set
            {
                _FirstFirmware = value;
                RaisePropertyChanged("FirstFirmware");
            }
        }

        /// <summary>
        /// The property and its notification both use this spelling, so bindings must use it too,
        /// while the backing field is _SecondFirmware.
        /// </summary>
        public string SecondFirmare
        {
            get
            {
                return _SecondFirmware;
            }
            set
            {
                _SecondFirmware = value;
                RaisePropertyChanged("SecondFirmare");
            }
        }

        public string ThirdFirmware
        {
            get
            {
                return _ThirdFirmware;
            }
            set
            {
                _ThirdFirmware = value;
                RaisePropertyChanged("ThirdFirmware");
            }
        }

        /// <summary>
        /// Built on each read as a new list from the stored set version's combinations, and null
        /// until GetFirmwaresInfo has stored one; the setter ignores its value and only raises the
        /// notification.
        /// </summary>
        public List<FirmwareCombination> Combinations
        {
            get
            {
                if (_SelectedFimwareSetVersion != null)
                    return _SelectedFimwareSetVersion.FirmareCombinations.ToList<FirmwareCombination>();

                return null;
            }
            set
            {
                RaisePropertyChanged("Combinations");

            }
        }

        /// <summary>
        /// Loads the definition vectors for the equipment's Name once, at construction; moving
        /// between stages never reloads them.
        /// </summary>
        private void InitData()
        {
            _DefinitionService = IoCFactory.Resolve<IDefinitionService>();
            DefinitionVectors = _DefinitionService.FindDefinitionVectors(_SelectedEquipment.Name);
        }

        private void Cancel()
        {

        }

        private void NextStage()
        {
            switch (_Stage)
            {
                case 1:
                    VisibilityStageOne = Visibility.Collapsed;
                    VisibilityStageTwo = Visibility.Visible;
                    VisibilityBack = Visibility.Visible;
                    // Coming back to stage two with a vector still selected, for example after
                    // going back to stage one, keeps Next enabled; on first arrival nothing is
                    // selected so Next is disabled.
                    if (_SelectedDefinitionVector == null)
                    {
                        EnabledNext = false;
                    }
                    else
                    {
                        EnabledNext = true;
                    }
                    _Stage++;
                    break;
                // _Stage advances before the service call. GetFirmwaresInfo reads
                // _SelectedDefinitionVector.Version, so it relies on Next having been disabled
                // while nothing was selected. With OptionAdd false there is no call and
                // Combinations keeps any set version loaded earlier.
                case 2:
                    VisibilityStageTwo = Visibility.Collapsed;
                    VisibilityStageThree = Visibility.Visible;
                    _Stage++;
                    if (_OptionAdd)
                    {
                        GetFirmwaresInfo();
                    }
                    break;
                // Hiding Next makes stage four the last step, though AddFirmware may move straight
                // back to stage three.
                case 3:
                    VisibilityStageThree = Visibility.Collapsed;
                    VisibilityStageFour = Visibility.Visible;
                    VisibilityNext = Visibility.Collapsed;
                    _Stage++;
                    if (_OptionAdd)
                    {
                        AddFirmware();
                    }

                    break;
            }
        }

        /// <summary>
        /// Reverses NextStage one step at a time but makes no service calls; values fetched on the
        /// way forward stay in place.
        /// </summary>
        private void BackStage()
        {
            switch (_Stage)
            {
                case 2:
                    VisibilityStageOne = Visibility.Visible;
                    VisibilityStageTwo = Visibility.Collapsed;
                    VisibilityBack = Visibility.Collapsed;
                    // Stage one needs no selection, so Next is re-enabled whatever is currently
                    // selected.
                    EnabledNext = true;
                    _Stage--;
                    break;

                case 3:
                    // EnabledNext is not touched here, so Next keeps the state it had when stage
                    // two was left.
                    VisibilityStageTwo = Visibility.Visible;
                    VisibilityStageThree = Visibility.Collapsed;
                    _Stage--;
                    break;

                case 4:
                    VisibilityStageThree = Visibility.Visible;
                    VisibilityStageFour = Visibility.Collapsed;
                    VisibilityNext = Visibility.Visible;
                    _Stage--;
                    break;
            }
        }

        /// <summary>
        /// Gets the firmware count for the chosen definition version and receives the set version
        /// through the out parameter, which overwrites _SelectedFimwareSetVersion even when the
        /// count is 0. The third field is shown only above two, e.g. 3 shows it and 2 hides it; the
        /// first two fields are never changed here. A count of 0 refreshes neither the third
        /// field's visibility nor Combinations.
        /// </summary>
        private void GetFirmwaresInfo()
        {
            int number = _DefinitionService.GetFirmwaresAmount(_SelectedEquipment.Name, _SelectedDefinitionVector.Version, out _SelectedFimwareSetVersion);
            if (number != 0)
            {
                if (number > 2)
                {
                    VisibilityFirmwareThree = Visibility.Visible;
                }
                else
                {
                    VisibilityFirmwareThree = Visibility.Collapsed;
                }
               
                RaisePropertyChanged("Combinations");
            }
        }

        private void AddFirmware()
        {
            try
            {
                // Sends all three firmware strings, including the third even when its field is
                // hidden, together with the Id of the set version stored by GetFirmwaresInfo.
                _DefinitionService.AddFirmwareToDefinition(_SelectedEquipment.Name, _SelectedFimwareSetVersion.Id, _FirstFirmware, _SecondFirmware, _ThirdFirmware);
            }
            catch (InvalidFirmwareException)
            {
                // This runs while _Stage is 4, so BackStage returns to stage three and shows Next
                // again, letting the user edit the values and resubmit; any other exception
                // propagates unchanged to the command's caller.
                MessageBox.Show("The firmware is not valid and was not added.");
                BackStage();
            }
            catch (Exception)
            {
                throw;
            }
        }

        #endregion
    }
}
