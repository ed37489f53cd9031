using System.Reflection;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Citavi Setup")]
[assembly: AssemblyCompany("ZenlaNia Software")]
[assembly: AssemblyProduct("Citavi")]
[assembly: AssemblyVersion("3.0.0.0")]
[assembly: ComVisible(false)]
