using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Microsoft.Win32;
using Sony.PELVOVAN.Utility.VSM;
using Xunit;

// The registry and the environment are shared by every test.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace VSM.Tests
{
    /// <summary>
    /// Starts each test on a machine that supports nothing and has no tools: a registry of its own
    /// under MONO_REGISTRY_PATH, no stand-in settings, and an empty tools folder.
    /// </summary>
    public abstract class MachineTest
    {
        protected const string VsmKey = @"SOFTWARE\Sony Corporation\VSM";
        protected const string RicohKey = @"SOFTWARE\Sony Corporation\Peripheral Device & Storage Media Restriction Setting Utility";
        protected static readonly string Root = Path.Combine(Path.GetTempPath(), "vsm-tests-" + Process.GetCurrentProcess().Id);
        private static readonly string Tools = Path.Combine(Root, "tools");

        static MachineTest()
        {
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Root, "registry"));
        }

        protected MachineTest()
        {
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Sony Corporation", false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SYSTEM\CurrentControlSet\Control\StorageDevicePolicies", false);
            foreach (DictionaryEntry variable in Environment.GetEnvironmentVariables())
            {
                string name = (string)variable.Key;
                if (name.StartsWith("VNVS_") || name.StartsWith("RICOH_"))
                    Environment.SetEnvironmentVariable(name, null);
            }
            if (Directory.Exists(Tools))
                Directory.Delete(Tools, true);
            Directory.CreateDirectory(Tools);
            Environment.SetEnvironmentVariable("RUNDLL32_LOG", Path.Combine(Tools, "rundll32.log"));
            StringTable.LoadStringResource();
        }

        protected static void Set(string key, string name, object value)
        {
            using (RegistryKey myKey = Registry.LocalMachine.CreateSubKey(key))
                myKey.SetValue(name, value);
        }

        protected static void Support(params string[] functions)
        {
            foreach (string function in functions)
                Set(VsmKey, function, 1);
        }

        protected static void Native(string variable, int value)
        {
            Environment.SetEnvironmentVariable(variable, value.ToString());
        }

        /// <summary>
        /// An executable script in the tools folder that records its start in name.log.
        /// </summary>
        protected static string Tool(string name)
        {
            string path = Path.Combine(Tools, name);
            File.WriteAllText(path, "#!/bin/sh\necho started >> \"$0.log\"\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        /// <summary>
        /// What a started tool (or the rundll32 stand-in) wrote, waiting up to ten seconds for it.
        /// </summary>
        protected static string Started(string name)
        {
            string log = Path.Combine(Tools, name + ".log");
            for (int i = 0; i < 100 && !File.Exists(log); i++)
                Thread.Sleep(100);
            return File.Exists(log) ? File.ReadAllText(log) : "";
        }
    }
}
