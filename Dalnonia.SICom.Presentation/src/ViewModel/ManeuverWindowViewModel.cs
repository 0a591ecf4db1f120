using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// ViewModel de la pantalla de maniobras del módem
    /// </summary>
    public class ManeuverWindowViewModel : ViewModelBase
    {
        private EquipmentData _EquipmentData;
        private SIComEngine _SiComEngine;
        private CommandRequests _Requests;
        private Visibility _VisibilityExit = Visibility.Collapsed;
        private Visibility _VisibiliytProgress = Visibility.Collapsed;
        private Visibility _VisibilityResult = Visibility.Collapsed;

        #region Constructores

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="equipmentData">Información del equipo</param>
        /// <param name="engine">Motor</param>
        /// <param name="requests">Peticiones</param>
        public ManeuverWindowViewModel(EquipmentData equipmentData, SIComEngine engine, CommandRequests requests)
        {
            // All three arguments are required, because the engine events and the request queue
            // are used as soon as construction ends.
            if (equipmentData == null)
            {
                throw new ArgumentNullException("equipmentData");
            }

            if (engine == null)
            {
                throw new ArgumentNullException("engine");
            }

            if (requests == null)
            {
                throw new ArgumentNullException("requests");
            }

            _EquipmentData = equipmentData;
            _Requests = requests;
            _SiComEngine = engine;
            // The handlers stay attached for the engine's lifetime; the engine then keeps this
            // view model reachable and calls it for every later progress event.
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;
            _SiComEngine.EngineError += SiComEngine_EngineError;
        }

        #endregion

        #region Propiedades

        public RelayCommand ExecuteManeuverCommand
        {
            get
            {
                if (_ExecuteManeuverCommand == null)
                {
                    _ExecuteManeuverCommand = new RelayCommand(x => ExecuteManeuver());
                }
                return _ExecuteManeuverCommand;
            }
        }

        /// <summary>
        /// Mensajes informativos o de error
        /// </summary>
        public string Message
        {
            get { return _Message; }
            set
            {
                _Message = value;
                RaisePropertyChanged("Message");
            }
        }

        /// <summary>
        /// Listados de maniobras
        /// </summary>
        public List<Maneuver> Maneuvers
        {
            get { return _EquipmentData.Maneuvers; }
            // The setter ignores its value; it only raises a change notification so bindings
            // reread the list from the equipment data.
            set { RaisePropertyChanged("Maneuvers"); }
        }

        /// <summary>
        /// Maniobra seleccionada
        /// </summary>
        public Maneuver SelectedManeuver
        {
            get
            {
                return _SelectedManeuver;
            }
            set
            {
                _SelectedManeuver = value;
                RaisePropertyChanged("SelectedManeuver");
            }
        }

        /// <summary>
        /// Control de la visibilidad del control de error
        /// </summary>
        public Visibility VisibilityError
        {
            get { return _VisibilityError; }
            set
            {
                _VisibilityError = value;
                RaisePropertyChanged("VisibilityError");
            }
        }

        /// <summary>
        /// Control de la visibilidad del botón de aceptar
        /// </summary>
        public Visibility VisibilityOk
        {
            get { return _VisibilityOk; }
            set
            {
                _VisibilityOk = value;
                RaisePropertyChanged("VisibilityOk");
            }
        }

        /// <summary>
        /// Control de la visibilidad del botón de cancelar
        /// </summary>
        public Visibility VisibilityCancel
        {
            get { return _VisibilityCancel; }
            set
            {
                _VisibilityCancel = value;
                RaisePropertyChanged("VisibilityCancel");
            }
        }

        /// <summary>
        /// Control de la visibilidad del botón de cerrar
        /// </summary>
        public Visibility VisibilityExit
        {
            get { return _VisibilityExit; }
            set
            {
                _VisibilityExit = value;
                RaisePropertyChanged("VisibilityExit");
            }
        }

        /// <summary>
        /// Control de la visibilidad del control de opciones
        /// </summary>
        public Visibility VisibilityOptions
        {
            get { return _VisibilityOptions; }
            set
            {
                _VisibilityOptions = value;
                RaisePropertyChanged("VisibilityOptions");
            }
        }

        /// <summary>
        /// Control de la visibilidad del control de progreso
        /// </summary>
        public Visibility VisibiliytProgress
        {
            get { return _VisibiliytProgress; }
            set
            {
                _VisibiliytProgress = value;
                RaisePropertyChanged("VisibiliytProgress");
            }
        }

        /// <summary>
        /// Control de la visibilidad del control de resultado
        /// </summary>
        public Visibility VisibilityResult
        {
            get { return _VisibilityResult; }
            set
            {
                _VisibilityResult = value;
                RaisePropertyChanged("VisibilityResult");
            }
        }

        /// <summary>
        /// Controla si de debe de mostrar la rueda de progreso
        /// </summary>
        public bool IsSpin
        {
            get
            {
                return _IsSpin;
            }
            set
            {
                _IsSpin = value;
                RaisePropertyChanged("IsSpin");
            }
        }

        /// <summary>
        /// Control de la visibilidad del control de espera
        /// </summary>
        private bool _IsSpin;

        /// <summary>
        /// Atributo que controla la visibilidad del botón de aceptar
        /// </summary>
        private Visibility _VisibilityOk;

        /// <summary>
        /// Atributo que controla la visibilidad del botón de cancelar
        /// </summary>
        private Visibility _VisibilityCancel;

        /// <summary>
        /// Atributo que controla la visibilidad del control de opciones
        /// </summary>
        private Visibility _VisibilityOptions;

        /// <summary>
        /// Atributo que controla la visibilidad del control de error
        /// </summary>
        private Visibility _VisibilityError;

        /// <summary>
        /// Almacena un mensaje informativo
        /// </summary>
        private string _Message;

        /// <summary>
        /// Almacena la maniobra seleccionada
        /// </summary>
        private Maneuver _SelectedManeuver;

        /// <summary>
        /// Número total de peticiones
        /// </summary>
        private int _TotalWriteRequests;

        /// <summary>
        /// Número total de respuestas
        /// </summary>
        private int _WriteRequests;

        /// <summary>
        /// Atributo que almacena el comando de boquear y desbloquear o la ejecución de maniobra
        /// </summary>
        private RelayCommand _ExecuteManeuverCommand;

        #endregion

        #region Métodos privados

        /// <summary>
        /// Ejecuta la maniobra
        /// </summary>
        private void ExecuteManeuver()
        {
            // With no maneuver selected the command does nothing and the options stay visible.
            if (_SelectedManeuver != null)
            {
                // The controls are swapped before the request is queued, so a reply can never
                // arrive while the options are still shown.
                VisibilityCancel = Visibility.Collapsed;
                VisibilityOk = Visibility.Collapsed;
                VisibilityOptions = Visibility.Collapsed;
                VisibiliytProgress = Visibility.Visible;
                IsSpin = true;
                // The shared request object is locked so the maneuver key and the Add that reads
                // it are not interleaved with other writers.
                lock (_Requests)
                {
                    _Requests.Maneuver = _SelectedManeuver.Key;
                    // Add returns how many requests were queued; LoadManeuver waits for that many
                    // Maneuver progress events before showing the result.
                    _TotalWriteRequests = _Requests.Add(DefinitionGroup.Maneuver);
                }
            }
        }

        /// <summary>
        /// Controla la respuesta para ejecutar una maniobra
        /// </summary>
        /// <param name="responsePackageName">Tipo de paquete de respuesta</param>
        /// <param name="responseName">Nombre de la respuesta</param>
        /// <param name="responses">Listado de respuestas</param>
        /// <param name="error">Error en la respuesta</param>
        private void LoadManeuver(string responsePackageName, string responseName, CommandResponses responses, bool error)
        {
            // The counter is never reset, so after a second execution in the same window it has
            // already passed the new total and the result is never shown again.
            _WriteRequests++;
            // Only the final reply counts; for example, with a total of 3 the result appears on
            // the third event and the first two are ignored.
            if (_TotalWriteRequests == _WriteRequests)
            {
                IsSpin = false;
                VisibiliytProgress = Visibility.Collapsed;
                VisibilityExit = Visibility.Visible;
          
                if (error)
                {
                    // The error text is taken from the select-maneuver response; if it is absent,
                    // the fixed fallback below is used.
                    var response = responses.Where(x => x.Name == General.RequestSelectManeuver).FirstOrDefault();
                    if (response != null && response.MessageError != null)
                    {
                        Message = response.MessageError;
                    }
                    else
                    {

                        // A fixed fallback is used when the device reports an error without text.
                        Message = "Error";
                    }
                }
                else
                {
                    Message = Resources.MessageExecuteManeuver;
                }
                VisibilityResult = Visibility.Visible;
            }
        }

        #endregion

        #region Eventos

        /// <summary>
        /// Respuesta a los eventos del motor de lectura y escritura
        /// </summary>
        /// <param name="e">Parámetros</param>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            // The cast assumes the engine always raises this derived type; any other
            // ProgressChangedEventArgs throws InvalidCastException.
            var args = (SIComEngineProgressChangedEventArgs)e;
            switch (args.Group)
            {
                // Progress events from other groups share the engine and are ignored here.
                case DefinitionGroup.Maneuver:
                    LoadManeuver(args.ResponsePackageName, args.ResponseName, args.Responses, args.Error);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Events the engine error.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Dalnonia.SICom.App.Engine.SIComEngineErrorEventArgs"/> instance containing the event data.</param>
        private void SiComEngine_EngineError(object sender, SIComEngineErrorEventArgs e)
        {
            // An engine error hides the error control rather than showing it; the progress view
            // stays as it was.
            VisibilityError = Visibility.Collapsed;
        }

        #endregion
    }
}
