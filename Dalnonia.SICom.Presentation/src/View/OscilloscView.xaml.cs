/*
 * Draws a selected oscillography record as two time plots, one of analog curves and one of digital
 * curves, driven by the Mark event of a helper service held by the App object. When a record is
 * marked, the view clears both plots, builds one curve per channel, and either saves the analog
 * view bounds into the record's view model or restores bounds saved there. When a channel is
 * marked, only the visibility of that channel's curves changes. The analog time axis leads: its
 * bound changes are copied onto the digital axis so both plots show the same interval.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Dalnonia.SICom.Presentation.ViewModel;
using Dalnonia.SICom.Presentation.Helpers;
using TechNewLogic.GraphIT.Hv;
using TechNewLogic.GraphIT;
using Dalnonia.SICom.Presentation.Model;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for OscillosView.xaml
    /// </summary>
    public partial class OscillosCView : UserControl
    {
        /// <summary>
        /// Shared service taken from the App object; its Mark event delivers either a record or a
        /// channel to this view.
        /// </summary>
        private NotMvwmHelper _NotMvwmHelperService;
        /// <summary>
        /// Record most recently marked; the curve-building and bounds methods all read it.
        /// </summary>
        private OscilloBusinessCViewModel _OscilloSelected;

        public OscillosCView()
        {
            InitializeComponent();

            _NotMvwmHelperService = ((App)App.Current).NotMvwmHelperServiceOscillo;
            _NotMvwmHelperService.Mark += new EventHandler<GenericEventArgs>(NotMvwmHelperService_Mark);
            // InverseLaunch is called only when the service reports IsLoaded, and only after the
            // Mark handler is attached.
            if (_NotMvwmHelperService.IsLoaded)
            {
                _NotMvwmHelperService.InverseLaunch();
            }
        }

        void NotMvwmHelperService_Mark(object sender, GenericEventArgs e)
        {
            if (e.Data is OscilloBusinessCViewModel)
            {
                _OscilloSelected = (OscilloBusinessCViewModel)e.Data;

                if (_OscilloSelected.FirstLoad)
                {
                    // On a record's first load both time axes span StarDateTime to StarDateTime
                    // plus TotalTime seconds, in UTC; a start T with TotalTime 2.5 gives T to T +
                    // 2.5 s.
                    CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.StarDateTime.ToUniversalTime(), _OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());
                }
                if (_OscilloSelected.FirstLoad)
                {
                    CurveDigitalDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.StarDateTime.ToUniversalTime(), _OscilloSelected.StarDateTime.AddSeconds(_OscilloSelected.TotalTime).ToUniversalTime());
                }
                CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.BoundsChanged += new EventHandler(TimeAxis_BoundsChanged);

                // Old curves are removed before new ones are added, so each plot holds one curve
                // per channel of this record in list order; the visibility code and
                // SetAnalogBounds rely on that order.
                DeleteCurves();

                CreateAnalogCurves();
                CreateDigitalCurves();

                // FirstLoad true saves the current analog bounds into the view model. FirstLoad
                // false applies the saved bounds and only then sets the flag, so any BoundsChanged
                // raised while restoring does not save over them.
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
                var Channel = (OscilloChannelViewModel)e.Data;
               
                
                //De los analogicos
                var i = 0;
                foreach (TimeDoubleCurve Curve in CurveAnalogDisplay.Curves)
                {
                    // The curve at position i belongs to the channel found by Index; if no analog
                    // channel has that Index, IndexOf receives null and returns -1, so no analog
                    // curve changes.
                    if (i == _OscilloSelected.AnalogChannels.IndexOf(_OscilloSelected.AnalogChannels.Where(x => x.Index == Channel.Index).FirstOrDefault()))
                    {
                        Curve.IsVisible = Channel.IsChecked;
                    }
                    i++;
                }
                //De los digitales
                i = 0;
                foreach (TimeDoubleCurve Curve in CurveDigitalDisplay.Curves)
                {
                    // Same match against the digital list, which holds only channels with changes,
                    // so a channel present in just one list affects just one plot.
                    if (i == _OscilloSelected.DigitalChannelsWithChanges.IndexOf(_OscilloSelected.DigitalChannelsWithChanges.Where(x => x.Index == Channel.Index).FirstOrDefault()))
                    {
                        Curve.IsVisible = Channel.IsChecked;
                    }
                    i++;
                }
            }
        }

        /// <summary>
        /// Removes curves from last to first so ElementAt(i - 1) always names an element still
        /// present as the collection shrinks.
        /// </summary>
        void DeleteCurves()
        {
            //Borrado de los Analogicos
            for (int i = CurveAnalogDisplay.Curves.Count(); i > 0; i--)
            {
                CurveAnalogDisplay.TimeDoublePlottingSystem.RemoveCurve((TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(i - 1));
            }
            //Borrado de los Digitales
            for (int i = CurveDigitalDisplay.Curves.Count(); i > 0; i--)
            {
                CurveDigitalDisplay.TimeDoublePlottingSystem.RemoveCurve((TimeDoubleCurve)CurveDigitalDisplay.Curves.ElementAt(i - 1));
            }
        }



        void CreateAnalogCurves()
        {
            //Creacion de los ANALOGICOS
            for (int i = 0; i < _OscilloSelected.AnalogChannels.Count; i++)
            {
                // Vertical range adds 20% of each bound's magnitude as margin: MinScreen -10 and
                // MaxScreen 50 give -12 to 60. The data row is picked by the Index of the i-th
                // data row, so channels and data rows pair by position; values between samples are
                // interpolated.
                CurveAnalogDisplay.TimeDoublePlottingSystem.AddCurve(_OscilloSelected.AnalogChannels[i].Unity, _OscilloSelected.MinScreen - 0.2 * Math.Abs(_OscilloSelected.MinScreen), 0.2 * Math.Abs(_OscilloSelected.MaxScreen) + _OscilloSelected.MaxScreen, ((SolidColorBrush)_OscilloSelected.AnalogChannels[i].ChannelColor).Color,
                         RedrawTime.Ms500, TechNewLogic.GraphIT.Hv.Vertical.AxisMatchingMode.AutoMatch, CurveDrawingMode.SimpleLine(), new FloatingCommaValueFormater(), new InterpolationValueFetchStrategy(), TechNewLogic.GraphIT.Hv.Vertical.AxisFormat.Double).DataSeries.Append(_OscilloSelected.ChannelsAnalogsDataRows.Where(x => x.Index ==
                        _OscilloSelected.ChannelsAnalogsDataRows[i].Index).FirstOrDefault().DataScreen);
            }
        }

        void CreateDigitalCurves()
        {

            //Creacion de los DIGITALES
            for (int i = 0; i < _OscilloSelected.DigitalChannelsWithChanges.Count; i++)
            {
                // Digital curves get no label and a fixed -0.5 to 1.5 range so levels 0 and 1 sit
                // inside the plot; data is matched by the channel's Index and fetched without
                // interpolation.
                CurveDigitalDisplay.TimeDoublePlottingSystem.AddCurve("", -0.5, 1.5, ((SolidColorBrush)_OscilloSelected.DigitalChannelsWithChanges[i].ChannelColor).Color,
                         RedrawTime.Ms500, TechNewLogic.GraphIT.Hv.Vertical.AxisMatchingMode.AutoMatch, CurveDrawingMode.SimpleLine(), new FloatingCommaValueFormater(), new SimpleValueFetchStrategy(), TechNewLogic.GraphIT.Hv.Vertical.AxisFormat.Double).DataSeries.Append(_OscilloSelected.ChannelsDigitalDataRows.Where(x => x.Index ==
                                 _OscilloSelected.DigitalChannelsWithChanges[i].Index).FirstOrDefault().DataScreen);
            }
        }

        /// <summary>
        /// Saves the analog time range and, when any curve exists, the first curve's vertical
        /// range; one range stands for all because SetAnalogBounds applies it to every analog
        /// curve.
        /// </summary>
        void GetAnalogBounds()
        {
            _OscilloSelected.AnalogUpperBoundX = CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound;
            _OscilloSelected.AnalogLowerBoundX = CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound;
            if (CurveAnalogDisplay.Curves.Count() != 0)
            {
                _OscilloSelected.AnalogUpperBoundY = ((TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualUpperBound;
                _OscilloSelected.AnalogLowerBoundY = ((TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(0)).DoubleAxis.ActualLowerBound;
            }
        }

        void SetAnalogBounds()
        {
            CurveAnalogDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_OscilloSelected.AnalogLowerBoundX, _OscilloSelected.AnalogUpperBoundX);
            // Vertical bounds are nullable and applied only when both were saved; each of the
            // AnalogChannels.Count curves built by CreateAnalogCurves gets the same range.
            if (_OscilloSelected.AnalogUpperBoundY != null)
            {
                if (_OscilloSelected.AnalogLowerBoundY != null)
                {
                    for (int i = 0; i < _OscilloSelected.AnalogChannels.Count; i++)
                    {
                        ((TimeDoubleCurve)CurveAnalogDisplay.Curves.ElementAt(i)).DoubleAxis.SetBounds(_OscilloSelected.AnalogLowerBoundY.Value, _OscilloSelected.AnalogUpperBoundY.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Copies the analog time range onto the digital plot, and saves the analog bounds while
        /// FirstLoad is true so later zooms are kept in the view model.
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
            // Removing with a new delegate works because delegate equality compares target and
            // method.
            _NotMvwmHelperService.Mark -= new EventHandler<GenericEventArgs>(NotMvwmHelperService_Mark);
            // Curves are removed before the plots are disposed.
            DeleteCurves();
            CurveAnalogDisplay.Dispose();
            CurveDigitalDisplay.Dispose();
        }

        /// <summary>
        /// Restores the arrow cursor on leaving the splitter, except while the control shows the
        /// wait cursor.
        /// </summary>
        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Cursor != Cursors.Wait)
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
        }

        /// <summary>
        /// Shows the horizontal resize cursor over the splitter, except while the control shows the
        /// wait cursor.
        /// </summary>
        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            if (this.Cursor != Cursors.Wait)
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.SizeWE;
        }
    }
}
