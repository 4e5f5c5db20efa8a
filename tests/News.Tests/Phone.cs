using System;
using System.Diagnostics;
using System.IO;

// The tests wait on the app's one-second player ticks: one Device at a time keeps their timing.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace News.Tests
{
    /// <summary>
    /// Starts the Device (the same program as `dotnet run --project stubs/Device`) in its own
    /// process, types the commands and returns everything it printed.
    /// </summary>
    public static class Phone
    {
        /// <summary>What the Device printed from the last time it was given this command on.</summary>
        public static string After(string output, string command) => output.Substring(output.LastIndexOf("> " + command));

        public static string Run(string options, params string[] commands)
        {
            var device = Path.Combine(AppContext.BaseDirectory, "Device.dll");
            var start = new ProcessStartInfo("dotnet", $"\"{device}\" {options}")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = AppContext.BaseDirectory,
            };
            using var process = Process.Start(start);
            var error = process.StandardError.ReadToEndAsync();
            var output = process.StandardOutput.ReadToEndAsync();
            foreach (var command in commands)
                process.StandardInput.WriteLine(command);
            process.StandardInput.WriteLine("quit");
            process.StandardInput.Close();
            if (!process.WaitForExit(120_000))
            {
                process.Kill(true);
                throw new TimeoutException("the Device did not quit");
            }
            return output.Result + error.Result;
        }
    }
}
