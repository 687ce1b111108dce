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
        static WindowsStandInTests()
        {
            // The test host has no entry assembly, which the single-instance checks name; running an
            // empty program in this domain gives it one, as a started program has.
            if (Assembly.GetEntryAssembly() != null) return;
            string dir = Path.Combine(Path.GetTempPath(), "entry-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            AssemblyBuilder asm = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("SingletonProbe"), AssemblyBuilderAccess.Save, dir);
            TypeBuilder type = asm.DefineDynamicModule("SingletonProbe", "SingletonProbe.exe").DefineType("Program");
            MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), Type.EmptyTypes);
            main.GetILGenerator().Emit(OpCodes.Ret);
            type.CreateType();
            asm.SetEntryPoint(main);
            asm.Save("SingletonProbe.exe");
            AppDomain.CurrentDomain.ExecuteAssembly(Path.Combine(dir, "SingletonProbe.exe"));
        }

        [Fact]
        public void SingleInstanceChecksRefuseASecondRun()
        {
            Ui.Run(() =>
            {
                IntPtr first = Nofify.CheckSingleton();
                Assert.NotEqual(IntPtr.Zero, first);
                IntPtr second = new IntPtr(-1);
                Assert.Contains("already running", Ui.MessageOf(() => second = Nofify.CheckSingleton()));
                Assert.Equal(IntPtr.Zero, second);
                bool hasRun = false;
                Ui.MessageOf(() => hasRun = Nofify.ApplicationHasRun());
                Assert.True(hasRun);
                Nofify.CloseHandle(first);
                IntPtr again = Nofify.CheckSingleton();
                Assert.NotEqual(IntPtr.Zero, again);
                Nofify.CloseHandle(again);

                Assert.False(Nofify.HasRun());
                Assert.Contains("程序已经运行", Ui.MessageOf(() => hasRun = Nofify.HasRun()));
                Assert.True(hasRun);
            });
        }

        [Fact]
        public void OpenFolderHandsAnExistingFolderToTheShell()
        {
            RecordingShowInfo shown = new RecordingShowInfo();
            FileBase.MsgShow = shown;
            string folder = Path.Combine(Path.GetTempPath(), "open-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string log = "/tmp/shell-stub.log";
            Assert.True(FileBase.OpenFolder(Path.Combine(folder, "report.csv")));
            Ui.WaitFor(() => File.Exists(log) && File.ReadAllText(log).Contains("explorer.exe " + folder));
            Assert.Contains("explorer.exe " + folder, File.ReadAllText(log));
            Assert.False(FileBase.OpenFolder(folder + "-missing"));
            Assert.Equal(new[] { "alarm:系统不存在该路径!" }, shown.Reports);
        }
    }
}
