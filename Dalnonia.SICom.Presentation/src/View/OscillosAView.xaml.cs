/*
 * Shows a selected oscillo recording as two stacked time charts, one for analog channels and one
 * for digital channels, both driven by messages from an app-wide helper service. A Mark carrying
 * an OscilloBusinessAViewModel rebuilds every curve and either resets the time window to the full
 * recording or restores a window saved on that view model. A Mark carrying an
 * OscilloChannelViewModel only toggles the visibility of the matching curves. The analog time axis
 * leads: its bound changes are copied to the digital axis and saved back to the selected view
 * model.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using TechNewLogic.GraphIT;
using TechNewLogic.GraphIT.Hv;
using TechNewLogic.GraphIT.Hv.Horizontal;
using TechNewLogic.GraphIT.Hv.Vertical;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.ViewModel;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for OscillosAView.xaml
    /// </summary>
    public partial class OscillosAView : UserControl
    {
        #region Instance Fields
        /// <summary>
        /// Shared service taken from the App; Mark is subscribed in the constructor and
        /// unsubscribed on Unloaded.
        /// </summary>
        private NotMvwmHelper _NotMvwmHelperService;
        /// <summary>
        /// Last oscillo received through Mark; the channel-visibility branch and the bound handlers
        /// read it, so they expect an oscillo Mark to have arrived first.
        /// </summary>
        private OscilloBusinessAViewModel _OscilloSelected;
        #endregion Instance Fields
        #region Constructor
        public OscillosAView()
        {
            this.InitializeComponent();
            // One service instance lives on the App, so the view must detach from it when unloaded
            // or the service keeps a reference to it.
            this._NotMvwmHelperService = ((App)Application.Current).NotMvwmHelperServiceOscillo;
            this._NotMvwmHelperService.Mark +=
                     new EventHandler<GenericEventArgs>(this.NotMvwmHelperService_Mark);
            // The handler is attached first so that a Mark raised by InverseLaunch is not missed.
            if (this._NotMvwmHelperService.IsLoaded)
                this._NotMvwmHelperService.InverseLaunch();
        }
        #endregion Constructor
        #region Methods
        #region NotMvwmHelperService_Mark
        private void NotMvwmHelperService_Mark(object sender, GenericEventArgs e)
        {
            // Two kinds of payload share this event, and they are told apart by runtime type.
            if (e.Data is OscilloBusinessAViewModel)
            {
                this._OscilloSelected = (OscilloBusinessAViewModel)e.Data;
                // With FirstLoad true both time axes start at StarDateTime and span TotalTime
                // seconds, for example a start of 10:00:00 and a TotalTime of 30 give 10:00:00 to
                // 10:00:30 in UTC.
                if (this._OscilloSelected.FirstLoad)
                    this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(
                                              this._OscilloSelected.StarDateTime.ToUniversalTime(),
                                              this._OscilloSelected.StarDateTime.
                                              AddSeconds(this._OscilloSelected.TotalTime).ToUniversalTime());
                if (this._OscilloSelected.FirstLoad)
                    this.CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(
                                               this._OscilloSelected.StarDateTime.ToUniversalTime(),
                                               this._OscilloSelected.StarDateTime.
                                               AddSeconds(this._OscilloSelected.TotalTime).ToUniversalTime());
                this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.BoundsChanged += new
                                                                EventHandler(this.TimeAxis_BoundsChanged);
                // Old curves are removed before new ones are added, so each oscillo Mark leaves
                // exactly one curve per channel.
                this.DeleteCurves();
                this.CreateAnalogCurves();
                this.CreateDigitalCurves();
                // On FirstLoad the freshly drawn bounds are read into the view model; otherwise
                // the bounds saved there are pushed back onto the chart.
                if (this._OscilloSelected.FirstLoad)
                    this.GetAnalogBounds();
                else
                    this.SetAnalogBounds();
                // After any oscillo Mark the flag is true, so later bound changes are saved by
                // TimeAxis_BoundsChanged.
                this._OscilloSelected.FirstLoad = true;
            }

            // Curves carry no channel key, so matching is by position: a curve at position N
            // belongs to the channel at position N, which holds because the Create methods add
            // curves in list order.
            if (e.Data is OscilloChannelViewModel)
            {
                //Visibilty event
                OscilloChannelViewModel channel = (OscilloChannelViewModel)e.Data;
                // Counter of the curve position, reset to 0 before the digital loop.
                Int32 PositionCurve = 0;
                foreach (TimeDoubleCurve Curve in this.CurveAnalogDisplay.Curves)
                {
                    if (PositionCurve == this._OscilloSelected.AnalogChannels.IndexOf(
                                         this._OscilloSelected.AnalogChannels.Where(x => x.Index == channel.Index).FirstOrDefault()))
                        Curve.IsVisible = channel.IsChecked;
                    PositionCurve++;
                }
                PositionCurve = 0;

                foreach (TimeDoubleCurve Curve
                         in this.CurveDigitalDisplay.Curves)
                {
                    // Digital curves are built from DigitalChannelsWithChanges only, so the
                    // position is looked up in that list and not in the full channel list.
                    if (PositionCurve == this._OscilloSelected.DigitalChannelsWithChanges.IndexOf(
                                         this._OscilloSelected.DigitalChannelsWithChanges.Where(x => x.Index == channel.Index).FirstOrDefault()))
                        Curve.IsVisible = channel.IsChecked;
                    PositionCurve++;
                }
            }
        }
        #endregion NotMvwmHelperService_Mark
        #region DeleteCurves
        /// <summary>
        /// Each display is emptied from its last curve to its first, so RemoveCurve never shifts a
        /// curve that is still to be read by ElementAt.
        /// </summary>
        private void DeleteCurves()
        {
            for (var i = this.CurveAnalogDisplay.Curves.Count();
                    i > 0; i--)
                this.CurveAnalogDisplay.TimeDoublePlottingSystem.RemoveCurve((TimeDoubleCurve)this.CurveAnalogDisplay.Curves.ElementAt(i - 1));
            for (var i = this.CurveDigitalDisplay.Curves.Count();
                    i > 0; i--)
                this.CurveDigitalDisplay.TimeDoublePlottingSystem.RemoveCurve((TimeDoubleCurve)this.CurveDigitalDisplay.Curves.ElementAt(i - 1));
        }
        #endregion DeleteCurves
        #region CreateAnalogCurves
        /// <summary>
        /// Adds one analog curve per channel, with the channel's Unity as label, its brush colour,
        /// interpolated values and the data series of the row at the same position in
        /// ChannelsAnalogsDataRows (the first row sharing that row's Index).
        /// </summary>
        private void CreateAnalogCurves()
        {
            // Each Y range is widened by 20% of each limit's size on both sides, for example
            // MinScreen -100 and MaxScreen 100 give -120 to 120, and MinScreen 10 gives 8.
            for (Int32 i = 0; i < this._OscilloSelected.AnalogChannels.Count; i++)
                this.CurveAnalogDisplay.TimeDoublePlottingSystem.AddCurve
                                        (this._OscilloSelected.AnalogChannels[i].Unity,
                                        this._OscilloSelected.MinScreen - 0.2 * Math.Abs(this._OscilloSelected.MinScreen),
                                         0.2 * Math.Abs(this._OscilloSelected.MaxScreen) + this._OscilloSelected.MaxScreen,
                                        ((SolidColorBrush)this._OscilloSelected.AnalogChannels[i].ChannelColor).Color,
                                         RedrawTime.Ms500,
                                         AxisMatchingMode.ClosestPoint,
                                         CurveDrawingMode.SimpleLine(),
                                         new FloatingCommaValueFormater(),
                                         new InterpolationValueFetchStrategy(),
                                         AxisFormat.Double,
                                         Int32.MaxValue).DataSeries.
                                         Append(this._OscilloSelected.ChannelsAnalogsDataRows.Where(x =>
                                                x.Index == this._OscilloSelected.ChannelsAnalogsDataRows[i].Index).FirstOrDefault().DataScreen);
        }
        #endregion CreateAnalogCurves
        #region CreateDigitalCurves
        /// <summary>
        /// Adds one curve per digital channel that has changes, with no label, a fixed range of
        /// -0.5 to 1.5 so levels 0 and 1 sit inside the plot, and stepwise values from the data row
        /// with the same Index.
        /// </summary>
        private void CreateDigitalCurves()
        {
            for (Int32 i = 0; i < this._OscilloSelected.DigitalChannelsWithChanges.Count; i++)
                this.CurveDigitalDisplay.TimeDoublePlottingSystem.AddCurve
                                        (String.Empty,
                                        -0.5,
                                         1.5,
                                        ((SolidColorBrush)this._OscilloSelected.DigitalChannelsWithChanges[i].ChannelColor).Color,
                                         RedrawTime.Ms500,
                                         AxisMatchingMode.ClosestPoint,
                                         CurveDrawingMode.SimpleLine(),
                                         new FloatingCommaValueFormater(),
                                         new SimpleValueFetchStrategy(),
                                         AxisFormat.Double,
                                         Int32.MaxValue).DataSeries.
                                         Append(this._OscilloSelected.ChannelsDigitalDataRows.Where(x =>
                                                x.Index == this._OscilloSelected.DigitalChannelsWithChanges[i].Index).FirstOrDefault().DataScreen);
        }
        #endregion CreateDigitalCurves
        #region GetAnalogBounds
        /// <summary>
        /// Saves the analog time window and the Y range of the first analog curve into the selected
        /// view model; it needs at least one analog curve, because ElementAt(0) fails on an empty
        /// sequence.
        /// </summary>
        private void GetAnalogBounds()
        {
            this._OscilloSelected.AnalogUpperBoundX =
                                  this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound;
            this._OscilloSelected.AnalogLowerBoundX =
                                  this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound;
            this._OscilloSelected.AnalogUpperBoundY =
                                  ((TimeDoubleCurve)this.CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualUpperBound;
            this._OscilloSelected.AnalogLowerBoundY =
                                  ((TimeDoubleCurve)this.CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualLowerBound;
        }
        #endregion GetAnalogBounds
        #region SetAnalogBounds
        /// <summary>
        /// Restores the saved time window, and applies the saved Y range to every analog curve only
        /// when both Y bounds are set.
        /// </summary>
        private void SetAnalogBounds()
        {
            this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(this._OscilloSelected.AnalogLowerBoundX,
                                                                                this._OscilloSelected.AnalogUpperBoundX);
            // The loop uses ElementAt(i) up to the analog channel count, relying on
            // CreateAnalogCurves having added one curve per channel.
            if (this._OscilloSelected.AnalogUpperBoundY != null && this._OscilloSelected.AnalogLowerBoundY != null)
                for (Int32 i = 0; i < this._OscilloSelected.AnalogChannels.Count; i++)
                    ((TimeDoubleCurve)this.CurveAnalogDisplay.
                                       Curves.ElementAt(i)).DoubleAxis.
                                       SetBounds((Double)this._OscilloSelected.AnalogLowerBoundY,
                                                 (Double)this._OscilloSelected.AnalogUpperBoundY);
        }
        #endregion SetAnalogBounds
        #endregion Methods
        #region EventHandlers
        #region TimeAxis_BoundsChanged
        /// <summary>
        /// Fires when the analog time axis is zoomed or panned.
        /// </summary>
        private void TimeAxis_BoundsChanged(object sender, EventArgs e)
        {
            // Copies the analog time window to the digital chart so both charts show the same
            // interval.
            this.CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds
                                     (this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound,
                                      this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound);
            // Stores the new window on the view model so a later SetAnalogBounds can restore it.
            if (this._OscilloSelected.FirstLoad)
                this.GetAnalogBounds();
        }
        #endregion TimeAxis_BoundsChanged
        #region UserControl_Unloaded
        /// <summary>
        /// Tears down in order: detach from the shared service first so no Mark reaches a chart
        /// being removed, then drop curves, then dispose both displays.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            this._NotMvwmHelperService.Mark -= new EventHandler<GenericEventArgs>(this.NotMvwmHelperService_Mark);
            this.DeleteCurves();
            this.CurveAnalogDisplay.Dispose();
            this.CurveDigitalDisplay.Dispose();
        }
        #endregion UserControl_Unloaded
        #region GridSplitter_MouseEnter
        // se declara el efecto graficos Mouse en GridSplitter
        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // Mouse.OverrideCursor affects the whole application, so the resize cursor is not set
            // while the control shows a wait cursor.
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.SizeWE;
        }
        #endregion  GridSplitter_MouseEnter
        #region GridSplitter_MouseLeave
        // se declara el efecto graficos Mouse en GridSplitter
        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            // The arrow replaces the override only when no wait cursor is shown, so a busy
            // indicator stays in place.
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.Arrow;
        }
        #endregion GridSplitter_MouseLeave
        #endregion EventHandlers
    }
}
