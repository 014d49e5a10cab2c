/*
 * Runs devices.sh with start once before the tests of the "devices" collection and with stop once
 * after them, as an xUnit collection fixture. The assembly attribute turns off parallel runs, so
 * no two tests use the shared devices or static state at once.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace HfcSuite.Tests
{
    /// <summary>Starts the device stand-ins of stubs/device for the tests that talk to them, and stops them after.</summary>
    public class Devices : IDisposable
    {
        /// <summary>
        /// Found once, on first use of the type; LogDatabaseTests also uses it to find the shipped
        /// database.
        /// </summary>
        public static readonly string Root = FindRoot();

        public Devices() { Run("start"); }

        public void Dispose() { Run("stop"); }

        private static void Run(string verb)
        {
            Process p = Process.Start(new ProcessStartInfo("/bin/sh", Path.Combine(Root, "stubs/device/devices.sh") + " " + verb) { UseShellExecute = false });
            // Blocks until the script returns.
            p.WaitForExit();
        }

        private static string FindRoot()
        {
            // Climbs parent directories until one holds HfcSuite.sln; past the filesystem root
            // GetDirectoryName yields null and Path.Combine throws.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "HfcSuite.sln"))) dir = Path.GetDirectoryName(dir);
            return dir;
        }
    }

    [CollectionDefinition("devices")]
    public class DevicesCollection : ICollectionFixture<Devices> { }
}
