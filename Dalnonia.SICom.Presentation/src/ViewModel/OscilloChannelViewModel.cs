/*
 * Holds one oscilloscope channel for display binding. The constructor maps the raw type code,
 * marks the channel checked, and builds its brush from the equipment channel whose position
 * matches the index. That lookup may also replace the display name. Every IsChecked assignment
 * raises change notification and then passes this instance to the application's oscillo helper
 * service.
 */
using Dalnonia.SICom.App.Engine.Dto;
using Dalnonia.SICom.Domain.Equipment.Entities;
using Dalnonia.SICom.Infrastructure.Resources;
using Dalnonia.SICom.Presentation.Core;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Dalnonia.SICom.Presentation.ViewModel
{
    public class OscilloChannelViewModel : ViewModelBase
    {
        EquipmentData _EquipmentData;
        bool _IsChecked;
        string _Unity;

        public OscilloChannelViewModel(int index, string name, string unity, string type, float scale, EquipmentData equipmentData)
        {
            _EquipmentData = equipmentData;

            Index = index;
            Name = name;
            Unity = unity;
            // A type of "1" gives "D". Any other value, null included, gives "A".
            ChannelType = type == "1" ? "D" : "A";
            Scale = scale;
            // This goes through the setter, so the helper service is called once during
            // construction, before ChannelColor is assigned.
            IsChecked = true;
            IsWithChange = true;

            // This must follow the Index assignment, because GenerateColor looks the channel up by
            // Index, and it can overwrite Name.
            ChannelColor = new SolidColorBrush(GenerateColor());
        }

        public int Index { get; private set; }
        public string Name { get; private set; }
        public string Unity
        {
            get
            {
                return _Unity;
            }
            private set
            {
                _Unity = value;
            }
        }
        public string FormatUnity
        {
            get
            {
                // A null unit concatenates as empty, leaving only the separator and the two
                // delimiter characters.
                return General.Separator + General.CharStartCounter + _Unity + General.CharEndCounter;
            }
        }
        public string ChannelType { get; private set; }
        public float Scale { get; private set; }
        public bool IsChecked
        {
            get
            {
                return _IsChecked;
            }
            set
            {
                _IsChecked = value;
                RaisePropertyChanged("IsChecked");

                ((App)Application.Current).NotMvwmHelperServiceOscillo.Lauch(this);
            }
        }

        public bool IsWithChange { get; set; }

        public Brush ChannelColor { get; set; }

        private System.Windows.Media.Color GenerateColor()
        {
            // Only the first channel with a matching Position is used. When none matches, the
            // color falls back to dark gray.
            Channel channel = _EquipmentData.Channels.Where(x => x.Position == Index).FirstOrDefault();
            System.Windows.Media.Color color;
            if (channel != null)
            {
                // Alpha 255 makes the stored RGB color fully opaque.
                color = System.Windows.Media.Color.FromArgb(255, channel.ColorR, channel.ColorG, channel.ColorB);

                // A translated name that is blank after trimming keeps the name passed to the
                // constructor.
                if (channel.NameTranslated.Trim() != "")
                {
                    Name = channel.NameTranslated.Trim();
                }
            }
            else
            {
                color = Colors.DarkGray;
            }

            return color;
        }
    }
}
