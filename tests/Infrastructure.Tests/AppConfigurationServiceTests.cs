/*
 * Round-trips the application options through AppConfigurationService. One instance saves a model,
 * a new instance must load the same values, and the options read at the start are saved back in a
 * finally block. A second test writes an invalid flavour straight into the generated Settings
 * class, expects the service constructor to fail, then restores the saved flavour.
 */
using System;
using System.Configuration;
using Dalnonia.SICom.Infrastructure;
using Xunit;
using Settings = Dalnonia.SICom.Infrastructure.Configuration.Properties.Settings;

namespace Infrastructure.Tests
{
    /// <summary>
    /// Options: what is saved through AppConfigurationService comes back in a new one.
    /// The user settings are restored afterwards.
    /// </summary>
    public class AppConfigurationServiceTests
    {
        /// <summary>
        /// The test assembly's own path is the first argument of every service built here.
        /// </summary>
        private static readonly string AppName = typeof(AppConfigurationServiceTests).Assembly.Location;

        [Fact]
        public void SavedOptionsComeBackInANewService()
        {
            // Loaded before any change so the finally block can put these options back.
            ConfigurationModel original = new AppConfigurationService(AppName, new ConfigurationModel()).ModelConfiguration;
            Assert.Equal(new Guid("AEF24998-A975-41DF-B58F-C70004E9CB6B"), original.Flavour);
            try
            {
                Guid flavour = Guid.NewGuid();
                ConfigurationModel model = new ConfigurationModel
                {
                    Flavour = flavour, DefaultLanguage = "es-ES", DefaultAddress = "7", DefaultTimeOut = "2000",
                    EnabledLog = false, PathLog = null, DefaultSpeedMeasurements = 500, DefaultSpeedCounters = 600, DefaultSpeedStates = 700
                };
                new AppConfigurationService(AppName, new ConfigurationModel()) { ModelConfiguration = model }.SaveConfig();

                // A fresh instance, so the values checked come from the saved settings rather than
                // from the model set on the saver.
                ConfigurationModel loaded = new AppConfigurationService(AppName, new ConfigurationModel()).ModelConfiguration;
                Assert.Equal(flavour, loaded.Flavour);
                Assert.Equal("es-ES", loaded.DefaultLanguage);
                Assert.Equal("7", loaded.DefaultAddress);
                Assert.Equal("2000", loaded.DefaultTimeOut);
                Assert.False(loaded.EnabledLog);
                // A null PathLog comes back as an empty string.
                Assert.Equal("", loaded.PathLog);
                Assert.Equal(new[] { 500, 600, 700 }, new[] { loaded.DefaultSpeedMeasurements, loaded.DefaultSpeedCounters, loaded.DefaultSpeedStates });
            }
            finally
            {
                new AppConfigurationService(AppName, new ConfigurationModel()) { ModelConfiguration = original }.SaveConfig();
            }
        }

        [Fact]
        public void FlavourThatIsNotAGuidFailsTheLoad()
        {
            Settings settings = new Settings();
            // Every value is set: Mono's settings provider saves a value left unset as empty text.
            foreach (SettingsProperty property in settings.Properties)
            {
                settings[property.Name] = settings[property.Name];
            }
            // The valid flavour is kept for the finally block.
            string flavour = settings.Flavour;
            settings.Flavour = "not a guid";
            settings.Save();
            try
            {
                // The constructor reads the settings itself, so an unparsable flavour makes it
                // throw FormatException.
                Assert.Throws<FormatException>(() => new AppConfigurationService(AppName, new ConfigurationModel()));
            }
            finally
            {
                settings.Flavour = flavour;
                settings.Save();
            }
        }
    }
}
