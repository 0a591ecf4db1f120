using System;
using Dalnonia.SICom.App.Engine.Services;
using Dalnonia.SICom.Infrastructure.CrossCutting.IoC;
using Xunit;
namespace Engine.Tests {
public class Scratch {
  [Fact] public void S() {
    try { bool has; var s = IoCFactory.Resolve<IEquipmentService>("SIAF");
      var v = s.FindFirmwareVectors("SIAF"); Console.WriteLine("vectors " + v.Count);
      var x = s.FindProductionEquipmentVersion("SIAF","A1","1.00","1.00","0", out has); Console.WriteLine("v " + (x==null) + has);
    } catch (Exception e) { var m = ""; for (var q = e; q != null; q = q.InnerException) m += q.GetType().Name + ": " + q.Message + "\n" + q.StackTrace + "\n"; Assert.True(false, m); }
  }
}}
