/*
 * Plots the channels of a DemandBusinessGViewModel as time curves in CurveDemandsDisplay and keeps
 * the axis bounds in that view model. Mark events from the helper held by App carry either a
 * business view model, which triggers a full rebuild of the curves, or a DemandChannelViewModel,
 * which changes the visibility of one curve. The position of each curve matches the position of
 * its channel in DemandChannels, and the toggle and both bounds methods rely on this. FirstLoad
 * decides whether the time axis is reset to the data range or bounds saved earlier are put back.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Dalnonia.SICom.Presentation.Helpers;
using Dalnonia.SICom.Presentation.ViewModel;

namespace Dalnonia.SICom.Presentation.View
{
    /// <summary>
    /// Interaction logic for DemandsGView.xaml
    /// </summary>
    public partial class DemandsGView
    {
        #region --> Fields...

        private NotMvwmHelper _NotMvwmHelperServiceDemand;
        /// <summary>
        /// This holds the last business view model received through Mark. It is null until the
        /// first one arrives.
        /// </summary>
        private DemandBusinessGViewModel _DemandSelected;

        #endregion

        #region --> DemandsGView...

        public DemandsGView()
        {
            InitializeComponent();
            InitializeComponent();
            _NotMvwmHelperServiceDemand = ((App)Application.Current).NotMvwmHelperServiceDemand;
            // Subscribing first means any Mark raised inside InverseLaunch is already handled
            // here.
            _NotMvwmHelperServiceDemand.Mark += NotMvwmHelperServiceDemand_Mark;
            if (_NotMvwmHelperServiceDemand.IsLoaded) _NotMvwmHelperServiceDemand.InverseLaunch();
        }

        private void NotMvwmHelperServiceDemand_Mark(object sender, GenericEventArgs e)
        {
            if (e.Data is DemandBusinessGViewModel)
            {
                _DemandSelected = (DemandBusinessGViewModel)e.Data;
                CurveDemandsDisplay.TimeDoublePlottingSystem.DisableOnlineMode();

                // If FirstLoad is true, the time axis starts at the range from StarDateTime to
                // LastDateTime. If it is false, the saved range is restored after the rebuild.
                if (_DemandSelected.FirstLoad)
                    CurveDemandsDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_DemandSelected.StarDateTime, _DemandSelected.LastDateTime);

                CurveDemandsDisplay.TimeDoublePlottingSystem.TimeAxis.BoundsChanged += TimeAxis_BoundsChanged;
                // Clearing before creating leaves one curve per channel, indexed like
                // DemandChannels.
                DeleteCurves();
                CreateCurves();

                // FirstLoad becomes true only after SetBounds, which keeps TimeAxis_BoundsChanged
                // from calling GetBounds during the restore.
                if (_DemandSelected.FirstLoad) GetBounds();
                else { SetBounds(); _DemandSelected.FirstLoad = true; }
            }
            else
            {
                // A payload of any other type throws InvalidCastException at this cast.
                var channel = (DemandChannelViewModel)e.Data;

                var index = 0;
                foreach (var curve in CurveDemandsDisplay.Curves)
                {
                    // If no channel shares channel.Index, IndexOf returns -1, and no curve is
                    // matched.
                    var itemIndex = _DemandSelected.DemandChannels
                        .Select(a => a)
                        .Where(x => x.Index == channel.Index)
                        .FirstOrDefault();

                    // The visibility of the curve at the channel's list position follows
                    // IsChecked. For example, position 0 changes the first curve.
                    if (index == _DemandSelected.DemandChannels.IndexOf(itemIndex)) curve.IsVisible = channel.IsChecked;

                    index++;
                }
            }
        }

        private void DeleteCurves()
        {
            // Counting down keeps every ElementAt(contar - 1) valid while curves are removed. With
            // 2 curves, positions 1 and then 0 are removed.
            for (var contar = CurveDemandsDisplay.Curves.Count(); contar > 0; contar--)
                CurveDemandsDisplay.TimeDoublePlottingSystem.RemoveCurve((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveDemandsDisplay.Curves.ElementAt(contar - 1));
        }

        private void CreateCurves()
        {
            // ChannelColor must be a SolidColorBrush, or the cast below throws
            // InvalidCastException.
            for (var count = 0; count < _DemandSelected.DemandChannels.Count; count++)
            {
                // Each bound is pushed out by 20% of itself. For example, MinScreen 10 and
                // MaxScreen 100 give 8 to 120, and MinScreen -10 gives -12. DemandDataRows needs
                // at least as many entries as DemandChannels.
                CurveDemandsDisplay.TimeDoublePlottingSystem
                    .AddCurve(_DemandSelected.DemandChannels[count].Unity,
                    _DemandSelected.MinScreen - 0.2 * Math.Abs(_DemandSelected.MinScreen),
                    0.2 * Math.Abs(_DemandSelected.MaxScreen) + _DemandSelected.MaxScreen,
                    ((System.Windows.Media.SolidColorBrush)_DemandSelected.DemandChannels[count].ChannelColor).Color,
                    TechNewLogic.GraphIT.Hv.RedrawTime.Ms500, TechNewLogic.GraphIT.Hv.Vertical.AxisMatchingMode.ToMasterAxis,
                    TechNewLogic.GraphIT.Hv.CurveDrawingMode.SimpleLine(),
                    new TechNewLogic.GraphIT.Hv.FloatingCommaValueFormater(),
                    new TechNewLogic.GraphIT.Hv.InterpolationValueFetchStrategy(),
                    TechNewLogic.GraphIT.Hv.Vertical.AxisFormat.Double, int.MaxValue)
                    .DataSeries.Append(_DemandSelected.DemandDataRows[count].DataScreen);
            }
        }

        private void GetBounds()
        {
            _DemandSelected.UpperBoundX = CurveDemandsDisplay.TimeDoublePlottingSystem.TimeAxis.ActualUpperBound;
            _DemandSelected.LowerBoundX = CurveDemandsDisplay.TimeDoublePlottingSystem.TimeAxis.ActualLowerBound;
            // The Y bounds come from the first curve alone, so at least one curve must exist.
            _DemandSelected.UpperBoundY = ((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveDemandsDisplay.Curves.ElementAt(0)).DoubleAxis.ActualUpperBound;
            _DemandSelected.LowerBoundY = ((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveDemandsDisplay.Curves.ElementAt(0)).DoubleAxis.ActualLowerBound;
        }

        private void SetBounds()
        {
            // The saved time range is applied first, and then one shared Y range goes to every
            // curve.
            CurveDemandsDisplay.TimeDoublePlottingSystem.TimeAxis.SetBounds(_DemandSelected.LowerBoundX, _DemandSelected.UpperBoundX);
            for (var count = 0; count < _DemandSelected.DemandChannels.Count; count++)
                ((TechNewLogic.GraphIT.Hv.TimeDoubleCurve)CurveDemandsDisplay.Curves.ElementAt(count)).DoubleAxis.SetBounds(_DemandSelected.LowerBoundY, _DemandSelected.UpperBoundY);
        }

        private void TimeAxis_BoundsChanged(object sender, EventArgs e)
        {
            if (_DemandSelected.FirstLoad) GetBounds();
        }

        #endregion

        #region --> Unload...

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // This detaches from the helper held by App and removes the curves before the display
            // is disposed.
            _NotMvwmHelperServiceDemand.Mark -= NotMvwmHelperServiceDemand_Mark;
            DeleteCurves();
            if (CurveDemandsDisplay != null) CurveDemandsDisplay.Dispose();
        }

        #endregion

        #region --> GridSplitter...

        private void GridSplitter_MouseEnter(object sender, MouseEventArgs e)
        {
            if (Cursor != Cursors.Wait) Mouse.OverrideCursor = Cursors.SizeWE;
        }

        /// <summary>
        /// Leaving resets the override to Arrow, with the same Wait check as on entry.
        /// </summary>
        private void GridSplitter_MouseLeave(object sender, MouseEventArgs e)
        {
            if (Cursor != Cursors.Wait) Mouse.OverrideCursor = Cursors.Arrow;
        }

        #endregion
    }
}
