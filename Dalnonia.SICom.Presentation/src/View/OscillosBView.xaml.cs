/*
 * Draws a selected oscillography record on two charts, one of analog channel curves and one of
 * digital channel curves, driven by messages from a helper service shared through the application.
 * An oscillo message rebuilds every curve and then does one of two things: it resets the time axis
 * to the whole record, or it restores view bounds saved in its view model. A channel message shows
 * or hides the curve at that channel's list position. Bound changes on the analog time axis are
 * copied to the digital one and, unless a restore is in progress, written back to the view model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Dalnonia.SICom.Presentation.ViewModel;
using Dalnonia.SICom.Presentation.Helpers;

namespace Dalnonia.SICom.Presentation.View
{
	public partial class OscillosBView : UserControl
	{
        /// <summary>
        /// Shared message source for the oscillography views, kept so the handler can be detached
        /// on unload.
        /// </summary>
        NotMvwmHelper _NotMvwmHelperService;
        /// <summary>
        /// Record from the last oscillo message; the channel branch, the bounds methods and the
        /// axis handler all dereference it, so an oscillo message must arrive before any of them
        /// runs.
        /// </summary>
        OscilloBusinessBViewModel _OscilloSelected;

        public OscillosBView()
        {
            InitializeComponent();
            _NotMvwmHelperService = ((App)App.Current).NotMvwmHelperServiceOscillo;
            // Because the subscription comes before the InverseLaunch call, any Mark raised by
            // that call reaches this view.
            _NotMvwmHelperService.Mark += new EventHandler<GenericEventArgs>(NotMvwmHelperService_Mark);
            // Asegura el envio de mensajes si fue instanciado ultimo, y sus padres fueron instanciados primero.
            if (_NotMvwmHelperService.IsLoaded)
                _NotMvwmHelperService.InverseLaunch();
        }

        #region Canales
        private void NotMvwmHelperService_Mark(object sender, GenericEventArgs e)
        {
            // Se explica asi, por si un objeto coincide en tipo con otro.
            if (e.Data is OscilloBusinessBViewModel)
            {
                _OscilloSelected = (OscilloBusinessBViewModel)e.Data;
                // With FirstLoad true, both time axes are reset to the full record, from
                // StarDateTime to StarDateTime plus TotalTime seconds, in UTC; a start of 10:00:00
                // with TotalTime 2.5 gives 10:00:00 to 10:00:02.5 local time before conversion.
                if (_OscilloSelected.FirstLoad)
                    CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.StarDateTime.ToUniversalTime(), _OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());
                if (_OscilloSelected.FirstLoad)
                    CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.StarDateTime.ToUniversalTime(), _OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());
                // Links the digital time axis to the analog one and lets bound changes be stored,
                // through TimeAxis_BoundsChanged.
                CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.BoundsChanged += new EventHandler(TimeAxis_BoundsChanged);
                // Old curves are removed first so the new ones line up by position with the
                // current record's channel lists, which the channel branch relies on.
                DeleteCurves();
                CreateAnalogCurves();
                CreateDigitalCurves();
                // With FirstLoad true, the bounds just set are stored in the view model. Otherwise
                // the saved bounds are applied first and only then is FirstLoad set, so
                // TimeAxis_BoundsChanged does not store bounds while they are being restored.
                if (_OscilloSelected.FirstLoad)
                    GetAnalogBounds();
                else
                {
                    SetAnalogBounds();
                    _OscilloSelected.FirstLoad = true;
                }
            }
            // Se puede hacer con polimorfismo asi si se necesitar{ia el if de ifs, pero no recomendado por el momento.
            else if (e.Data is OscilloChannelViewModel)
            {
                OscilloChannelViewModel channel = (OscilloChannelViewModel)e.Data;
                int i = 0;
                // Curves were added one per channel in list order, so the curve at position i
                // belongs to the channel at position i. The channel is found by Index: Index 7 at
                // list position 2 toggles the third curve.
                foreach (var item in CurveAnalogDisplay.Curves)
                {
                    if (i == _OscilloSelected.AnalogChannels.IndexOf(_OscilloSelected.AnalogChannels.Where(x => x.Index == channel.Index).FirstOrDefault()))
                        item.IsVisible = channel.IsChecked;
                    i++;
                }
                i = 0;
                // The same lookup runs against the digital list, whose order matches the digital
                // curves.
                foreach (var item in CurveDigitalDisplay.Curves)
                {
                    if (i == _OscilloSelected.DigitalChannelsWithChanges.IndexOf(_OscilloSelected.DigitalChannelsWithChanges.Where(x => x.Index == channel.Index).FirstOrDefault()))
                        item.IsVisible = channel.IsChecked;
                    i++;
                }
            }
        }
        #endregion

        #region Metodos
        private void DeleteCurves()
        {
            // Removes curves from last to first, so each removal leaves the positions still to
            // visit unchanged.
            for (int i = CurveAnalogDisplay.Curves.Count(); i > 0; i--)
                CurveAnalogDisplay.TimeDoublePlottingSystem.RemoveCurve((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(i - 1));
            for (int i = CurveDigitalDisplay.Curves.Count(); i > 0; i--)
                CurveDigitalDisplay.TimeDoublePlottingSystem.RemoveCurve((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveDigitalDisplay.Curves.ElementAt(i - 1));
        }

        private void CreateAnalogCurves()
        {
            // Adds one curve per analog channel, in list order, which SetAnalogBounds and the
            // channel branch depend on.
            for (int i = 0; i < _OscilloSelected.AnalogChannels.Count; i++)
            {
                // The Y range is widened by 20 percent of each limit's magnitude: MinScreen -10
                // and MaxScreen 50 give -12 to 60. ChannelColor must be a SolidColorBrush or the
                // cast throws. Data comes from the first row whose Index equals that of row i, so
                // channel i pairs with data row i unless an earlier row shares its Index.
                CurveAnalogDisplay.TimeDoublePlottingSystem.AddCurve(_OscilloSelected.AnalogChannels[i].Unity
                    , _OscilloSelected.MinScreen - 0.2 * Math.Abs(_OscilloSelected.MinScreen)
                    , 0.2 * Math.Abs(_OscilloSelected.MaxScreen) + _OscilloSelected.MaxScreen
                    , ((SolidColorBrush)_OscilloSelected.AnalogChannels[i].ChannelColor).Color
                    , TechNewLogic.GraphIT.Hv.RedrawTime.Ms500
                    , TechNewLogic.GraphIT.Hv.Vertical.AxisMatchingMode.AutoASAP
                    , TechNewLogic.GraphIT.Hv.CurveDrawingMode.SimpleLine()
                    , new TechNewLogic.GraphIT.Hv.FloatingCommaValueFormater()
                    , new TechNewLogic.GraphIT.Hv.InterpolationValueFetchStrategy()
                    , TechNewLogic.GraphIT.Hv.Vertical.AxisFormat.Double
                    , Int32.MaxValue).DataSeries.Append(_OscilloSelected.ChannelsAnalogsDataRows.Where(x => x.Index == _OscilloSelected.ChannelsAnalogsDataRows[i].Index).FirstOrDefault().DataScreen);
            }
        }

        private void CreateDigitalCurves()
        {
            // Digital curves use a fixed range of -0.5 to 1.5, so values 0 and 1 sit inside the
            // plot with a margin. Each curve takes data from the row whose Index matches the
            // channel's, so every channel needs such a row or DataScreen is read from null.
            for (int i = 0; i < _OscilloSelected.DigitalChannelsWithChanges.Count; i++)
                CurveDigitalDisplay.TimeDoublePlottingSystem.AddCurve(string.Empty
                    , -0.5
                    , 1.5
                    , ((SolidColorBrush)_OscilloSelected.DigitalChannelsWithChanges[i].ChannelColor).Color
                    , TechNewLogic.GraphIT.Hv.RedrawTime.Ms500
                    , TechNewLogic.GraphIT.Hv.Vertical.AxisMatchingMode.AutoASAP
                    , TechNewLogic.GraphIT.Hv.CurveDrawingMode.SimpleLine()
                    , new TechNewLogic.GraphIT.Hv.FloatingCommaValueFormater()
                    , new TechNewLogic.GraphIT.Hv.SimpleValueFetchStrategy()
                    , TechNewLogic.GraphIT.Hv.Vertical.AxisFormat.Double
                    , Int32.MaxValue).DataSeries.Append(_OscilloSelected.ChannelsDigitalDataRows.Where(x => x.Index == _OscilloSelected.DigitalChannelsWithChanges[i].Index).FirstOrDefault().DataScreen);
        }

        private void GetAnalogBounds()
        {
            // Stores the analog chart's current view. Y bounds come from the first curve only and
            // keep their old values when there are no curves.
            _OscilloSelected.AnalogUpperBoundX = CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound;
            _OscilloSelected.AnalogLowerBoundX = CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound;
            if (CurveAnalogDisplay.Curves.Any())
            {
                _OscilloSelected.AnalogUpperBoundY= ((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualUpperBound;
                _OscilloSelected.AnalogLowerBoundY = ((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualLowerBound;
            }
        }
        private void SetAnalogBounds()
        {
            // Y bounds are applied only when both were saved, and to one curve per analog channel,
            // so Curves must hold at least AnalogChannels.Count items.
            CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.AnalogLowerBoundX, _OscilloSelected.AnalogUpperBoundX);
            if (_OscilloSelected.AnalogUpperBoundY.HasValue && _OscilloSelected.AnalogLowerBoundY.HasValue)
                for (int i = 0; i < _OscilloSelected.AnalogChannels.Count; i++)
                    ((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(i)).DoubleAxis.SetBounds(_OscilloSelected.AnalogLowerBoundY.Value, _OscilloSelected.AnalogUpperBoundY.Value);
        }

        #region Evento de cambio de límites del eje
        private void TimeAxis_BoundsChanged(object sender, EventArgs e)
        {
            // Copies the analog time range to the digital chart so both show the same interval.
            // Bounds are saved only while FirstLoad is true, which it is not during a restore.
            CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound, CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound);
            if (_OscilloSelected.FirstLoad)
                GetAnalogBounds();
        }
        #endregion

        #region Desasociar eventos
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing a newly made delegate still detaches the subscription, because delegates to
            // the same method on the same instance compare equal.
            _NotMvwmHelperService.Mark -= new EventHandler<GenericEventArgs>(NotMvwmHelperService_Mark);
            DeleteCurves();
            CurveAnalogDisplay.Dispose();
            CurveDigitalDisplay.Dispose();
        }
        #endregion

        //Salida temporal de cursor al estar encima del gridsplitter
        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // The cursor is changed only when this control is not showing the wait cursor, so a
            // busy cursor is not replaced.
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.SizeWE;
        }

        /// <summary>
        /// Sets an arrow rather than clearing the override, and also skips the change while the
        /// wait cursor is shown.
        /// </summary>
        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.Arrow;
        }
        #endregion
    }
}
