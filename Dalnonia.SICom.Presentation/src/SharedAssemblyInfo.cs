using System;
using System.Reflection;

[assembly: System.Reflection.AssemblyCompany("DALNONIA ELECTRÓNICA, S.A.")]
[assembly: System.Reflection.AssemblyProduct("SICom")]
[assembly: System.Reflection.AssemblyCopyright("Copyright © Dalnonia 2022")]
[assembly: System.Reflection.AssemblyTrademark("")]
[assembly: System.Reflection.AssemblyCulture("")]
[assembly: System.Runtime.InteropServices.ComVisible(true)]
[assembly: System.CLSCompliant(true)]

[assembly: System.Reflection.AssemblyVersion("2.0.2329.15")]
[assembly: System.Reflection.AssemblyFileVersion("2.0.2329.15")]
