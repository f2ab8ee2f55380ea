/*
 * Before any test runs, a module initializer points the app's settings at a temp file with a fresh
 * GUID in its name. Tests run one at a time, so they never share that file or the app's state at
 * once.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Calvavik.Tiltak.Tests
{
    internal static class TestSetup
    {
        /// <summary>The app's settings file for this test run, fresh each run.</summary>
        public static readonly string SettingsFile = Path.Combine(Path.GetTempPath(), "calvavik-tests-" + Guid.NewGuid().ToString("N") + ".json");

        [ModuleInitializer]
        internal static void Init()
        {
            Environment.SetEnvironmentVariable("CALVAVIK_SETTINGS", SettingsFile);
        }
    }
}
