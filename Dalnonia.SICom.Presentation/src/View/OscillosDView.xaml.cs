/*
 * Shows one oscillo record as two linked plots, one analog and one digital, driven by Mark
 * notifications from a helper service that the App holds. An oscillo view model makes the view
 * rebuild both plots from its channels and data rows. Depending on FirstLoad, the view then either
 * records the shown bounds into that view model or restores bounds saved there. A channel view
 * model toggles the visibility of the matching curve, and the digital time axis follows the analog
 * one through BoundsChanged. _OscilloSelected is the shared state, and an oscillo notification
 * must set it before channel notifications or bound changes arrive.
 */
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TechNewLogic.GraphIT.Hv;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for OscillosDView.xaml
    /// </summary>
    public partial class OscillosDView : UserControl
    {
        /// <summary>
        /// The helper service comes from the App, so it outlives this view, which is why Unloaded
        /// must detach the Mark handler.
        /// </summary>
        private NotMvwmHelper _NotMvwmHelperService;
        /// <summary>
        /// Read by the channel branch, both bounds methods and TimeAxis_BoundsChanged, which all
        /// assume an oscillo notification has already set it.
        /// </summary>
        private OscilloBusinessDViewModel _OscilloSelected;

        public OscillosDView()
        {
            InitializeComponent();

            this._NotMvwmHelperService = ((App)App.Current).NotMvwmHelperServiceOscillo;

            // The handler is attached before InverseLaunch, so any Mark raised during that call
            // already reaches this view.
            this._NotMvwmHelperService.Mark += NotMvwmHelperService_Mark;

            if (this._NotMvwmHelperService.IsLoaded)
                this._NotMvwmHelperService.InverseLaunch();
        }

        void NotMvwmHelperService_Mark(object sender, GenericEventArgs e)
        {
            if (e.Data is OscilloBusinessDViewModel)
            {
                this._OscilloSelected = (OscilloBusinessDViewModel)e.Data;

                // With FirstLoad true, both plots start on the full record window in UTC: a
                // StarDateTime of 10:00:00 and a TotalTime of 2.5 give 10:00:00 to 10:00:02.5.
                if (this._OscilloSelected.FirstLoad)
                    this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(this._OscilloSelected.StarDateTime.ToUniversalTime(), this._OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());

                if (this._OscilloSelected.FirstLoad)
                    this.CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(this._OscilloSelected.StarDateTime.ToUniversalTime(), this._OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());

                // This is attached before the curves are rebuilt and the bounds are restored, so a
                // BoundsChanged raised by those steps already updates the digital axis.
                this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.BoundsChanged += TimeAxis_BoundsChanged;

                this.DeleteCurves();

                CreateAnalogCurves();

                CreateDigitalCurves();

                if (this._OscilloSelected.FirstLoad)
                    GetAnalogBounds();
                else
                {
                    this.SetAnalogBounds();
                    // FirstLoad is set only after the restore, so a BoundsChanged raised inside
                    // SetAnalogBounds skips GetAnalogBounds and cannot overwrite the saved bounds
                    // with half-applied ones.
                    this._OscilloSelected.FirstLoad = true;
                }
            }

            // A channel is checked against both the analog and the digital lists, so one handler
            // serves either kind. Curves are matched by position, which relies on the Create
            // methods adding one curve per channel in list order. For example, analog Index values
            // 3, 7 and 9 with channel Index 7 give position 1, so the second curve is toggled.
            if (e.Data is OscilloChannelViewModel)
            {
                OscilloChannelViewModel channel = (OscilloChannelViewModel) e.Data;

                int i = 0;
                foreach (var curve in this.CurveAnalogDisplay.Curves)                    
                {
                    if (i == this._OscilloSelected.
                                AnalogChannels.
                                IndexOf(this._OscilloSelected.AnalogChannels.Where(x => x.Index == channel.Index).FirstOrDefault()))
                        curve.IsVisible = channel.IsChecked; 
                    i++;
                }

                i = 0;
                foreach (var curve in this.CurveDigitalDisplay.Curves)
                {
                    if (i == this._OscilloSelected.
                                DigitalChannelsWithChanges.
                                IndexOf(this._OscilloSelected.DigitalChannelsWithChanges.Where(x => x.Index == channel.Index).FirstOrDefault()))
                        curve.IsVisible = channel.IsChecked;
                    i++;
                }
            }
        }

        private void DeleteCurves()
        {
            // The loop counts down from Count. If removal shrinks Curves, each ElementAt(i - 1)
            // still addresses a present curve: with three curves, positions 2, 1 and 0 are removed
            // in turn.
            for (int i = this.CurveAnalogDisplay.Curves.Count(); i > 0; i--)
                this.CurveAnalogDisplay.TimeDoublePlottingSystem.RemoveCurve((TimeDoubleCurve)this.CurveAnalogDisplay.Curves.ElementAt(i - 1));

            for (int i = this.CurveDigitalDisplay.Curves.Count(); i > 0; i--)
                this.CurveDigitalDisplay.TimeDoublePlottingSystem.RemoveCurve((TimeDoubleCurve)this.CurveDigitalDisplay.Curves.ElementAt(i - 1));
        }

        /// <summary>
        /// Adds one curve per analog channel, in AnalogChannels order, and fills it with the
        /// DataScreen of the first data row whose Index equals that of row i.
        /// ChannelsAnalogsDataRows must therefore hold at least as many rows as there are channels.
        /// Every curve gets the same widened value range.
        /// </summary>
        private void CreateAnalogCurves()
        {
            // Create Analog
            for (int i = 0; i < this._OscilloSelected.AnalogChannels.Count; i++)
            {
                // Both screen limits are pushed out by 20% of their size. For example, MinScreen -10
                // and MaxScreen 50 give an axis from -12 to 60.
                TimeDoubleCurve curve = this.CurveAnalogDisplay.TimeDoublePlottingSystem.AddCurve(this._OscilloSelected.AnalogChannels[i].Unity,
                                                                                            this._OscilloSelected.MinScreen - 0.2 * Math.Abs(this._OscilloSelected.MinScreen),
                                                                                            0.2 * Math.Abs(this._OscilloSelected.MaxScreen) + this._OscilloSelected.MaxScreen,
                                                                                             ((SolidColorBrush) this._OscilloSelected.AnalogChannels[i].ChannelColor).Color,
                                                                                            TechNewLogic.GraphIT.Hv.RedrawTime.Ms500,
                                                                                            TechNewLogic.GraphIT.Hv.Vertical.AxisMatchingMode.AutoAdjustOnSpill,
                                                                                            TechNewLogic.GraphIT.Hv.CurveDrawingMode.SimpleLine(),
                                                                                            new TechNewLogic.GraphIT.Hv.FloatingCommaValueFormater(),
                                                                                            new TechNewLogic.GraphIT.Hv.InterpolationValueFetchStrategy(),
                                                                                            TechNewLogic.GraphIT.Hv.Vertical.AxisFormat.Double,
                                                                                            int.MaxValue);

                // Fill curve
                curve.DataSeries.Append(
                    this._OscilloSelected.ChannelsAnalogsDataRows.Where(x => x.Index == this._OscilloSelected.ChannelsAnalogsDataRows[i].Index).FirstOrDefault().DataScreen); 
            }
            
        }

        /// <summary>
        /// Digital curves are matched to their data row by the channel's own Index rather than by
        /// row position, so the row list may be ordered differently from
        /// DigitalChannelsWithChanges.
        /// </summary>
        private void CreateDigitalCurves()
        {
            // Create Digital
            for (int i = 0; i < this._OscilloSelected.DigitalChannelsWithChanges.Count; i++)
            {
                // The value range is fixed at -0.5 to 1.5, half a unit beyond 0 and 1, instead of
                // using the oscillo's screen limits.
                TimeDoubleCurve curve = this.CurveDigitalDisplay.TimeDoublePlottingSystem.AddCurve(String.Empty,
                                                                                            -0.5,
                                                                                            1.5,
                                                                                            ((SolidColorBrush) this._OscilloSelected.DigitalChannelsWithChanges[i].ChannelColor).Color,
                                                                                            TechNewLogic.GraphIT.Hv.RedrawTime.Ms500,
                                                                                            TechNewLogic.GraphIT.Hv.Vertical.AxisMatchingMode.AutoAdjustOnSpill,
                                                                                            TechNewLogic.GraphIT.Hv.CurveDrawingMode.SimpleLine(),
                                                                                            new TechNewLogic.GraphIT.Hv.FloatingCommaValueFormater(),
                                                                                            new TechNewLogic.GraphIT.Hv.SimpleValueFetchStrategy(),
                                                                                            TechNewLogic.GraphIT.Hv.Vertical.AxisFormat.Double,
                                                                                            int.MaxValue);

                // Fill curve
                curve.DataSeries.Append(
                    this._OscilloSelected.ChannelsDigitalDataRows.Where(x => x.Index == this._OscilloSelected.DigitalChannelsWithChanges[i].Index).FirstOrDefault().DataScreen);
            }
        }

        /// <summary>
        /// Copies the shown time range and the first analog curve's value range into the view
        /// model, for SetAnalogBounds to read back later. At least one analog curve must exist,
        /// since ElementAt(0) throws on an empty sequence.
        /// </summary>
        private void GetAnalogBounds()
        {
            this._OscilloSelected.AnalogUpperBoundX = this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound;
            this._OscilloSelected.AnalogLowerBoundX = this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound;

            this._OscilloSelected.AnalogUpperBoundY = ((TimeDoubleCurve)this.CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualUpperBound;
            this._OscilloSelected.AnalogLowerBoundY = ((TimeDoubleCurve)this.CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualLowerBound;
        }

        /// <summary>
        /// The time range is always applied. The value range is applied only when both Y bounds are
        /// stored, and then the same range goes to every analog curve, one per AnalogChannels
        /// entry.
        /// </summary>
        private void SetAnalogBounds()
        {
            this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(this._OscilloSelected.AnalogLowerBoundX, this._OscilloSelected.AnalogUpperBoundX);

            if (this._OscilloSelected.AnalogUpperBoundY.HasValue)
                if (this._OscilloSelected.AnalogLowerBoundY.HasValue)
                    for (int i = 0; i < this._OscilloSelected.AnalogChannels.Count; i++)
                        ((TimeDoubleCurve)this.CurveAnalogDisplay.Curves.ElementAt(i)).DoubleAxis.SetBounds(this._OscilloSelected.AnalogLowerBoundY.Value, this._OscilloSelected.AnalogUpperBoundY.Value);
        }

        /// <summary>
        /// Copies the analog time range onto the digital plot so both stay aligned after zooming or
        /// panning the analog plot. It records the bounds only while FirstLoad is true.
        /// </summary>
        void TimeAxis_BoundsChanged(object sender, EventArgs e)
        {
            this.CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound, this.CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound);

            if (this._OscilloSelected.FirstLoad)
                GetAnalogBounds();
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Detaching is needed because the App-held service would otherwise keep calling this
            // unloaded view.
            this._NotMvwmHelperService.Mark -= NotMvwmHelperService_Mark;

            // Curves are removed before the displays are disposed.
            this.DeleteCurves();

            this.CurveAnalogDisplay.Dispose();
            this.CurveDigitalDisplay.Dispose();
        }
        
        /// <summary>
        /// Same cursor handling as the splitter in the other view: this control's own Wait cursor
        /// is left in place.
        /// </summary>
        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.SizeWE;
        }

        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.Arrow;
        }
    }
}
