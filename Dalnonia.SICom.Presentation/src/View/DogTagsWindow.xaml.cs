/*
 * Runs a modal dialog that closes through its Ok and Cancel buttons, and also closes itself with a
 * true result about one second after both buttons have been collapsed. A single DispatcherTimer,
 * created in the constructor, carries that delay: the cancel button's visibility handler arms it,
 * and the tick handler sets DialogResult and stops it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Dalnonia.SICom.Presentation.View
{
    public partial class DogTagsWindow : Window
    {
        #region Private members.

        DispatcherTimer _Timer;

        #endregion
        #region Constructors and destructor.

		public DogTagsWindow()
		{
            try
            {
                string sFlavour = Application.Current.Properties["Flavour"].ToString();
                if (sFlavour != null)
                {
                    Uri iconUri = new Uri("pack://application:,,,../Images/SICom_" + sFlavour + ".ico", UriKind.RelativeOrAbsolute);
                    this.Icon = BitmapFrame.Create(iconUri);
                }
            }
            catch (Exception)
            {
            }
            finally
            {
                InitializeComponent();
                // Created in finally, after InitializeComponent, so the timer exists even when the
                // icon step failed.
                _Timer = new DispatcherTimer();
            }
		}

        #endregion
        #region Properties

        #endregion
        #region Main Methods

        #endregion
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }



        private void ButtonCancel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The sender is cast to Button and ButtonOk is read through its named field, so the
            // timer is armed only when both buttons are Collapsed at the time of the event.
            if (((Button)sender).Visibility == System.Windows.Visibility.Collapsed &&
                ButtonOk.Visibility == System.Windows.Visibility.Collapsed)
            {
                _Timer.Interval = TimeSpan.FromMilliseconds(1000);
                // The Tick handler is detached first, so only one stays attached to the
                // same timer.
                _Timer.Tick -= new EventHandler(Timer_Tick);
                _Timer.Tick += new EventHandler(Timer_Tick);
                _Timer.Start();
            }
        }

        void Timer_Tick(object sender, EventArgs e)
        {
            // DispatcherTimer ticks on the UI thread, so DialogResult can be set here directly;
            // stopping the timer keeps it from ticking again after the close.
            this.DialogResult = true;
            _Timer.Stop();
        }
	}
}
