/*
 * Tests user levels, passwords and the saved user list of the single UserPermission instance, and
 * how myForm uses that instance. All tests share the instance, so every user name gets a random
 * suffix to keep the tests apart. A second instance over its own saved file is made through the
 * non-public constructor to watch the level event. The run with no active user happens inside an
 * emitted program started with mono. myForm is checked for its show event, its active-user data
 * and the bounds it restores for a form of the same Name.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using Tests;
using Xunit;
using Level = obroTia.UserPermission.userLeveEnum;

namespace obroTia.Tests
{
    /// <summary>UserPermission is one instance per process; myForm reports its active user.</summary>
    public class UserTests
    {
        /// <summary>
        /// The shared instance saves its user dictionary to this file, as the read at the end of
        /// the first test shows. The static constructor deletes the file once, before the class is
        /// first used.
        /// </summary>
        static readonly string File_ = AppDomain.CurrentDomain.BaseDirectory + "autoPPGPWD";

        static UserTests()
        {
            File.Delete(File_);
        }

        readonly UserPermission users = UserPermission.getInstance();
        readonly string id = Guid.NewGuid().ToString("N").Substring(0, 6);

        [Fact]
        public void LevelsRuleWhoMayDeleteAndUpdate()
        {
            string su = "su" + id, ad = "ad" + id, op = "op" + id;
            users.addUser(su, Level.超级管理员, "super1");
            users.addUser(ad, Level.管理员, "admin1");
            users.addUser(op, Level.操作员, "oper01");
            List<Level> raised = new List<Level>();
            Action<Level> h = l => raised.Add(l);
            users.levelUpdateEvent += h;
            // setActiveUser raises levelUpdateEvent once, with the new user's level.
            users.setActiveUser(op);
            users.levelUpdateEvent -= h;
            Assert.Equal(Level.操作员, Assert.Single(raised));
            Assert.True(users.isOP);
            Assert.True(users.verifyUserPWD(ad, "admin1"));
            Assert.False(users.verifyUserPWD(ad, "admin2"));

            // An operator may not delete users or change another user. When changing itself, it
            // must give the right old password and a new password that differs from it.
            Assert.Throws<ArgumentException>(() => users.delUser(ad));
            Assert.Throws<ArgumentException>(() => users.updateUserInfo(ad, "newpwd1", "", Level.操作员.ToString()));
            Assert.Throws<ArgumentException>(() => users.updateUserInfo(op, "newpwd1", "wrong1", Level.操作员.ToString()));
            Assert.Throws<ArgumentException>(() => users.updateUserInfo(op, "oper01", "oper01", Level.操作员.ToString()));
            users.updateUserInfo(op, "newpwd1", "oper01", Level.操作员.ToString());
            Assert.True(users.verifyUserPWD(op, "newpwd1"));

            users.setActiveUser(su);
            // Comparisons give 1 when the first level is higher and -1 when it is lower.
            Assert.Equal(1, users.checkTwoUserLevel(su, ad));
            Assert.Equal(-1, users.checkTwoLevel(Level.操作员.ToString(), Level.管理员.ToString()));
            // Even the active 超级管理员 cannot set a five-character password or raise anyone to 超级管理员.
            // It can, however, change a level without giving the old password.
            Assert.Throws<ArgumentException>(() => users.updateUserInfo(op, "short", "", Level.管理员.ToString()));
            Assert.Throws<ArgumentException>(() => users.updateUserInfo(op, "newpwd2", "", Level.超级管理员.ToString()));
            users.updateUserInfo(op, "newpwd2", "", Level.管理员.ToString());
            Assert.Equal(Level.管理员, users.getUserLevel(op));
            users.delUser(ad);
            Assert.False(users.userIsExits(ad));

            // The saved file reflects the current state: su is marked active and the deleted user
            // is gone.
            var saved = (Dictionary<string, UserPermission.userinfo>)Serialize.FileDeSerialize(File_);
            Assert.True(saved[su].isActive);
            Assert.False(saved.ContainsKey(ad));
        }

        /// <summary>A new instance over a saved user list; its watcher thread reports the active user's level to a new subscriber.</summary>
        public static List<Level> WatchLevel(bool active)
        {
            string name = "users" + Guid.NewGuid().ToString("N");
            Serialize.FileSerialize(AppDomain.CurrentDomain.BaseDirectory + name, new Dictionary<string, UserPermission.userinfo>
            {
                { "ann", new UserPermission.userinfo { userLevel = Level.管理员, isActive = active, password = "pass01" } }
            });
            // The new file's name goes to the non-public constructor, so this instance works from
            // the dictionary just written.
            UserPermission saved = (UserPermission)Activator.CreateInstance(typeof(UserPermission), BindingFlags.NonPublic | BindingFlags.Instance, null, new object[] { name }, null);
            List<Level> raised = new List<Level>();
            saved.levelUpdateEvent += l => raised.Add(l);
            // Waits one second for the watcher thread to raise the event to the new subscriber.
            Thread.Sleep(1000);
            return raised;
        }

        /// <summary>Without an active user, WatchLevel runs in a program of its own (exit code: levels raised): the
        /// test host keeps an exception on another thread from ending it, a started program does not.</summary>
        [Fact]
        public void LevelWatcherReportsActiveUserAndNothingWithoutOne()
        {
            Assert.Equal(Level.管理员, Assert.Single(WatchLevel(true)));
            string probe = WindowsStandInTests.EmitProgram(AppDomain.CurrentDomain.BaseDirectory, "WatchProbe" + id, typeof(int), il =>
            {
                // Pushes false as the active flag. The returned list's Count then becomes the exit
                // code, so an exit code of 0 means no level was raised.
                il.Emit(OpCodes.Ldc_I4_0);
                il.Emit(OpCodes.Call, typeof(UserTests).GetMethod("WatchLevel"));
                il.Emit(OpCodes.Callvirt, typeof(List<Level>).GetProperty("Count").GetGetMethod());
                il.Emit(OpCodes.Ret);
            });
            Process run = Process.Start(new ProcessStartInfo("mono", probe) { UseShellExecute = false, RedirectStandardError = true });
            // Standard error is read to the end before waiting, and it becomes the assertion
            // message if the exit code is not 0.
            string error = run.StandardError.ReadToEnd();
            run.WaitForExit();
            Assert.True(run.ExitCode == 0, error);
        }

        [Fact]
        public void MyFormRemembersBoundsAndReportsActiveUser()
        {
            string name = "form" + id;
            users.addUser(name, Level.管理员, "pass01");
            users.setActiveUser(name);
            Ui.Run(() =>
            {
                // A Manual start position keeps Windows Forms from placing the form itself, so the
                // restored location can be compared.
                using (myForm f = new myForm { Name = name, myFormName = "nav", StartPosition = FormStartPosition.Manual })
                {
                    string shown = null;
                    f.showMeEvent += n => shown = n;
                    f.showMe();
                    Assert.Equal("nav", shown);
                    // The tuple holds the active user's name, its level as text and its password.
                    Assert.Equal(Tuple.Create(name, Level.管理员.ToString(), "pass01"), f.getActiveUserInfo());
                    f.Show();
                    f.Bounds = new Rectangle(40, 50, 320, 240);
                    f.Close();
                }
                using (myForm g = new myForm { Name = name, StartPosition = FormStartPosition.Manual })
                {
                    g.Show();
                    // The second form shares only Name with the first, yet it opens at the size
                    // and place the first form had when it closed.
                    Assert.Equal(new Size(320, 240), g.Size);
                    Assert.Equal(new Point(40, 50), g.Location);
                    g.Close();
                }
            });
        }
    }
}
