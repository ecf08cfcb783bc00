using System.Reflection;
using System.Runtime.CompilerServices;

// Build and revision are the build's date and time: Program.Version reads them back as a date.
[assembly: AssemblyVersion("1.7.*")]
[assembly: InternalsVisibleTo("Perseo.Tests")]
