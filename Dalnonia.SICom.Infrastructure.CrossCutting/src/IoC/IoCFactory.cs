/*
 * Builds a fixed set of named Unity dependency-injection containers once, when the class is first
 * used, and hands out objects from them by container name. The static constructor reads up to
 * three configuration sections, "unity", "DataBaseMainUnity" and "DataBaseEquipmentUnity". For
 * each section that is present, it makes a root container and a series of child containers. Every
 * child is stored in a shared dictionary under the same name as the container element it is
 * configured from. Both Resolve overloads only read that dictionary, so every registration has to
 * exist in configuration before the first call.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using Unity;
using Microsoft.Practices.Unity.Configuration;
using Dalnonia.SICom.Infrastructure.CrossCutting.Properties;

namespace Dalnonia.SICom.Infrastructure.CrossCutting.IoC
{
    /// <summary>
    /// Static, so all callers share one set of containers for the application domain; nothing can
    /// add or replace a container after the static constructor has run.
    /// </summary>
    public static class IoCFactory
    {
        /// <summary>
        /// Each section field is assigned by the static constructor and stays null when that
        /// section is absent from the configuration file; only the constructor reads them.
        /// </summary>
        private static UnityConfigurationSection _UnityConfigSection;
        private static UnityConfigurationSection _DataBaseMainUnitySection;
        private static UnityConfigurationSection _DataBaseEquipmentUnitySection;
        /// <summary>
        /// Maps a container name to its container, with the default case-sensitive string comparer,
        /// so "siaf" does not find "SIAF".
        /// </summary>
        private static IDictionary<string, IUnityContainer> _ContainersDictionary;
        /// <summary>
        /// Resolves from the container named by the appSettings key "DefaultIoCContainer"; for
        /// example, with that value set to "SIAF", Resolve&lt;IFoo&gt;() behaves exactly like
        /// Resolve&lt;IFoo&gt;("SIAF").
        /// </summary>
        public static T Resolve<T>()
        {
            string defaultContainer = ConfigurationManager.AppSettings["DefaultIoCContainer"];

            // A missing key (null) and an empty value are treated alike and raise the
            // configuration error below instead of a dictionary lookup failure.
            if (!String.IsNullOrEmpty(defaultContainer))
            {
                return IoCFactory.Resolve<T>(defaultContainer);
            }
            else throw new ConfigurationErrorsException(Properties.Resources.ExceptionDefaultIOCSettings);
        }
        /// <summary>
        /// Looks the container up with the dictionary indexer, so an unknown name throws
        /// KeyNotFoundException. This includes a name whose configuration section was absent at
        /// startup, such as "SIAF" when there is no "unity" section. Names from the equipment
        /// section carry a trailing D ("SIAFD"), so "SIAF" and "SIAFD" are different containers.
        /// </summary>
        public static T Resolve<T>(string containerName)
        {
            // Uses Unity's hierarchical lookup: a type not registered in a child container is
            // resolved through registrations on its parent root container.
            return _ContainersDictionary[containerName].Resolve<T>();
        }
        /// <summary>
        /// Runs once, before the first use of any static member, so both Resolve overloads always
        /// see a filled dictionary. If any step throws, for example a duplicate key in Add, the
        /// type fails to initialise and every later use of IoCFactory raises
        /// TypeInitializationException.
        /// </summary>
        static IoCFactory()
        {
            // Created before any section is read, so the dictionary exists, possibly empty, even
            // when none of the three sections is configured.
            _ContainersDictionary = new Dictionary<string, IUnityContainer>();

            // The cast assumes the "unity" section is declared with the Unity configuration
            // section type; GetSection returns null when the section is absent, which skips this
            // whole block.
            _UnityConfigSection = (UnityConfigurationSection)System.Configuration.ConfigurationManager.GetSection("unity");
            if (_UnityConfigSection != null)
            {
                // This root is always the first container registered under "RootContext", because
                // this section is processed before the two database sections.
                IUnityContainer rootContext = new UnityContainer();
                _ContainersDictionary.Add("RootContext", rootContext);
                // The root is configured before any child is created, so the children can fall
                // back on the root's registrations.
                _UnityConfigSection.Configure(rootContext, "RootContext");

                // Each child container below follows the same pattern: it is created from this
                // root, stored under a fixed name, and configured from the container element with
                // that same name. A container element missing from the section therefore affects
                // only its own child.
                IUnityContainer SiComContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SiComContext", SiComContext);
                _UnityConfigSection.Configure(SiComContext, "SiComContext");

                IUnityContainer SIAFContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIAF", SIAFContext);
                _UnityConfigSection.Configure(SIAFContext, "SIAF");

                //INICIO SIAB
                IUnityContainer SIABContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIAB", SIABContext);
                _UnityConfigSection.Configure(SIABContext, "SIAB");
                //FIN SIAB

                //INICIO SIAC
                IUnityContainer SIACContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIAC", SIACContext);
                _UnityConfigSection.Configure(SIACContext, "SIAC");
                //FIN SIAC

                //INICIO SILA
                IUnityContainer SILAContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILA", SILAContext);
                _UnityConfigSection.Configure(SILAContext, "SILA");
                //FIN SILA

                //INICIO SILB
                IUnityContainer SILBContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILB", SILBContext);
                _UnityConfigSection.Configure(SILBContext, "SILB");
                //FIN SILB

                //INICIO SILC
                IUnityContainer SILCContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILC", SILCContext);
                _UnityConfigSection.Configure(SILCContext, "SILC");
                //FIN SILC

                //INICIO SILG
                IUnityContainer SILGContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILG", SILGContext);
                _UnityConfigSection.Configure(SILGContext, "SILG");
                //FIN SILG

                //INICIO SILV
                IUnityContainer SILVContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILV", SILVContext);
                _UnityConfigSection.Configure(SILVContext, "SILV");
                //FIN SILV

                //INICIO SIUC
                IUnityContainer SIUCContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIUC", SIUCContext);
                _UnityConfigSection.Configure(SIUCContext, "SIUC");

                //FIN SIUC

                //INICIO SILD
                IUnityContainer SILDContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILD", SILDContext);
                _UnityConfigSection.Configure(SILDContext, "SILD");
                //FIN SILD

                //INICIO SIRB
                IUnityContainer SIRBContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIRB", SIRBContext);
                _UnityConfigSection.Configure(SIRBContext, "SIRB");
                //FIN SIRB

                //INICIO SIRA
                IUnityContainer SIRAContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIRA", SIRAContext);
                _UnityConfigSection.Configure(SIRAContext, "SIRA");
                //FIN SIRA

                //INICIO SIRC
                IUnityContainer SIRCContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIRC", SIRCContext);
                _UnityConfigSection.Configure(SIRCContext, "SIRC");
                //FIN SIRC

                //INICIO SILS
                IUnityContainer SILSContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILS", SILSContext);
                _UnityConfigSection.Configure(SILSContext, "SILS");
                //FIN SILS

                //INICIO  SDRC
                IUnityContainer SDRCContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SDRC", SDRCContext);
                _UnityConfigSection.Configure(SDRCContext, "SDRC");
                //FIN SDRC
                //INICIO MVCO
                IUnityContainer MVCOContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("MVCO", MVCOContext);
                _UnityConfigSection.Configure(MVCOContext, "MVCO");
                //FIN


            }

            // Handled after the "unity" section and independently of it; its child names
            // (SiComContextD, T, Q, P) differ from all other keys, so adding them never collides.
            _DataBaseMainUnitySection = (UnityConfigurationSection)System.Configuration.ConfigurationManager.GetSection("DataBaseMainUnity");
            if (_DataBaseMainUnitySection != null)
            {
                // A new root is always built for this section, even when "RootContext" already
                // exists, so the children below inherit from this root.
                IUnityContainer rootContext = new UnityContainer();
                // The guard keeps Dictionary.Add from throwing on a duplicate key. When the
                // "unity" section was present, this new root is configured and used as the
                // children's parent but is not itself reachable through Resolve("RootContext").
                if (!_ContainersDictionary.ContainsKey("RootContext"))
                    _ContainersDictionary.Add("RootContext", rootContext);
                // Configured from this section's own "RootContext" element, so the four children
                // see only registrations from "DataBaseMainUnity", not from the "unity" root.
                _DataBaseMainUnitySection.Configure(rootContext, "RootContext");

                // The four children differ only in name and in the container element they are
                // configured from; each one resolves independently with its own registrations.
                IUnityContainer SiComContextD = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SiComContextD", SiComContextD);
                _DataBaseMainUnitySection.Configure(SiComContextD, "SiComContextD");

                IUnityContainer SiComContextT = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SiComContextT", SiComContextT);
                _DataBaseMainUnitySection.Configure(SiComContextT, "SiComContextT");

                IUnityContainer SiComContextQ = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SiComContextQ", SiComContextQ);
                _DataBaseMainUnitySection.Configure(SiComContextQ, "SiComContextQ");

                IUnityContainer SiComContextP = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SiComContextP", SiComContextP);
                _DataBaseMainUnitySection.Configure(SiComContextP, "SiComContextP");
            }

            // Handled last, with the same root pattern as the main database section; the
            // registered "RootContext" belongs to whichever of the three sections was found first.
            _DataBaseEquipmentUnitySection = (UnityConfigurationSection)System.Configuration.ConfigurationManager.GetSection("DataBaseEquipmentUnity");
            if (_DataBaseEquipmentUnitySection != null)
            {
                IUnityContainer rootContext = new UnityContainer();
                // For example, with only this section present, its root becomes "RootContext".
                // With "unity" also present, the root stays unregistered and serves only as the
                // parent of the D-suffixed children.
                if (!_ContainersDictionary.ContainsKey("RootContext"))
                    _ContainersDictionary.Add("RootContext", rootContext);
                _DataBaseEquipmentUnitySection.Configure(rootContext, "RootContext");

                // The local names are reused from the "unity" block, but the dictionary keys and
                // container element names add a trailing D. This keeps every key unique across all
                // three sections.
                IUnityContainer SIAFContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIAFD", SIAFContext);
                _DataBaseEquipmentUnitySection.Configure(SIAFContext, "SIAFD");

                //INICIO SIAB
                IUnityContainer SIABContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIABD", SIABContext);
                _DataBaseEquipmentUnitySection.Configure(SIABContext, "SIABD");
                //FIN SIAB

                //INICIO SIAC
                IUnityContainer SIACContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIACD", SIACContext);
                _DataBaseEquipmentUnitySection.Configure(SIACContext, "SIACD");
                //FIN SIAC

                //INICIO SILA
                IUnityContainer SILAContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILAD", SILAContext);
                _DataBaseEquipmentUnitySection.Configure(SILAContext, "SILAD");
                //FIN SILA

                //INICIO SILB
                IUnityContainer SILBContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILBD", SILBContext);
                _DataBaseEquipmentUnitySection.Configure(SILBContext, "SILBD");
                //FIN SILB

                //INICIO SILC
                IUnityContainer SILCContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILCD", SILCContext);
                _DataBaseEquipmentUnitySection.Configure(SILCContext, "SILCD");
                //FIN SILC

                //INICIO SILG
                IUnityContainer SILGContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILGD", SILGContext);
                _DataBaseEquipmentUnitySection.Configure(SILGContext, "SILGD");
                //FIN SILG

                //INICIO SILV
                IUnityContainer SILVContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILVD", SILVContext);
                _DataBaseEquipmentUnitySection.Configure(SILVContext, "SILVD");
                //FIN SILV

                //INICIO SIUC
                IUnityContainer SIUCContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIUCD", SIUCContext);
                _DataBaseEquipmentUnitySection.Configure(SIUCContext, "SIUCD");
                //FIN SIUC

                //INICIO SILD
                IUnityContainer SILDContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILDD", SILDContext);
                _DataBaseEquipmentUnitySection.Configure(SILDContext, "SILDD");
                //FIN SILD

                //INICIO SIRB
                IUnityContainer SIRBContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIRBD", SIRBContext);
                _DataBaseEquipmentUnitySection.Configure(SIRBContext, "SIRBD");
                //FIN SIRB

                //INICIO SIRA
                IUnityContainer SIRAContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIRAD", SIRAContext);
                _DataBaseEquipmentUnitySection.Configure(SIRAContext, "SIRAD");
                //FIN SIRA

                //INICIO SIRC
                IUnityContainer SIRCContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SIRCD", SIRCContext);
                _DataBaseEquipmentUnitySection.Configure(SIRCContext, "SIRCD");
                //FIN SIRC

                //INICIO SILS
                IUnityContainer SILSContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SILSD", SILSContext);
                _DataBaseEquipmentUnitySection.Configure(SILSContext, "SILSD");
                //FIN SILS

                //INICIO  SDRC
                IUnityContainer SDRCContext = rootContext.CreateChildContainer();
                _ContainersDictionary.Add("SDRCD", SDRCContext);
                _DataBaseEquipmentUnitySection.Configure(SDRCContext, "SDRCD");
                //FIN SDRC
                //INICIO MVCO
                IUnityContainer MVCOContext = rootContext.CreateChildContainer();
                // The last child registered; after the constructor returns, the dictionary is only
                // read, never changed.
                _ContainersDictionary.Add("MVCOD", MVCOContext);
                _DataBaseEquipmentUnitySection.Configure(MVCOContext, "MVCOD");
                //FIN

            }
        }
    }
}
