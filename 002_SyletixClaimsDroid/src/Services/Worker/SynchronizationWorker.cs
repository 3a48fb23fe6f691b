using Android.Content;
using AndroidX.Work;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using MvvmCross.Platforms.Android.Core;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Syletix.Claims.Droid.Services.Worker
{
    public class SynchronizationWorker : AndroidX.Work.Worker
    {
        private const string UniqueId = "SynchronizationWorker";

        public SynchronizationWorker(Context context, WorkerParameters parameters) : base(context, parameters)
        {
        }

        public override ListenableWorker.Result DoWork()
        {
            // A worker can start when no UI has run, so MvvmCross setup must be done before IoC
            // lookups.
            var setupSingleton = MvxAndroidSetupSingleton.EnsureSingletonAvailable(ApplicationContext);
            setupSingleton.EnsureInitialized();

            var task = Task.Run(async () =>
            {
                // The sync result is ignored and Success is always returned. A thrown exception
                // comes out of WaitAll as AggregateException and fails this run.
                return await MvvmCross.Mvx.IoCProvider.Resolve<ISynchronizationService>().Synchronize(true, null);
            });

            Task.WaitAll(task);

            return ListenableWorker.Result.InvokeSuccess();
        }

        public static void Schedule()
        {
            var constraints = new Constraints.Builder()
            .SetRequiredNetworkType(NetworkType.Connected)
            .SetRequiresBatteryNotLow(false)
            .SetRequiresCharging(false)
            .SetRequiresDeviceIdle(false)
            .Build();

            // Runs every 30 minutes with a 5-minute flex window, so a run falls in the last 5
            // minutes of each period. This needs the network, and has no battery, charging or idle
            // conditions.
            var task = new PeriodicWorkRequest.Builder(typeof(SynchronizationWorker), TimeSpan.FromMinutes(Core.Constants.SynchronizationInterval), TimeSpan.FromMinutes(Core.Constants.SynchronizationFlexInterval)) // 15 minutes is a minimum period
            .SetInitialDelay(30, Java.Util.Concurrent.TimeUnit.Minutes)
            .SetConstraints(constraints)
            .SetBackoffCriteria(BackoffPolicy.Exponential, 1, Java.Util.Concurrent.TimeUnit.Minutes)
            .Build();

            WorkManager
               .GetInstance(Platform.AppContext)
               .EnqueueUniquePeriodicWork(UniqueId, ExistingPeriodicWorkPolicy.Replace, task as PeriodicWorkRequest);
        }
    }
}
