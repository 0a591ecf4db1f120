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
            string config = Path.Combine(Path.GetTempPath(), "sicom-noioc-" + Guid.NewGuid() + ".config");
            File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration></configuration>");
            AppDomainSetup setup = new AppDomainSetup
            {
                ApplicationBase = Path.GetDirectoryName(typeof(IoCFactoryTests).Assembly.Location),
                ConfigurationFile = config
            };
            AppDomain domain = AppDomain.CreateDomain("NoDefaultIoC", null, setup);
            try
            {
                domain.DoCallBack(ResolveWithDefaultContainer);
                Assert.Equal(typeof(ConfigurationErrorsException).FullName + "|Default IOC container parameter not found in configuration file.",
                    domain.GetData("result"));
            }
            finally
            {
                AppDomain.Unload(domain);
                File.Delete(config);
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
