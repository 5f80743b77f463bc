using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[assembly: AssemblyTitle("Twitteroo")]
[assembly: AssemblyDescription("A desktop client for Twitter")]
[assembly: AssemblyCompany("ObraRo")]
[assembly: AssemblyProduct("Twitteroo")]
[assembly: AssemblyCopyright("Copyright © ObraRo")]
[assembly: ComVisible(false)]
[assembly: AssemblyVersion("1.0.0.0")]
[assembly: AssemblyFileVersion("1.0.0.0")]
[assembly: InternalsVisibleTo("Twitteroo.Tests")]
