namespace Dalnonia.SICom.Presentation
{
    using System;
    using System.Globalization;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Markup;

    using Dalnonia.SICom.Presentation.View;
    using Dalnonia.SICom.Presentation.ViewModel;
    using Dalnonia.SICom.Infrastructure;
    using Dalnonia.SICom.Presentation.Helpers;
    using Dalnonia.SICom.Presentation.Core;
    using System.Collections.Generic;

    /// <summary>
    /// This class creates the MainWindow and performs the appropriate UI initilization including User Settings.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// The MainWindow ViewModel
        /// </summary>
        private MainWindowViewModel _MainWindowViewModel;

        /// <summary>
        /// User Settings 
        /// </summary>
        private UserSettingHelper _UserSettingHelper;

        /// <summary>
        /// Gets or sets the configuration information for this object from the config file.
        /// </summary>
        /// <value>The configuration information.</value>
        public ConfigurationModel _ModelConfiguration;
        public ConfigurationModel ModelConfiguration
        {
            get { return _ModelConfiguration; }
            set { _ModelConfiguration = value; }
        }

        /// <summary>
        /// MVVM Helper Service for Oscillography Files
        /// </summary>
        public NotMvwmHelper NotMvwmHelperServiceOscillo;
        
        /// <summary>
        /// MVVM Helper Service for Demand Files
        /// </summary>
        public NotMvwmHelper NotMvwmHelperServiceDemand;

        /// <summary>
        /// Initializes a new instance of the <see cref="App"/> class.
        /// </summary>
        public App()
        {
             NotMvwmHelperServiceOscillo = new NotMvwmHelper();
             NotMvwmHelperServiceDemand = new NotMvwmHelper();

            // Must run first, because storing the flavour and setting the culture both read
            // ModelConfiguration.
            this.LoadConfiguration();
            // SplashScreenWindow reads this property to choose its icon, so it must be set before
            // the splash is created.
            this.Properties["Flavour"] = this._ModelConfiguration.Flavour.ToString();

            // An unrecognised language name throws here, before any window exists.
            CultureInfo cultureInfo = new CultureInfo(this.ModelConfiguration.DefaultLanguage);
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            Thread.CurrentThread.CurrentUICulture = cultureInfo;
        }

        protected override void OnStartup(StartupEventArgs e)
        {
            ResourceDictionary resource = new ResourceDictionary();
            // If building the URI or loading the flavour styles fails, Source is reset to null and
            // no flavour dictionary is merged.
            try
            {
                resource.Source = new Uri("Styles/Flavour_" + ModelConfiguration.Flavour.ToString() + ".xaml", UriKind.Relative);
            }
            catch (Exception) 
            {
                resource.Source = null;
            }

            if (resource.Source != null)
            {
                ResourceDictionary sicomdefaulstyle = new ResourceDictionary();
                sicomdefaulstyle.Source = new Uri("Styles/Flavour_AEF24998-A975-41DF-B58F-C70004E9CB6B.xaml", UriKind.Relative);
                Application.Current.Resources.MergedDictionaries.Remove(sicomdefaulstyle);
                Application.Current.Resources.MergedDictionaries.Add(resource);
            }
            // Done before any window is created, so controls format text with the culture set in
            // the constructor.
            FrameworkElement.LanguageProperty.OverrideMetadata(
                typeof(FrameworkElement),
                new FrameworkPropertyMetadata(XmlLanguage.GetLanguage(CultureInfo.CurrentCulture.IetfLanguageTag)));
           
            base.OnStartup(e);

            Splasher.Splash = new SplashScreenWindow();
            Splasher.ShowSplash();

            MessageListener.Instance.ReceiveMessage(ResourcesHelper.InfoLoadUserSettings);

            // When user settings fail to load, the main window is never created; the splash is
            // closed and the application shuts down.
            if (this.LoadUserSettings() == true)
            {
                // The two sleeps hold the UI thread for 500 ms in total while the splash shows
                // each message.
                Thread.Sleep(200);
                MessageListener.Instance.ReceiveMessage(ResourcesHelper.InfoLoadConfiguration);
                Thread.Sleep(300);
               
                this.LoadMainWindow();
               
                Splasher.CloseSplash();
            }
            else
            {
                Splasher.CloseSplash();
                this.Shutdown();
            }
        }

        private void LoadMainWindow()
        {
            ServiceLocator.RegisterSingleton<IDialogService, DialogService>();
            ServiceLocator.RegisterSingleton<IWindowViewModelMappings, WindowViewModelMappings>();
            ServiceLocator.Register<IOpenFileDialog, OpenFileDialogViewModel>();
            ServiceLocator.Register<ISaveFileDialog, SaveFileDialogViewModel>();
            ServiceLocator.Register<IFolderBrowserDialog, FolderBrowserDialogViewModel>();

            MainWindow mainWindow = new MainWindow();
            this._MainWindowViewModel = new MainWindowViewModel(_UserSettingHelper);

            Application.Current.MainWindow = mainWindow;
            mainWindow.DataContext = this._MainWindowViewModel;
            mainWindow.Show();
            // Runs only after the window is shown and bound to its view model.
            this._MainWindowViewModel.CheckFileLaunch();
        }

        private void LoadConfiguration()
        {
            this.ModelConfiguration = new ConfigurationModel();
            // The assembly's own path, whatever the working directory. For example, starting
            // D:\App\SICom.exe from C:\Tools gives D:\App\SICom.exe.
            AppConfigurationService configurationService = new AppConfigurationService(Assembly.GetExecutingAssembly().Location, this.ModelConfiguration);
        }

        /// <summary>
        /// Initialization of the User Settings class.
        /// </summary>
        private bool LoadUserSettings()
        {
            try
            {
                // Any exception from the constructor is reported to the caller as false.
                _UserSettingHelper = new UserSettingHelper();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return false;
            }
            
        }
    }
}
