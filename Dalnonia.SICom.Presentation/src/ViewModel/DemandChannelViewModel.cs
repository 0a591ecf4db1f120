/*
 * Wraps a demand channel for display. It copies the channel's position, translated name and unit
 * once, at construction, and builds a brush from the channel's color components. Changing the
 * checked state notifies bindings and then passes this wrapper to the application's demand helper
 * service.
 */
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Presentation.Core;
using Dalnonia.SICom.Infrastructure.Resources;
using System.Windows;
using System;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class DemandChannelViewModel : ViewModelBase
    {
        public DemandChannelViewModel(DemandChannel demandChannel)
        {
            // The channel must be stored before GenerateColor runs below, because the color is
            // read from this field.
            _DemandChannel = demandChannel;
            Index = demandChannel.Position;
            Name = demandChannel.NameTranslated;
            Unity = demandChannel.Unity;
            // This assignment goes through the setter, so the helper service receives this object
            // before ChannelColor is assigned.
            IsChecked = true;
            IsWithChange = true;
            ChannelColor = new System.Windows.Media.SolidColorBrush(GenerateColor());
        }
        public int Index { get; private set; }
        public string Name { get; private set; }
        private string _Unity;
        public string Unity
        {
            get { return _Unity; }
            private set { _Unity = value; }
        }
        public string FormatUnity
        {
            get
            {
                // The unit is framed by resource strings: the separator, then the start character,
                // the unit and the end character.
                return General.Separator + General.CharStartCounter + _Unity + General.CharEndCounter;
            }
        }
        private DemandChannel _DemandChannel;
        private bool _IsChecked;
        public bool IsChecked
        {
            get { return _IsChecked; }
            set
            {
                _IsChecked = value;
                RaisePropertyChanged("IsChecked");
                ((App)App.Current).NotMvwmHelperServiceDemand.Lauch(this);
            }
        }      
        public bool IsWithChange { get; set; } 
        public System.Windows.Media.Brush ChannelColor { get; set; }
        private System.Windows.Media.Color GenerateColor()
        {
            System.Windows.Media.Color NetBrush;
            // Alpha is fixed at 255, so a channel's brush is always fully opaque.
            if (_DemandChannel != null)
                NetBrush = System.Windows.Media.Color.FromArgb(255, _DemandChannel.ColorR, _DemandChannel.ColorG, _DemandChannel.ColorB);
            else
                NetBrush = System.Windows.Media.Colors.DarkGray;
            return NetBrush;
        }
    }
}
