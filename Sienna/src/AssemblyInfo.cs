using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: AssemblyTitle("Sienna")]
[assembly: AssemblyCompany("Velvedor")]
[assembly: AssemblyProduct("Sienna")]
[assembly: AssemblyVersion("5.0.0.0")]
[assembly: InternalsVisibleTo("Sienna.Tests")]
