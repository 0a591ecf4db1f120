/*
 * Displays a recording held in a view model as two plots that share a time axis, one with analog
 * curves and one with digital curves. The control gets a helper service from the App object and
 * listens to its Mark event. A business view model arriving on that event rebuilds both plots, and
 * a channel view model shows or hides the curves that match it. When the analog time axis changes,
 * its range is copied to the digital axis and, while FirstLoad is true, also saved in the view
 * model, so a later load with FirstLoad false puts back those X and Y bounds.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.ViewModel;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for OscillosGView.xaml
    /// </summary>
    public partial class OscillosGView : UserControl
    {
        /// <summary>
        /// Helper service held by the App object; subscribed in the constructor and unsubscribed in
        /// UserControl_Unloaded.
        /// </summary>
        NotMvwmHelper _NotMvwmHelperService;
        /// <summary>
        /// Stays null until the first Mark event that carries a business view model. The channel
        /// branch reads it, so a channel event must come after one of those.
        /// </summary>
        OscilloBusinessGViewModel _OscilloSelected;

        public OscillosGView()
        {
            InitializeComponent();

            // The handler is attached before the IsLoaded check, so events raised by InverseLaunch
            // already reach this control.
            _NotMvwmHelperService = ((App)Application.Current).NotMvwmHelperServiceOscillo;
            _NotMvwmHelperService.Mark += new EventHandler<GenericEventArgs>(NotMvwmHelperService_Mark);

            if (_NotMvwmHelperService.IsLoaded)
            {
                _NotMvwmHelperService.InverseLaunch();
            }

        }

        void NotMvwmHelperService_Mark(object sender, GenericEventArgs e)
        {
            if (e.Data is OscilloBusinessGViewModel)
            {
                _OscilloSelected = (OscilloBusinessGViewModel)e.Data;

                // When FirstLoad is true, both time axes are set to the whole recording in UTC.
                // For example, a start of 10:00:00 with a TotalTime of 30 gives 10:00:00 to
                // 10:00:30.
                if (_OscilloSelected.FirstLoad)
                {
                    CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.StarDateTime.ToUniversalTime(), _OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());
                }

                if (_OscilloSelected.FirstLoad)
                {
                    CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.StarDateTime.ToUniversalTime(), _OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());
                }

                CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.BoundsChanged += new EventHandler(TimeAxis_BoundsChanged);

                // Any curves left from an earlier selection are removed first, so the new curves
                // start at position zero in each display.
                DeleteCurves();

                CreateAnalogCurves();
                CreateDigitalCurves();

                // With FirstLoad true, the bounds the plot now shows are saved in the view model.
                // With it false, the saved bounds are applied instead, and the flag is set so that
                // later axis changes are saved again.
                if (_OscilloSelected.FirstLoad)
                {
                    GetAnalogBounds();
                }
                else
                {
                    SetAnalogBounds();

                    _OscilloSelected.FirstLoad = true;
                }
            }
            else if (e.Data is OscilloChannelViewModel)
            {
                OscilloChannelViewModel channel = (OscilloChannelViewModel)e.Data;

                int analogPosition = 0;

                // Analog curves were added in the same order as AnalogChannels, so a curve's
                // position in the display is the position of its channel in that list. Only the
                // curve at the position of the channel with the same Index is changed.
                foreach (var curve in CurveAnalogDisplay.Curves)
                {
                    if (analogPosition == _OscilloSelected.AnalogChannels.IndexOf(_OscilloSelected.AnalogChannels.Where(x => x.Index == channel.Index).FirstOrDefault()))
                    {
                        curve.IsVisible = channel.IsChecked;
                    }

                    analogPosition++;
                }

                int digitalPosition = 0;

                // Digital curves follow the order of DigitalChannelsWithChanges, so the matching
                // is done against that list, not against AnalogChannels.
                foreach (var curve in CurveDigitalDisplay.Curves)
                {
                    if (digitalPosition == _OscilloSelected.DigitalChannelsWithChanges.IndexOf(_OscilloSelected.DigitalChannelsWithChanges.Where(x => x.Index == channel.Index).FirstOrDefault()))
                    {
                        curve.IsVisible = channel.IsChecked;
                    }

                    digitalPosition++;
                }

            }
        }

        private void DeleteCurves()
        {
            // Removal goes from the last curve to the first, so removing one curve does not shift
            // the ones still to be removed. With three curves, ElementAt(2), then ElementAt(1),
            // then ElementAt(0) are removed.
            for (int i = CurveAnalogDisplay.Curves.Count(); i > 0; i--)
            {
                CurveAnalogDisplay.TimeDoublePlottingSystem.RemoveCurve((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(i - 1));
            }

            for (int i = CurveDigitalDisplay.Curves.Count(); i > 0; i--)
            {
                CurveDigitalDisplay.TimeDoublePlottingSystem.RemoveCurve((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveDigitalDisplay.Curves.ElementAt(i - 1));
            }

        }

        private void CreateAnalogCurves()
        {
            // ChannelColor must be a SolidColorBrush for the cast to work. The data is the first
            // row whose Index equals that of the row at position i in ChannelsAnalogsDataRows, so
            // curve i is paired with row i by position.
            for (int i = 0; i < _OscilloSelected.AnalogChannels.Count; i++)
            {
                // Each curve's vertical range is MinScreen and MaxScreen each pushed out by 20% of
                // their size. For example, -10..10 becomes -12..12, and a minimum of 5 becomes 4.
                CurveAnalogDisplay.TimeDoublePlottingSystem.AddCurve(_OscilloSelected.AnalogChannels[i].Unity,
                    _OscilloSelected.MinScreen - 0.2 * Math.Abs(_OscilloSelected.MinScreen),
                    (0.2 * Math.Abs(_OscilloSelected.MaxScreen)) + _OscilloSelected.MaxScreen,
                    ((SolidColorBrush)_OscilloSelected.AnalogChannels[i].ChannelColor).Color,
                    TechNewLogic.GraphIT.Hv.RedrawTime.Ms500,
                    TechNewLogic.GraphIT.Hv.Vertical.AxisMatchingMode.Affected,
                    TechNewLogic.GraphIT.Hv.CurveDrawingMode.SimpleLine(),
                    new TechNewLogic.GraphIT.Hv.FloatingCommaValueFormater(),
                    new TechNewLogic.GraphIT.Hv.InterpolationValueFetchStrategy(),
                    TechNewLogic.GraphIT.Hv.Vertical.AxisFormat.Double,
                    int.MaxValue
                    ).DataSeries.Append(
                    _OscilloSelected.ChannelsAnalogsDataRows.Where(x => x.Index == _OscilloSelected.ChannelsAnalogsDataRows[i].Index).FirstOrDefault().DataScreen
                    );
            }
        }

        private void CreateDigitalCurves()
        {
            // Each curve gets the fixed range -0.5 to 1.5, which leaves half a unit below 0 and
            // above 1. Its data is the first row in ChannelsDigitalDataRows whose Index equals the
            // channel's Index.
            for (int i = 0; i < _OscilloSelected.DigitalChannelsWithChanges.Count; i++)
            {
                CurveDigitalDisplay.TimeDoublePlottingSystem.AddCurve(
                    string.Empty,
                    -0.5,
                    1.5,
                    ((SolidColorBrush)_OscilloSelected.DigitalChannelsWithChanges[i].ChannelColor).Color,
                    TechNewLogic.GraphIT.Hv.RedrawTime.Ms500,
                    TechNewLogic.GraphIT.Hv.Vertical.AxisMatchingMode.Affected,
                    TechNewLogic.GraphIT.Hv.CurveDrawingMode.SimpleLine(),
                    new TechNewLogic.GraphIT.Hv.FloatingCommaValueFormater(),
                    new TechNewLogic.GraphIT.Hv.SimpleValueFetchStrategy(),
                    TechNewLogic.GraphIT.Hv.Vertical.AxisFormat.Double,
                    int.MaxValue
                    ).DataSeries.Append(
                    _OscilloSelected.ChannelsDigitalDataRows.Where(x => x.Index == _OscilloSelected.DigitalChannelsWithChanges[i].Index).FirstOrDefault().DataScreen
                    );
            }
        }

        /// <summary>
        /// The Y bounds are read from the first analog curve only, so at least one analog curve
        /// must exist. ElementAt(0) throws when the display is empty.
        /// </summary>
        private void GetAnalogBounds()
        {
            _OscilloSelected.AnalogUpperBoundX = CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound;
            _OscilloSelected.AnalogLowerBoundX = CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound;

            _OscilloSelected.AnalogUpperBoundY = ((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualUpperBound;
            _OscilloSelected.AnalogLowerBoundY = ((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualLowerBound;

        }

        /// <summary>
        /// The saved time bounds are always applied. The Y bounds are applied only when both saved
        /// values are present, and every analog curve gets the same pair.
        /// </summary>
        private void SetAnalogBounds()
        {
            CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.AnalogLowerBoundX, _OscilloSelected.AnalogUpperBoundX);

            if (_OscilloSelected.AnalogUpperBoundY.HasValue)
            {
                if (_OscilloSelected.AnalogLowerBoundY.HasValue)
                {
                    for (int i = 0; i < _OscilloSelected.AnalogChannels.Count; i++)
                    {
                        ((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(i)).DoubleAxis.SetBounds(_OscilloSelected.AnalogLowerBoundY.Value, _OscilloSelected.AnalogUpperBoundY.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the analog time range to the digital plot so the two stay aligned. While
        /// FirstLoad is true, it also saves the new range so it can be restored later.
        /// </summary>
        private void TimeAxis_BoundsChanged(object sender, EventArgs e)
        {
            CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound, CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound);

            if (_OscilloSelected.FirstLoad)
            {
                GetAnalogBounds();
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {

            // Removing a new delegate works because delegates built from the same target and
            // method compare equal.
            _NotMvwmHelperService.Mark -= new EventHandler<GenericEventArgs>(NotMvwmHelperService_Mark);
            DeleteCurves();
            // The curves are removed before the displays are disposed.
            CurveAnalogDisplay.Dispose();
            CurveDigitalDisplay.Dispose();

        }

        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // Mouse.OverrideCursor applies to the whole application. It is left alone while this
            // control shows the Wait cursor, so the busy cursor is not replaced.
            if (this.Cursor != Cursors.Wait)
            {
                Mouse.OverrideCursor = Cursors.SizeWE;
            }
        }

        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            // On leaving the splitter, the Arrow cursor is set directly and not cleared, again
            // unless this control shows the Wait cursor.
            if (this.Cursor != Cursors.Wait)
            {
                Mouse.OverrideCursor = Cursors.Arrow;
            }
        }
    }
}
