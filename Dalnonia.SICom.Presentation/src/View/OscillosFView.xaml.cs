using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using TechNewLogic.GraphIT;
using TechNewLogic.GraphIT.Hv;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.ViewModel;
using System.Windows.Media;
using Dalnonia.SICom.Presentation.Helpers;
using System.Windows.Input;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Lógica de interacción para OscillosFView.xaml
    /// </summary>
    public partial class OscillosFView : UserControl
    {
        #region Private fields

        private NotMvwmHelper _NotMvwmHelperService;
        private OscilloBusinessFViewModel _OscilloSelected;

        #endregion

        #region Constructors

        /// <summary>
        /// Subscribes to the shared oscillo helper service and, if that service already holds a
        /// model, asks it to replay it so a view created after the selection still receives a Mark.
        /// </summary>
        public OscillosFView()
        {
            InitializeComponent();

            this._NotMvwmHelperService = ((App)Application.Current).NotMvwmHelperServiceOscillo;//obtenemos el servicio del helpermodel
            // The handler must be attached before InverseLaunch, otherwise the replayed Mark would
            // arrive with no listener.
            this._NotMvwmHelperService.Mark += new EventHandler<GenericEventArgs>(this.NotMvwmHelperService_Mark);

            if (this._NotMvwmHelperService.IsLoaded)
            {
                this._NotMvwmHelperService.InverseLaunch();
            }
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Método encargado de refrescar la vista cada vez que cambia el modelo.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void NotMvwmHelperService_Mark(object sender, GenericEventArgs e)
        {
            // Mark carries either a whole record, which rebuilds both charts, or a single channel,
            // which only toggles the visibility of its curve.
            if (e.Data is OscilloBusinessFViewModel)
            {
                _OscilloSelected = (OscilloBusinessFViewModel)e.Data;

                if (_OscilloSelected.FirstLoad)
                {
                    // On a record's first display both time axes span from StarDateTime to
                    // StarDateTime + TotalTime seconds; e.g. TotalTime 2.5 gives a 2.5 s window.
                    // Times are converted to UTC for the axis.
                    this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.StarDateTime.ToUniversalTime(), _OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());
                }

                if (_OscilloSelected.FirstLoad)
                {
                    this.CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.StarDateTime.ToUniversalTime(), _OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());
                }
                // The digital axis follows the analog one through this handler. It is attached on
                // every Mark and never detached, so repeated selections add further subscriptions.
                this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.BoundsChanged += new EventHandler(TimeAxis_BoundsChanged);

                // Old curves are removed before new ones are added, so curve order matches channel
                // order. The visibility toggle below depends on that order.
                this.DeleteCurves();
                this.CreateAnalogCurves();
                this.CreateDigitalCurves();
                
                if (this._OscilloSelected.FirstLoad)
                {
                    // FirstLoad true: the default bounds just set are stored as this record's
                    // zoom. FirstLoad false: the stored zoom is restored instead, and the flag is
                    // then set to true.
                    this.GetAnalogBounds();
                }
                else
                {
                    this.SetAnalogBounds();
                    this._OscilloSelected.FirstLoad = true; //a partir de este momento ya estaran cogidas las dimensiones
                }                
            }
            else if (e.Data is OscilloChannelViewModel)
            {
                OscilloChannelViewModel channel = (OscilloChannelViewModel)e.Data;

                Int16 i = 0;
                foreach (TimeDoubleCurve objCurve in this.CurveAnalogDisplay.Curves)
                {
                    // Curves are matched to a channel by position. IndexOf returns -1 when no
                    // channel has this Index, so no curve matches and nothing changes.
                    if (i == this._OscilloSelected.AnalogChannels.IndexOf(this._OscilloSelected.AnalogChannels.Where(x => x.Index == channel.Index).FirstOrDefault()))
                    {
                        objCurve.IsVisible = channel.IsChecked;
                    }
                    i++;
                }

                i = 0;
                foreach (TimeDoubleCurve objCurve in this.CurveDigitalDisplay.Curves)
                {
                    // Digital curves exist only for DigitalChannelsWithChanges, so a channel
                    // without changes has no curve here.
                    if (i == this._OscilloSelected.DigitalChannelsWithChanges.IndexOf(this._OscilloSelected.DigitalChannelsWithChanges.Where(x => x.Index == channel.Index).FirstOrDefault()))
                    {
                        objCurve.IsVisible = channel.IsChecked;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Eliminamos todas las curvas por si quedaban de una selección anterior.
        /// </summary>
        private void DeleteCurves()
        {
            // Removing from the last curve to the first keeps ElementAt(i - 1) valid while the
            // collection shrinks.
            int i = this.CurveAnalogDisplay.Curves.Count();
            while (i > 0)
            {
                this.CurveAnalogDisplay.TimeDoublePlottingSystem.RemoveCurve((TimeDoubleCurve)this.CurveAnalogDisplay.Curves.ElementAt(i - 1));
                i--;
            }

            i = this.CurveDigitalDisplay.Curves.Count();
            while (i > 0)
            {
                this.CurveDigitalDisplay.TimeDoublePlottingSystem.RemoveCurve((TimeDoubleCurve)this.CurveDigitalDisplay.Curves.ElementAt(i - 1));
                i--;
            }
        }

        /// <summary>
        /// Método encargado de añadir al grafico todas las curvas analógicas del equipo seleccionado.
        /// </summary>
        private void CreateAnalogCurves()
        {
            TimeDoubleCurve objCurveAux;
            for (int i = 0; i < this._OscilloSelected.AnalogChannels.Count; i++)
            {
                // The vertical range is widened by 20% at each end; e.g. MinScreen -10 and
                // MaxScreen 10 give -12 to 12.
                objCurveAux = this.CurveAnalogDisplay.TimeDoublePlottingSystem.AddCurve(this._OscilloSelected.AnalogChannels[i].Unity,
                        this._OscilloSelected.MinScreen - 0.2 * Math.Abs(this._OscilloSelected.MinScreen), 0.2 * Math.Abs(this._OscilloSelected.MaxScreen) + this._OscilloSelected.MaxScreen,
                        ((SolidColorBrush)this._OscilloSelected.AnalogChannels[i].ChannelColor).Color, RedrawTime.Ms500,
                        TechNewLogic.GraphIT.Hv.Vertical.AxisMatchingMode.LowerBoundAndSpanDominant, CurveDrawingMode.SimpleLine(), new FloatingCommaValueFormater(),
                        new InterpolationValueFetchStrategy(), TechNewLogic.GraphIT.Hv.Vertical.AxisFormat.Double);

                // Takes the data row whose Index equals the Index of channel i. FirstOrDefault
                // returning null would throw on DataScreen.
                objCurveAux.DataSeries.Append(
                    this._OscilloSelected.ChannelsAnalogsDataRows.Where(x => x.Index == this._OscilloSelected.AnalogChannels[i].Index).
                    FirstOrDefault().DataScreen); 
            }
        }

        /// <summary>
        /// Método encargado de añadir al grafico todas las curvas digitales del equipo seleccionado.
        /// </summary>
        private void CreateDigitalCurves()
        {
            ////Añadimos las curvas al sistema de representacion 
            //Por defecto el dominio de este eje a mostrar es de -0.5 a 1.5 por lo tanto 
            //los valores de las curvas digitales deben estar entre 0 y 1
            TimeDoubleCurve objCurveAux;
            for (int i = 0; i < this._OscilloSelected.DigitalChannelsWithChanges.Count; i++)
            {
                // Digital values must lie between 0 and 1 to sit inside the fixed -0.5 to 1.5
                // range.
                objCurveAux = this.CurveDigitalDisplay.TimeDoublePlottingSystem.AddCurve(String.Empty, -0.5, 1.5,
                    ((SolidColorBrush)this._OscilloSelected.DigitalChannelsWithChanges[i].ChannelColor).Color, RedrawTime.Ms500,
                    TechNewLogic.GraphIT.Hv.Vertical.AxisMatchingMode.LowerBoundAndSpanDominant, CurveDrawingMode.SimpleLine(), new FloatingCommaValueFormater(), 
                    new SimpleValueFetchStrategy(), TechNewLogic.GraphIT.Hv.Vertical.AxisFormat.Double);

                // Rows are looked up by channel Index. A channel with no row makes FirstOrDefault
                // null and throws.
                objCurveAux.DataSeries.Append(this._OscilloSelected.ChannelsDigitalDataRows.
                        Where(x => x.Index == this._OscilloSelected.DigitalChannelsWithChanges[i].Index).
                        FirstOrDefault().DataScreen);
            }
        }

        /// <summary>
        /// Método encargado de guardar en el equipo seleccionado los límites actuales de los ejes del gráfico analógico.
        /// </summary>
        private void GetAnalogBounds()
        {
            // The Y bounds are read from the first curve only, so at least one analog curve must
            // exist. ElementAt(0) throws on an empty chart.
            _OscilloSelected.AnalogUpperBoundX = this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound;
            _OscilloSelected.AnalogLowerBoundX = this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound;
            _OscilloSelected.AnalogUpperBoundY = ((TimeDoubleCurve)this.CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualUpperBound;
            _OscilloSelected.AnalogLowerBoundY = ((TimeDoubleCurve)this.CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualLowerBound;
        }
        
        /// <summary>
        /// Método encargado de aplicar al gráfico los límites de los ejes guardados para este objeto
        /// </summary>
        private void SetAnalogBounds()
        {
            // Añadimos los límites al grafico
            this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.AnalogLowerBoundX, _OscilloSelected.AnalogUpperBoundX);

            // Añadimos los límites a las curvas del grafico
            if(_OscilloSelected.AnalogUpperBoundY.HasValue)
                if(_OscilloSelected.AnalogLowerBoundY.HasValue)
                    for (int i = 0; i < _OscilloSelected.AnalogChannels.Count; i++)
                    {
                        ((TimeDoubleCurve)this.CurveAnalogDisplay.Curves.ElementAt(i)).DoubleAxis.SetBounds(_OscilloSelected.AnalogLowerBoundY.Value, _OscilloSelected.AnalogUpperBoundY.Value);
                    }
        }

        void TimeAxis_BoundsChanged(object sender, EventArgs e)
        {
            // Copies the analog time window onto the digital chart so both scroll and zoom
            // together.
            this.CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(
                this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound, this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound);
            // Zoom is stored only once FirstLoad is true, so the restore in SetAnalogBounds is not
            // overwritten midway.
            if (_OscilloSelected.FirstLoad)
            {
                this.GetAnalogBounds();
            }
        }

        /// <summary>
        /// Método encargado de liberar los recursos de la vista
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes from the application-wide service so it no longer holds this view, then
            // removes the curves and disposes both displays.
            this._NotMvwmHelperService.Mark -= this.NotMvwmHelperService_Mark;
            this.DeleteCurves();
            this.CurveAnalogDisplay.Dispose();
            this.CurveDigitalDisplay.Dispose();
        }

        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // The splitter cursor is skipped while the view shows the wait cursor, so a busy
            // indicator is not replaced.
            if (this.Cursor != System.Windows.Input.Cursors.Wait)
                Mouse.OverrideCursor = Cursors.SizeWE;
        }
        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Cursor != System.Windows.Input.Cursors.Wait)
                Mouse.OverrideCursor = Cursors.Arrow;
        }
        #endregion
    }
}
