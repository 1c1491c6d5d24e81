/*
 * Builds each TaskMgr on a config folder private to this process, and stops tests from running in
 * parallel, since they share that folder, the environment and the serial link.
 */
using System;
using System.IO;
using PELRETO;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PELRETO.Tests
{
    /// <summary>
    /// A TaskMgr on the shipped DadrLUL.dat, with its settings in a scratch config folder.
    /// </summary>
    static class TestTask
    {
        public static readonly string ConfigHome = Path.Combine(Path.GetTempPath(), "pelreto-tests-" + System.Diagnostics.Process.GetCurrentProcess().Id);

        public static TaskMgr Create(int maxConnect = 1)
        {
            // XDG_CONFIG_HOME points the settings at ConfigHome; it is set on every call, before
            // the TaskMgr is made.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", ConfigHome);
            string datDir = Path.Combine(ConfigHome, "EXAMPLE DEVICES", "TELRELOR-LUL101J_V101");
            Directory.CreateDirectory(datDir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DadrLUL.dat"), Path.Combine(datDir, "DadrLUL.dat"), true);
            TaskMgr task = new TaskMgr();
            // MaxConnect is set before CreateDictionary builds the dictionaries.
            task.SystemXML.Parameter.MaxConnect = maxConnect;
            task.CreateDictionary();
            return task;
        }

        public static string Key(int nCom)
        {
            return Common.GetDicKey((ushort)nCom);
        }
    }
}
