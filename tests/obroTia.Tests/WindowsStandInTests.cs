/*
 * Checks that the single-instance checks and OpenFolder reach the Windows calls under test. A
 * static constructor first gives the test domain an entry assembly by running a program built with
 * EmitProgram. Each test body runs through Ui.Run on its own STA thread, and Ui.MessageOf catches
 * and closes the message boxes the checks raise. The folder test swaps the static FileBase.MsgShow
 * for a recorder, so the class sits in the "MsgShow" collection with other users of that field.
 */
using System;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using Tests;
using Xunit;

namespace obroTia.Tests
{
    /// <summary>The Windows calls through the stand-ins in stubs/win32 and stubs/shell (PATH from the README's test command).</summary>
    [Collection("MsgShow")]
    public class WindowsStandInTests
    {
        /// <summary>
        /// Runs once before the first test; if an entry assembly already exists, nothing is
        /// emitted.
        /// </summary>
        static WindowsStandInTests()
        {
            // The test host has no entry assembly, which the single-instance checks name; running an
            // empty program in this domain gives it one, as a started program has.
            if (Assembly.GetEntryAssembly() != null) return;
            string dir = Path.Combine(Path.GetTempPath(), "entry-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            AppDomain.CurrentDomain.ExecuteAssembly(EmitProgram(dir, "SingletonProbe", typeof(void), il => il.Emit(OpCodes.Ret)));
        }

        /// <summary>Saves a program into dir whose Main is written by body; gives the program's path.</summary>
        internal static string EmitProgram(string dir, string name, Type returns, Action<ILGenerator> body)
        {
            // Save access with dir makes asm.Save write the executable into that folder.
            AssemblyBuilder asm = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName(name), AssemblyBuilderAccess.Save, dir);
            TypeBuilder type = asm.DefineDynamicModule(name, name + ".exe").DefineType("Program");
            MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, returns, Type.EmptyTypes);
            body(main.GetILGenerator());
            // The type must be created before the entry point is set and the assembly is saved.
            type.CreateType();
            asm.SetEntryPoint(main);
            asm.Save(name + ".exe");
            return Path.Combine(dir, name + ".exe");
        }

        [Fact]
        public void SingleInstanceChecksRefuseASecondRun()
        {
            Ui.Run(() =>
            {
                IntPtr first = Nofify.CheckSingleton();
                Assert.NotEqual(IntPtr.Zero, first);
                // Starts at -1, not zero, so the later Equal check proves the refused call really
                // assigned IntPtr.Zero.
                IntPtr second = new IntPtr(-1);
                Assert.Contains("already running", Ui.MessageOf(() => second = Nofify.CheckSingleton()));
                Assert.Equal(IntPtr.Zero, second);
                bool hasRun = false;
                Ui.MessageOf(() => hasRun = Nofify.ApplicationHasRun());
                Assert.True(hasRun);
                // Closing the first handle frees the name, so the next check succeeds again.
                Nofify.CloseHandle(first);
                IntPtr again = Nofify.CheckSingleton();
                Assert.NotEqual(IntPtr.Zero, again);
                Nofify.CloseHandle(again);

                // The first run keeps its mutex after the collector has run.
                Thread firstRun = new Thread(() => hasRun = Nofify.HasRun());
                firstRun.Start();
                firstRun.Join();
                Assert.False(hasRun);
                // Collecting here shows that the mutex taken by the first HasRun is still held,
                // since the next HasRun reports the program as running.
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Assert.Contains("程序已经运行", Ui.MessageOf(() => hasRun = Nofify.HasRun()));
                Assert.True(hasRun);
            });
        }

        [Fact]
        public void OpenFolderHandsAnExistingFolderToTheShell()
        {
            RecordingShowInfo shown = new RecordingShowInfo();
            // MsgShow is static, so it collects the reports of every FileBase call made after this
            // line.
            FileBase.MsgShow = shown;
            string folder = Path.Combine(Path.GetTempPath(), "open-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string log = "/tmp/shell-stub.log";
            // Given a file path, OpenFolder passes the file's folder to explorer.exe.
            Assert.True(FileBase.OpenFolder(Path.Combine(folder, "report.csv")));
            // The log line can appear after the call returns, so the test waits up to five
            // seconds.
            Ui.WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("explorer.exe " + folder));
            Assert.Contains("explorer.exe " + folder, File.ReadAllText(log));
            Assert.False(FileBase.OpenFolder(folder + "-missing"));
            // Only the missing folder produces a report, as a single alarm.
            Assert.Equal(new[] { "alarm:系统不存在该路径!" }, shown.Reports);
        }
    }
}
