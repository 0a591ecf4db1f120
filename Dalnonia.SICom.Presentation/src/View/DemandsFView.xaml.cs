using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Input;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.ViewModel;
using TechNewLogic.GraphIT.Hv.Vertical;
using TechNewLogic.GraphIT.Hv;
using System.Windows;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for DemandsFView.xaml
    /// </summary>
    public partial class DemandsFView : UserControl
    {
        #region Constructor

        public DemandsFView()
        {
            InitializeComponent();
            // The helper is shared through the application object, so every instance of this view
            // listens to the same Mark event until it is unloaded.
            _NotMvwmHelperServiceDemand = ((App)Application.Current).NotMvwmHelperServiceDemand;
            _NotMvwmHelperServiceDemand.Mark += new EventHandler<GenericEventArgs>(NotMvwmHelperServiceDemand_Mark);
            // Doing the load
            if (_NotMvwmHelperServiceDemand.IsLoaded)
            {
                // When the helper already holds data, this replays it so a freshly built view
                // draws the current selection instead of staying empty.
                _NotMvwmHelperServiceDemand.InverseLaunch();
            }
        }

        #endregion

        #region Private

        /// <summary>
        /// Get the event from Toggle and from ComboBox for changes demand data Ok!!
        /// </summary>
        void NotMvwmHelperServiceDemand_Mark(object sender, GenericEventArgs e)
        {
            // Mark carries either a whole demand selection or a single channel toggle; anything
            // that is not a selection is cast to a channel and throws if it is neither.
            if (e.Data is DemandBusinessFViewModel)
            {
                
                _DemandSelected = (DemandBusinessFViewModel)e.Data;
                // Online mode is switched off before bounds are set, so the time axis keeps the
                // recorded range rather than following live time.
                CurveDemandsDisplay.TimeDoublePlottingSystem.DisableOnlineMode();
                if (_DemandSelected.FirstLoad)
                {
                    CurveDemandsDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_DemandSelected.StarDateTime, _DemandSelected.LastDateTime);
                }
                // A handler is added on every selection and never removed here, so after n
                // selections one bounds change runs GetBounds n times.
                CurveDemandsDisplay.TimeDoublePlottingSystem.TimeAxis.BoundsChanged += new EventHandler(TimeAxis_BoundsChanged);
                DeleteCurves();
                CreateCurves();

                // FirstLoad set means the selection is shown with its full time range and that
                // range is stored; unset means stored bounds are restored and the flag is then
                // set.
                if (_DemandSelected.FirstLoad)
                {
                    GetBounds();
                }
                else if (_DemandSelected.FirstLoad == false)
                {
                    SetBounds();
                    _DemandSelected.FirstLoad = true;
                }

            }
            else
            {
                DemandChannelViewModel channel = (DemandChannelViewModel)e.Data;
                int c = 0;
                foreach (TimeDoubleCurve curve in CurveDemandsDisplay.Curves)
                {
                    // The curve to toggle is found by position: curves are created in
                    // DemandChannels order, so curve i belongs to channel i. If no channel
                    // matches, IndexOf returns -1 and no curve changes.
                    if (c == _DemandSelected.DemandChannels.IndexOf(_DemandSelected.DemandChannels.Where(x => x.Index == channel.Index).FirstOrDefault()))
                    {
                        curve.IsVisible = channel.IsChecked;
                    }
                    c++;
                }
            }
        }
        /// <summary>
        /// If the bounds of the time axis change, save the bounds in the view model.
        /// </summary>
        private void TimeAxis_BoundsChanged(object sender, EventArgs e)
        {
            // While bounds are being restored FirstLoad is still false, so the axis ranges being
            // applied are not written back over the saved ones.
            if (_DemandSelected.FirstLoad)
            {
                GetBounds();
            }
        }
        /// <summary>
        /// Delete the curves in the plot
        /// </summary>
        private void DeleteCurves()
        {
            // Curves are removed from the last one down, so removing one never shifts the index of
            // the ones still to be removed.
            int c = CurveDemandsDisplay.Curves.Count();
            while (c > 0)
            {
                CurveDemandsDisplay.TimeDoublePlottingSystem.RemoveCurve((TimeDoubleCurve)CurveDemandsDisplay.Curves.ElementAt(c - 1));
                c--;
            }
        }
        /// <summary>
        /// Add the curves in the plot and for each curve added the specific data.
        /// </summary>
        private void CreateCurves()
        {
            for (int i = 0; i < _DemandSelected.DemandChannels.Count; i++)
            {
                // The value axis is widened by 20% of each limit, e.g. MinScreen -10 and MaxScreen
                // 50 give -12 to 60. The margin uses the magnitude of each limit, so it always
                // widens the range whatever the sign.
                CurveDemandsDisplay.TimeDoublePlottingSystem.AddCurve(_DemandSelected.DemandChannels[i].Unity,
                                                                      (_DemandSelected.MinScreen - (0.2) * Math.Abs(_DemandSelected.MinScreen)), (0.2) * Math.Abs(_DemandSelected.MaxScreen) + _DemandSelected.MaxScreen,
                                                                      ((System.Windows.Media.SolidColorBrush)_DemandSelected.DemandChannels[i].ChannelColor).Color, RedrawTime.Ms500,
                                                                      AxisMatchingMode.WhenCurveVisible, CurveDrawingMode.SimpleLine(),
                                                                      new FloatingCommaValueFormater(), new InterpolationValueFetchStrategy(), AxisFormat.Double, int.MaxValue).DataSeries.Append(_DemandSelected.DemandDataRows[i].DataScreen);
            }
        }
        /// <summary>
        /// Save the max and min values of X and Y axis in the view model
        /// </summary>
        private void GetBounds()
        {
            _DemandSelected.UpperBoundX = CurveDemandsDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound;
            _DemandSelected.LowerBoundX = CurveDemandsDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound;
            // Only the first curve's value axis is saved, so this needs at least one curve and
            // treats every curve as sharing one range.
            _DemandSelected.UpperBoundY = ((TimeDoubleCurve)CurveDemandsDisplay.Curves.ElementAt(0)).DoubleAxis.ActualUpperBound;
            _DemandSelected.LowerBoundY = ((TimeDoubleCurve)CurveDemandsDisplay.Curves.ElementAt(0)).DoubleAxis.ActualLowerBound;
        }

        /// <summary>
        /// Set the max and min values of X and Y axis in each curve with the ones saved in the view model.
        /// </summary>
        private void SetBounds()
        {
            CurveDemandsDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_DemandSelected.LowerBoundX, _DemandSelected.UpperBoundX);
            // The same saved value range is applied to every curve, which expects one curve per
            // channel.
            for (int i = 0; i < _DemandSelected.DemandChannels.Count; i++)
            {
                ((TimeDoubleCurve)CurveDemandsDisplay.Curves.ElementAt(i)).DoubleAxis.SetBounds(_DemandSelected.LowerBoundY, _DemandSelected.UpperBoundY);
            }
        }

        #endregion

        #region Fields

        NotMvwmHelper _NotMvwmHelperServiceDemand;
        DemandBusinessFViewModel _DemandSelected;

        #endregion

        #region UI Handler

        /// <summary>
        /// Unsubscribe every time that the window be reloaded.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Removing a new delegate works because delegates of the same method on the same
            // instance compare equal.
            _NotMvwmHelperServiceDemand.Mark -= new EventHandler<GenericEventArgs>(NotMvwmHelperServiceDemand_Mark);
            DeleteCurves();
            // DeleteCurves above already uses the display, so this null check only guards Dispose.
            if (CurveDemandsDisplay != null)
            {
                CurveDemandsDisplay.Dispose();
            }
        }
        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            // While the wait cursor is showing, the splitter leaves the cursor alone so busy
            // feedback is not hidden.
            if (this.Cursor != System.Windows.Input.Cursors.Wait)
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.SizeWE;
            }
        }

        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (this.Cursor != System.Windows.Input.Cursors.Wait)
            {
                Mouse.OverrideCursor = System.Windows.Input.Cursors.Arrow;
            }
        }

        #endregion

    }
}
