using System;
using System.Linq;
using Dalnonia.SICom.Domain.Equipment.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Xunit;
namespace Engine.Tests {
public class Scratch {
  [Fact] public void S() {
    var l = IoCFactory.Resolve<IConfigurationAtomSubItemService>("SIAF").FindConfigurationAtomSubItemsByDefintionVersionSetId(1);
    var a = IoCFactory.Resolve<IConfigurationAtomService>("SIAF");
    Assert.True(false, "subitems " + l.Count + " nullparent " + l.Count(x => x.ConfigurationAtomItem == null));
  }
}}
