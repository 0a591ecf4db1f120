using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Dalnonia.SICom.App.Engine;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Presentation.Properties;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    ///     ViewModel para configurar la fecha y hora del equipo
    /// </summary>
    public class DateTimeWindowViewModel : ViewModelBase
    {
        private readonly CommandRequests _Requests;
        private readonly EquipmentData _EquipmentData;
        private readonly SIComEngine _SiComEngine;
        private Visibility _VisibilityExit = Visibility.Collapsed;
        private Visibility _VisibiliytProgress = Visibility.Collapsed;
        private Visibility _VisibilityResult = Visibility.Collapsed;

        #region Constructores

        /// <summary>
        ///     Constructor
        /// </summary>
        /// <param name="equipmentData"></param>
        /// <param name="engine"></param>
        /// <param name="requests"></param>
        public DateTimeWindowViewModel(EquipmentData equipmentData, SIComEngine engine, CommandRequests requests)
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
            // The handlers stay attached for the engine's lifetime, so every later Commands
            // progress event reaches this instance too.
            _SiComEngine.ProgressChanged += SiComEngine_ProgressChanged;
            _SiComEngine.EngineError += SiComEngine_EngineError;
            // The custom value starts at the current local time, and system time is preselected.
            CustomDateTime = DateTime.Now;
            // OptionOne and OptionTwo are separate flags; only OptionOne is read when sending, so
            // OptionTwo has no effect on what is sent.
            OptionOne = true;
        }

        #endregion

        #region Propiedades

        public RelayCommand SetDateTimeCommand
        {
            get
            {
                if (_SetDateTimeCommand == null)
                {
                    _SetDateTimeCommand = new RelayCommand(x => SetDateTime());
                }
                return _SetDateTimeCommand;
            }
        }

        /// <summary>
        ///     Mensajes informativos o de error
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
        ///     Fecha y hora introducida por el usuario
        /// </summary>
        public DateTime CustomDateTime
        {
            get
            {
                return _CustomDateTime;
            }
            set
            {
                _CustomDateTime = value;
                RaisePropertyChanged("CustomDateTime");
            }
        }

        /// <summary>
        ///     Indica si la opción de configurar la fecha y hora es la del sistema
        /// </summary>
        public bool OptionOne
        {
            get { return _OptionOne; }
            set
            {
                _OptionOne = value;
                RaisePropertyChanged("OptionOne");
            }
        }

        /// <summary>
        ///     indica si la opción de configurar la fecha y hora es la introducida por el usuario
        /// </summary>
        public bool OptionTwo
        {
            get { return _OptionTwo; }
            set
            {
                _OptionTwo = value;
                RaisePropertyChanged("OptionTwo");
            }
        }

        public string ImageResult
        {
            get
            {
                return _ImageResult;
            }
            set 
            {
                _ImageResult = value;
                RaisePropertyChanged("ImageResult");
            }
        }

        /// <summary>
        ///     Control de la visibilidad del control de error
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
        ///     Control de la visibilidad del botón de aceptar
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
        ///     Control de la visibilidad del botón de cancelar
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
        ///     Control de la visibilidad del botón de cerrar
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
        ///     Control de la visibilidad del control de opciones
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
        ///     Control de la visibilidad del control de progreso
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
        ///     Control de la visibilidad del control de resultado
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
        ///     Controla si de debe de mostrar la rueda de progreso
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
        ///     Control de la visibilidad del control de espera
        /// </summary>
        private bool _IsSpin;

        /// <summary>
        ///     Atributo que controla la visibilidad del botón de aceptar
        /// </summary>
        private Visibility _VisibilityOk;

        /// <summary>
        ///     Atributo que controla la visibilidad del botón de cancelar
        /// </summary>
        private Visibility _VisibilityCancel;

        /// <summary>
        ///     Atributo que controla la visibilidad del control de opciones
        /// </summary>
        private Visibility _VisibilityOptions;

        /// <summary>
        ///     Atributo que controla la visibilidad del control de error
        /// </summary>
        private Visibility _VisibilityError;

        /// <summary>
        ///     Almacena un mensaje informativo
        /// </summary>
        private string _Message;

        private DateTime _CustomDateTime;
        private bool _OptionOne;
        private bool _OptionTwo;
        private string _ImageResult;

        private RelayCommand _SetDateTimeCommand;

        #endregion

        #region Métodos privados

        /// <summary>
        ///     Ejecuta la orden de configurar la fecha y hora
        /// </summary>
        private void SetDateTime()
        {
            // The controls are swapped before the request is queued, so a reply can never arrive
            // while the options are still shown.
            VisibilityCancel = Visibility.Collapsed;
            VisibilityOk = Visibility.Collapsed;
            VisibilityOptions = Visibility.Collapsed;
            VisibiliytProgress = Visibility.Visible;
            IsSpin = true;
            // The shared request object is locked so IsRead, CustomDateTime and Add are set
            // together, without another writer changing them in between.
            lock (_Requests)
            {
                // The request is marked as a write; it stays set on the shared object for any
                // later request.
                _Requests.IsRead = false;
                if (OptionOne)
                {
                    // A null custom time selects the system-time option; otherwise the value
                    // entered by the user is sent.
                    _Requests.CustomDateTime = null;
                }
                else
                {
                    _Requests.CustomDateTime = _CustomDateTime;
                }
                // Unlike the maneuver dialog, the count returned by Add is not kept; completion is
                // found by looking for the date-time write response instead.
                _Requests.Add(DefinitionGroup.DateTime);
            }
        }

        /// <summary>
        ///     Controla la respuesta de configurar la fecha y hora
        /// </summary>
        /// <param name="responsePackageName">Tipo de paquete de respuesta</param>
        /// <param name="responseName">Nombre de la respuesta</param>
        /// <param name="responses">Listado de respuestas</param>
        /// <param name="error">Error en la respuesta</param>
        private void LoadDateTime(string responsePackageName, string responseName, CommandResponses responses,
            bool error)
        {
            // Commands events without date-time responses are ignored, so the spinner keeps
            // running until the matching write response arrives.
            if (responses.ResponseDateTime != null)
            {
                // The response name is the write identifier, the separator and the date-time
                // request name joined in that order.
                var requestDateTime =
                    responses.ResponseDateTime.Where(
                        x => x.Name == General.IdentifierWrite + General.SeparatorForName + General.RequestDateTime).FirstOrDefault();
                if (requestDateTime != null)
                {
                    IsSpin = false;
                    VisibiliytProgress = Visibility.Collapsed;
                    VisibilityExit = Visibility.Visible;
                    if (error)
                    {
                        VisibilityOptions = Visibility.Collapsed;
                        // The error text is taken from the response named in this event; if none
                        // matches, response is null and the next line throws.
                        var response =
                            responses.Where(x => x.Name == responseName)
                                .FirstOrDefault();
                        Message = response.MessageError;
                        // The image is chosen with the message so the result panel shows the error
                        // or info icon that matches the outcome.
                        ImageResult = "/SICom;component/Images/32x32/Error.png";
                    }
                    else
                    {
                        ImageResult = "/SICom;component/Images/32x32/Info.png";
                        Message = Resources.MessageSetDateTime;
                    }
                    VisibilityResult = Visibility.Visible;
                }
            }
        }

        #endregion

        #region Eventos

        /// <summary>
        ///     Respuesta a los eventos del motor de lectura y escritura
        /// </summary>
        /// <param name="e">Parámetros</param>
        private void SiComEngine_ProgressChanged(ProgressChangedEventArgs e)
        {
            // The cast assumes the engine always raises this derived type; any other
            // ProgressChangedEventArgs throws InvalidCastException.
            var args = (SIComEngineProgressChangedEventArgs)e;
            switch (args.Group)
            {
                // Only the Commands group is handled; other groups sharing the engine are ignored
                // here.
                case DefinitionGroup.DateTime:
                    LoadDateTime(args.ResponsePackageName, args.ResponseName, args.Responses, args.Error);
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
