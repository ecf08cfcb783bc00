// Stand-in for the maker's update service (BJ.Utilidades.Update), which cannot be had here.
// There is no update server: a check always reports that no update is available.
using System;
using System.Threading;

namespace BJ.Utilidades
{
    public delegate void CheckUpdateAvailableAsyncCompletedEventHandler(bool updateAvailable);

    public class Update
    {
        private readonly string id, name, version;

        public event CheckUpdateAvailableAsyncCompletedEventHandler CheckUpdateAvailableAsyncCompleted;

        public Update(string id, string name, string version)
        {
            this.id = id;
            this.name = name;
            this.version = version;
        }

        public void CheckUpdateAvailableAsync()
        {
            Console.WriteLine("Update: check for " + id + " " + version + " (no update server: none available)");
            // Reported on the caller's context, as an asynchronous call of a form expects.
            SynchronizationContext context = SynchronizationContext.Current ?? new SynchronizationContext();
            context.Post(o => CheckUpdateAvailableAsyncCompleted?.Invoke(false), null);
        }

        public void LaunchUpdater()
        {
            Console.WriteLine("Update: launch updater for " + name + " " + version);
        }
    }
}
