using Dalnonia.SICom.Presentation.Core;
using System.Xml.Serialization;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Dalnonia.SICom.Domain.MainModule.Entities;
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Domain.Equipment.Entities;
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;
using Dalnonia.SICom.App.Engine.Services;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    /// <summary>
    /// Only carries a title and message for the error window to bind to.
    /// </summary>
    public class ErrorWindowViewModel : ViewModelBase
    {
        /// <summary>
        /// Constructor ErrorWindowViewModel que muestra el error recibido desde los parámetros
        /// </summary>
        public ErrorWindowViewModel(string title, string error)
        {
            // Both values are stored as given; no null or empty check is made.
            Title = title;
            Error = error;
        }

        /// <summary>
        /// Título de la ventana de error
        /// </summary>
        public string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Error a presentar
        /// </summary>
        public string Error
        {
            get;
            set;
        }


    }
}
