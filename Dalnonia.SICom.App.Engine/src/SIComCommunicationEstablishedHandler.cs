using System;

namespace Dalnonia.SICom.App.Engine
{
    /// <summary>
    /// Establece delegado para invocar acciones a realizar cuando se produce un evento de comunicación.
    /// </summary>
    /// <param name="sender">Objeto que produce el evento.</param>
    /// <param name="e">Argumentos del evento.</param>
    public delegate void SIComCommunicationEstablishedHandler(object sender, EventArgs e);
}
