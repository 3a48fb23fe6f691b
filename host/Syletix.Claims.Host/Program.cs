using System;
using System.IO;
using System.Threading.Tasks;

namespace Syletix.Claims.Host
{
    /// <summary>
    /// Console start: dotnet run --project host/Syletix.Claims.Host -- --api URL [--data FOLDER]
    /// </summary>
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var api = Option(args, "--api");
            var data = Option(args, "--data") ?? Path.Combine(Path.GetTempPath(), "syletix-claims-host");

            HostSetup.Start(data, api);
            var console = new HostConsole(Console.Out);
            console.Show();

            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    await console.Execute(line);
                }
                catch (Exception e)
                {
                    Console.WriteLine($"error: {e.Message}");
                }
            }
        }

        private static string Option(string[] args, string name)
        {
            var index = Array.IndexOf(args, name);
            return index >= 0 && index + 1 < args.Length ? args[index + 1] : null;
        }
    }
}
