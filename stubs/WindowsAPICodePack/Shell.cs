// Replacement for the Windows API Code Pack's shell properties (Microsoft.WindowsAPICodePack.Shell), which
// need the Windows Shell. Only the media duration is offered; it is read from the file by TagLibSharp.
using System;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace Microsoft.WindowsAPICodePack.Shell
{
    public class ShellObject : IDisposable
    {
        public ShellProperties Properties { get; }

        ShellObject(string path)
        {
            Properties = new ShellProperties(path);
        }

        public static ShellObject FromParsingName(string parsingName) => new ShellObject(parsingName);

        public void Dispose() { }
    }

    public class ShellProperties
    {
        internal ShellProperties(string path) { System = new ShellSystemProperties(path); }

        public ShellSystemProperties System { get; }
    }

    public class ShellSystemProperties
    {
        internal ShellSystemProperties(string path) { Media = new ShellMediaProperties(path); }

        public ShellMediaProperties Media { get; }
    }

    public class ShellMediaProperties
    {
        internal ShellMediaProperties(string path) { Duration = new DurationProperty(path); }

        /// <summary>The play time in 100-ns units (a boxed ulong), or null when the file has none.</summary>
        public IShellProperty Duration { get; }

        class DurationProperty : IShellProperty
        {
            readonly string path;

            public DurationProperty(string path) { this.path = path; }

            public object ValueAsObject
            {
                get
                {
                    try
                    {
                        using (var file = TagLib.File.Create(path))
                        {
                            var ticks = file.Properties.Duration.Ticks;
                            return ticks > 0 ? (object)(ulong)ticks : null;
                        }
                    }
                    catch (Exception)
                    {
                        return null;
                    }
                }
            }
        }
    }
}

namespace Microsoft.WindowsAPICodePack.Shell.PropertySystem
{
    public interface IShellProperty
    {
        object ValueAsObject { get; }
    }
}
