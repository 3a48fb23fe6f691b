using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Acr.UserDialogs;
using ClaimsApi;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting.Server;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.Extensions.DependencyInjection;
using MvvmCross.ViewModels;
using Syletix.Claims.Core.Infrastructure.ViewModels.WorkRequest.List;
using Syletix.Claims.Host;
using Xamarin.Essentials;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Syletix.Claims.Tests
{
    /// <summary>
    /// Each test gets its own claims server on a loopback port and its own data folder, and starts
    /// the app through the host's setup, driving it with the host's typed lines.
    /// </summary>
    public abstract class HostTest : IAsyncLifetime
    {
        private readonly StringWriter _output = new StringWriter();
        private readonly string _dataFolder = Path.Combine(Path.GetTempPath(), "syletix-tests", Guid.NewGuid().ToString("N"));

        protected WebApplication Server { get; private set; }
        protected string ApiUrl { get; private set; }
        protected HostConsole Console { get; private set; }

        /// <summary>Answers to dialog questions, in order; none left answers as end of input.</summary>
        protected Queue<string> Answers { get; } = new Queue<string>();

        protected Store Store => Server.Services.GetRequiredService<Store>();

        /// <summary>Everything printed since the last call.</summary>
        protected string TakeOutput()
        {
            lock (_output)
            {
                var text = _output.ToString();
                _output.GetStringBuilder().Clear();
                return text;
            }
        }

        public virtual async Task InitializeAsync()
        {
            await StartServer();
            Connectivity.NetworkAccess = NetworkAccess.Internet;
            UserDialogs.Instance = new ConsoleUserDialogs
            {
                Output = TextWriter.Synchronized(_output),
                Answer = question => Answers.Count > 0 ? Answers.Dequeue() : null
            };
            StartApp();
        }

        protected async Task StartServer()
        {
            Server = ClaimsServer.Create(new[] { "--urls", "http://127.0.0.1:0" });
            await Server.StartAsync();
            ApiUrl = Server.Services.GetRequiredService<IServer>().Features.Get<IServerAddressesFeature>().Addresses.First();
        }

        /// <summary>Starts (or restarts) the app on the same data folder.</summary>
        protected void StartApp()
        {
            StopTimers();
            HostSetup.Start(_dataFolder, ApiUrl);
            Console = new HostConsole(TextWriter.Synchronized(_output));
        }

        protected async Task Run(params string[] lines)
        {
            foreach (var line in lines)
                await Console.Execute(line);
        }

        protected T Current<T>() where T : class, IMvxViewModel => Console.Current as T;

        /// <summary>First run, then sign-in as the given user; ends on MainViewModel.</summary>
        protected async Task SignIn(string username = "admin", string password = "admin123")
        {
            await Run("run GoToNextStep", $"set Username {username}", $"set Password {password}", "run Login");
        }

        /// <summary>Brings the last open screen of type T to the front; returns it.</summary>
        protected async Task<T> Use<T>() where T : class, IMvxViewModel
        {
            await Run($"use {HostSetup.Navigation.OpenViewModels.ToList().FindLastIndex(vm => vm is T)}");
            return Current<T>();
        }

        /// <summary>Signs in, goes home, waits for the first synchronisation and opens the five list tabs; returns the tab the root chose.</summary>
        protected async Task<int> OpenLists(string username = "admin", string password = "admin123")
        {
            await SignIn(username, password);
            await Run("run NavigateToHomeCommand");
            await WaitFor(() => new[] { "WorkRequestService", "CategoryService", "AssetService", "FieldConfigurationService", "ParameterService", "WorkRequestAccordanceConfigurationService" }.All(Preferences.ContainsKey));
            var tab = -1;
            await Current<WorkRequestListRootViewModel>().ShowInitialViewModelsCommand.ExecuteAsync(i => tab = i);
            await WaitFor(() => HostSetup.Navigation.OpenViewModels.OfType<WorkRequestBaseListViewModel>().All(l => l.Items != null && l.User != null));
            return tab;
        }

        protected static async Task WaitFor(Func<bool> condition, int seconds = 20)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    throw new TimeoutException("condition not met");
                await Task.Delay(50);
            }
        }

        /// <summary>The list screens' one-minute timers are static: stop them between tests.</summary>
        private static void StopTimers()
        {
            foreach (var type in typeof(Syletix.Claims.Core.App).Assembly.GetTypes())
            {
                var timer = type.GetProperty("_syncTimer", BindingFlags.NonPublic | BindingFlags.Static);
                (timer?.GetValue(null) as Timer)?.Dispose();
                timer?.SetValue(null, null);
            }
        }

        public virtual async Task DisposeAsync()
        {
            StopTimers();
            await Server.StopAsync();
            await Server.DisposeAsync();
            try { Directory.Delete(_dataFolder, true); } catch (IOException) { }
        }
    }
}
