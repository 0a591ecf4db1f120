/*
 * Plots an oscilloscope record in two time-based charts, analog and digital, driven by Mark events
 * from a helper shared through App. A record event rebuilds every curve and then either stores the
 * chart's current bounds or restores previously stored ones, depending on FirstLoad. A channel
 * event toggles the visibility of the matching curves. Changes to the analog time axis are
 * mirrored onto the digital chart, so both always show the same time window. Unloading
 * unsubscribes from the helper and disposes both charts.
 */
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.Model;
using Dalnonia.SICom.Presentation.ViewModel;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using TechNewLogic.GraphIT;
using TechNewLogic.GraphIT.Hv;
using System.Windows.Media;
using TechNewLogic.GraphIT.Hv.Vertical;
using TechNewLogic.GraphIT.Hv.Horizontal;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for OscillosEView.xaml
    /// </summary>
    public partial class OscillosEView : UserControl
    {
        #region Fields 

        /// <summary>
        /// Shared helper held by App, so it outlives this view and must be unsubscribed on unload.
        /// </summary>
        private NotMvwmHelper _NotMvwmHelperService;
        /// <summary>
        /// Set by a record Mark; channel Marks and BoundsChanged read it and assume a record has
        /// already arrived.
        /// </summary>
        private OscilloBusinessEViewModel _OscilloSelected;

        #endregion

        #region Contructors

        public OscillosEView()
        {
            InitializeComponent();

            _NotMvwmHelperService = ((App)Application.Current).NotMvwmHelperServiceOscillo;
            _NotMvwmHelperService.Mark += NotMvwmHelperService_Mark;

            // Only when the helper reports IsLoaded is InverseLaunch called from here; otherwise
            // the view just waits for Mark events.
            if (_NotMvwmHelperService.IsLoaded)
                _NotMvwmHelperService.InverseLaunch();
        }

        #endregion

        #region Methods

        void NotMvwmHelperService_Mark(object sender, GenericEventArgs e)
        {
            if (e.Data is OscilloBusinessEViewModel)
            {
                _OscilloSelected = (OscilloBusinessEViewModel)e.Data;

                if (_OscilloSelected.FirstLoad)
                {
                    // Window spans StarDateTime to StarDateTime plus TotalTime seconds in UTC,
                    // e.g. TotalTime 2.5 gives a 2.5 s window.
                    CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.StarDateTime.ToUniversalTime(), _OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());
                }

                if (_OscilloSelected.FirstLoad)
                {
                    CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.StarDateTime.ToUniversalTime(), _OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());
                }

                // Keeps the digital time axis following the analog one.
                CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.BoundsChanged += TimeAxis_BoundsChanged;

                // Old curves go first so the new ones line up with channel positions starting at
                // index 0.
                DeleteCurves();

                CreateAnalogCurves();

                CreateDigitalCurves();

                if (_OscilloSelected.FirstLoad)
                {
                    GetAnalogBounds();
                }
                else
                {
                    // FirstLoad is still false while the bounds are restored, so any BoundsChanged
                    // raised meanwhile does not overwrite the stored values.
                    SetAnalogBounds();

                    _OscilloSelected.FirstLoad = true;
                }
            }

            if (e.Data is OscilloChannelViewModel)
            {
                OscilloChannelViewModel channel = (OscilloChannelViewModel)e.Data;

                int j = 0;

                foreach (var curve in CurveAnalogDisplay.Curves)
                {
                    // Curves were added in AnalogChannels order, so the channel's position in that
                    // list picks its curve; an unmatched Index gives null, IndexOf returns -1 for
                    // a list without null entries, and no curve changes.
                    if (j == _OscilloSelected.AnalogChannels.IndexOf(_OscilloSelected.AnalogChannels.Where(x => x.Index == channel.Index).FirstOrDefault()))
                        curve.IsVisible = channel.IsChecked;

                    j++;
                }

                j = 0;

                foreach (var curve in CurveDigitalDisplay.Curves)
                {
                    // The same channel is also looked up among the digital channels, so whichever
                    // chart holds a matching Index is updated.
                    if (j == _OscilloSelected.DigitalChannelsWithChanges.IndexOf(_OscilloSelected.DigitalChannelsWithChanges.Where(x => x.Index == channel.Index).FirstOrDefault()))
                        curve.IsVisible = channel.IsChecked;

                    j++;
                }
            }
        }

        private void DeleteCurves()
        {
            // Counts down from the last curve so ElementAt(j - 1) stays valid while the collection
            // shrinks.
            for (int j = CurveAnalogDisplay.Curves.Count(); j > 0; j--)
            {
                CurveAnalogDisplay.TimeDoublePlottingSystem.RemoveCurve((TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(j - 1));
            }

            for (int j = CurveDigitalDisplay.Curves.Count(); j > 0; j--)
            {
                CurveDigitalDisplay.TimeDoublePlottingSystem.RemoveCurve((TimeDoubleCurve)CurveDigitalDisplay.Curves.ElementAt(j - 1));
            }
        }

        private void CreateAnalogCurves()
        {
            for (int j = 0; j < _OscilloSelected.AnalogChannels.Count; j++)
            {
                // The Y range pads 20% of each bound's magnitude, e.g. MinScreen -10 and MaxScreen
                // 50 give -12 to 60. Colour comes from AnalogChannels[j] but data from the row
                // whose Index equals ChannelsAnalogsDataRows[j].Index, so both lists must be in
                // the same order.
                this.CurveAnalogDisplay.TimeDoublePlottingSystem.AddCurve(_OscilloSelected.AnalogChannels[j].Unity,
                                                               _OscilloSelected.MinScreen - 0.2 * Math.Abs(_OscilloSelected.MinScreen),
                                                               0.2 * Math.Abs(_OscilloSelected.MaxScreen) + _OscilloSelected.MaxScreen,
                                                               ((SolidColorBrush)_OscilloSelected.AnalogChannels[j].ChannelColor).Color,
                                                               RedrawTime.Ms500,
                                                               AxisMatchingMode.Default,
                                                               CurveDrawingMode.SimpleLine(),
                                                               new FloatingCommaValueFormater(),
                                                               new InterpolationValueFetchStrategy(),
                                                               AxisFormat.Double,
                                                               int.MaxValue).DataSeries.Append(_OscilloSelected.ChannelsAnalogsDataRows.Where(x => x.Index == _OscilloSelected.ChannelsAnalogsDataRows[j].Index).FirstOrDefault().DataScreen);
            }
        }

        private void CreateDigitalCurves()
        {
            for (int j = 0; j < _OscilloSelected.DigitalChannelsWithChanges.Count; j++)
            {
                // Digital curves have no label and a fixed -0.5 to 1.5 range, leaving margin
                // around levels 0 and 1; each channel needs a row in ChannelsDigitalDataRows with
                // the same Index.
                this.CurveDigitalDisplay.TimeDoublePlottingSystem.AddCurve(string.Empty,
                                                               -0.5,
                                                               1.5,
                                                               ((SolidColorBrush)_OscilloSelected.DigitalChannelsWithChanges[j].ChannelColor).Color,
                                                               RedrawTime.Ms500,
                                                               AxisMatchingMode.Default,
                                                               CurveDrawingMode.SimpleLine(),
                                                               new FloatingCommaValueFormater(),
                                                               new SimpleValueFetchStrategy(),
                                                               AxisFormat.Double,
                                                               int.MaxValue).DataSeries.Append(_OscilloSelected.ChannelsDigitalDataRows.Where(x => x.Index == _OscilloSelected.DigitalChannelsWithChanges[j].Index).FirstOrDefault().DataScreen);

            }
        }

        /// <summary>
        /// Stores the bounds actually shown; Y comes from the first analog curve only, so at least
        /// one analog curve must exist.
        /// </summary>
        private void GetAnalogBounds()
        {
            _OscilloSelected.AnalogUpperBoundX = CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound;
            _OscilloSelected.AnalogLowerBoundX = CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound;

            _OscilloSelected.AnalogUpperBoundY = (((TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis).ActualUpperBound;
            _OscilloSelected.AnalogLowerBoundY = (((TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis).ActualLowerBound;
        }

        private void SetAnalogBounds()
        {
            // Restores the time window, then applies the stored Y bounds to every analog curve,
            // but only when both nullable Y values are set.
            CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.AnalogLowerBoundX, _OscilloSelected.AnalogUpperBoundX);

            if (_OscilloSelected.AnalogUpperBoundY != null)
            {
                if (_OscilloSelected.AnalogLowerBoundY != null)
                {
                    for (int j = 0; j < _OscilloSelected.AnalogChannels.Count; j++)
                    {
                        (((TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(j)).DoubleAxis).SetBounds((double)_OscilloSelected.AnalogLowerBoundY, (double)_OscilloSelected.AnalogUpperBoundY);
                    }
                }
            }
        }

        private void TimeAxis_BoundsChanged(object sender, EventArgs e)
        {
            // Mirrors the analog window onto the digital chart on every change, and saves the
            // bounds to the record only once FirstLoad is true.
            CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound, CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound);

            if (_OscilloSelected.FirstLoad)
            {
                GetAnalogBounds();
            }
        }

        #endregion

        #region Events Handler

        void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing stops the longer-lived helper from calling into this unloaded view;
            // curves are removed before the charts are disposed.
            _NotMvwmHelperService.Mark -= NotMvwmHelperService_Mark;

            DeleteCurves();

            CurveAnalogDisplay.Dispose();

            CurveDigitalDisplay.Dispose();
        }

        /// <summary>
        /// The override is application-wide and not applied while this control's cursor is Wait.
        /// </summary>
        void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.SizeWE;
        }

        /// <summary>
        /// Sets the arrow back explicitly, keeping any Wait cursor.
        /// </summary>
        void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Cursor != Cursors.Wait)
                Mouse.OverrideCursor = Cursors.Arrow;
        }

        #endregion
    }
}
