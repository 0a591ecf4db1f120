using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Unity;
using Xunit;

namespace Infrastructure.Tests
{
    // A test resolving a real service from SiComContext (e.g. ISiComLanguageService) belongs here
    // once the data parts register their services in App.config.
    public class IoCFactoryTests
    {
        public interface INotRegistered { }

        [Fact]
        public void ShippedConfigurationBuildsTheContainersAndUnityReportsWhatIsMissing()
        {
            // The default container (DefaultIoCContainer) exists but holds no registration of the type.
            Assert.Throws<ResolutionFailedException>(() => IoCFactory.Resolve<INotRegistered>());
            // Every equipment container of the unity section is there; an unknown name is not.
            Assert.Throws<ResolutionFailedException>(() => IoCFactory.Resolve<INotRegistered>("MVCO"));
            Assert.Throws<KeyNotFoundException>(() => IoCFactory.Resolve<INotRegistered>("XXXX"));
        }

        [Fact]
        public void MissingDefaultContainerSettingRaisesConfigurationError()
        {
            // A configuration without the DefaultIoCContainer setting, read in a domain of its own.
            object result = RunWithConfiguration("NoDefaultIoC", "<?xml version=\"1.0\"?><configuration></configuration>", ResolveWithDefaultContainer);
            Assert.Equal(typeof(ConfigurationErrorsException).FullName + "|Default IOC container parameter not found in configuration file.",
                result);
        }

        [Fact]
        public void UnitySectionTogetherWithTheMainDatabaseSectionBuildsBoth()
        {
            // Both sections configure a "RootContext"; every container each of them names is there, empty.
            string section = "<section name=\"{0}\" type=\"Microsoft.Practices.Unity.Configuration.UnityConfigurationSection, Microsoft.Practices.Unity.Configuration\" />";
            Func<string, string, string> containers = (name, list) => "<" + name + ">"
                + string.Join("", Array.ConvertAll(list.Split(' '), x => "<container name=\"" + x + "\" />")) + "</" + name + ">";
            object result = RunWithConfiguration("TwoSections", "<?xml version=\"1.0\"?><configuration><configSections>"
                + string.Format(section, "unity") + string.Format(section, "DataBaseMainUnity") + "</configSections>"
                + containers("unity", "RootContext SiComContext SIAF SIAB SIAC SILA SILB SILC SILG SILV SIUC SILD SIRB SIRA SIRC SILS SDRC MVCO")
                + containers("DataBaseMainUnity", "RootContext SiComContextD SiComContextT SiComContextQ SiComContextP")
                + "</configuration>", ResolveFromMainDatabaseContainer);
            Assert.Equal(typeof(ResolutionFailedException).FullName, result);
        }

        /// <summary>
        /// Runs the callback in a domain of its own that reads the given configuration, and returns
        /// the "result" the callback left in that domain.
        /// </summary>
        private static object RunWithConfiguration(string name, string configuration, CrossAppDomainDelegate callback)
        {
            string config = Path.Combine(Path.GetTempPath(), "sicom-" + name + "-" + Guid.NewGuid() + ".config");
            File.WriteAllText(config, configuration);
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(typeof(IoCFactoryTests).Assembly.Location),
                ConfigurationFile = config
            };
            AppDomain domain = AppDomain.CreateDomain(name, null, setup);
            try
            {
                domain.DoCallBack(callback);
                return domain.GetData("result");
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        private static void ResolveFromMainDatabaseContainer()
        {
            try
            {
                IoCFactory.Resolve<INotRegistered>("SiComContextD");
                AppDomain.CurrentDomain.SetData("result", "resolved");
            }
            catch (Exception ex)
            {
                AppDomain.CurrentDomain.SetData("result", ex.GetType().FullName);
            }
        }

        private static void ResolveWithDefaultContainer()
        {
            try
            {
                IoCFactory.Resolve<object>();
                AppDomain.CurrentDomain.SetData("result", "resolved");
            }
            catch (Exception ex)
            {
                AppDomain.CurrentDomain.SetData("result", ex.GetType().FullName + "|" + ex.Message);
            }
        }
    }
}
