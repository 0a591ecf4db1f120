// Stand-in for Microsoft.Practices.Unity.Configuration.UnityConfigurationSection, the XML
// configuration section of the Unity container (not served for Unity 5). It reads the part of the
// "unity" section that SICom's App.config uses:
//   <unity>
//     <container name="...">
//       <register type="Interface, Assembly" mapTo="Class, Assembly">
//         <lifetime type="perthread" />   (optional; without it, transient)
//         <constructor><param name="..." value="..." /></constructor>      (optional)
//       </register>
//     </container>
//   </unity>
// Type names are assembly-qualified and resolved with Type.GetType.
using System;
using System.ComponentModel;
using System.Configuration;
using System.Linq;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using Unity;
using Unity.Injection;
using Unity.Lifetime;

namespace Microsoft.Practices.Unity.Configuration
{
    public class UnityConfigurationSection : ConfigurationSection
    {
        private XElement _Section;

        /// <summary>
        /// Keeps the raw section; the elements are only interpreted by Configure.
        /// </summary>
        protected override void DeserializeSection(XmlReader reader)
        {
            _Section = XElement.Load(reader);
        }

        /// <summary>
        /// Registers every register element of the container element called name in the given
        /// container. As in Unity, a name with no container element throws ArgumentException.
        /// </summary>
        public void Configure(IUnityContainer container, string name)
        {
            XElement containerElement = _Section.Elements("container")
                .FirstOrDefault(x => ((string)x.Attribute("name") ?? "") == (name ?? ""));
            if (containerElement == null)
            {
                throw new ArgumentException("The container named \"" + name + "\" is not defined in this configuration section.", "name");
            }

            foreach (XElement register in containerElement.Elements("register"))
            {
                Type from = GetType(register, "type");
                Type to = GetType(register, "mapTo");

                InjectionMember[] members = new InjectionMember[0];
                XElement constructor = register.Element("constructor");
                if (constructor != null)
                {
                    members = new InjectionMember[] { new InjectionConstructor(GetConstructorValues(to, constructor.Elements("param").ToList())) };
                }

                container.RegisterType(from, to, null, GetLifetime(register.Element("lifetime")), members);
            }
        }

        private static Type GetType(XElement element, string attribute)
        {
            string typeName = (string)element.Attribute(attribute);
            Type type = Type.GetType(typeName ?? "", false);
            if (type == null)
            {
                throw new ConfigurationErrorsException("The type name \"" + typeName + "\" could not be resolved.");
            }
            return type;
        }

        /// <summary>
        /// Picks the constructor whose parameter names are the param names, in order, and
        /// converts each value to its parameter's type.
        /// </summary>
        private static object[] GetConstructorValues(Type type, System.Collections.Generic.List<XElement> parameters)
        {
            ConstructorInfo constructor = type.GetConstructors().FirstOrDefault(c =>
                c.GetParameters().Select(p => p.Name).SequenceEqual(parameters.Select(p => (string)p.Attribute("name"))));
            if (constructor == null)
            {
                throw new ConfigurationErrorsException("The type " + type.FullName + " has no constructor with the configured parameters.");
            }

            ParameterInfo[] constructorParameters = constructor.GetParameters();
            object[] values = new object[constructorParameters.Length];
            for (int i = 0; i < constructorParameters.Length; i++)
            {
                values[i] = TypeDescriptor.GetConverter(constructorParameters[i].ParameterType)
                    .ConvertFromInvariantString((string)parameters[i].Attribute("value"));
            }
            return values;
        }

        private static ITypeLifetimeManager GetLifetime(XElement lifetime)
        {
            switch (lifetime == null ? "" : ((string)lifetime.Attribute("type") ?? "").ToLowerInvariant())
            {
                case "perthread":
                    return new PerThreadLifetimeManager();
                default:
                    return new TransientLifetimeManager();
            }
        }
    }
}
