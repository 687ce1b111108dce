using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Tests;
using Xunit;
using Level = obroTia.UserPermission.userLeveEnum;

namespace obroTia.Tests
{
    /// <summary>UserPermission is one instance per process; myForm reports its active user.</summary>
    public class UserTests
    {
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
            users.setActiveUser(op);
            users.levelUpdateEvent -= h;
            Assert.Equal(Level.操作员, Assert.Single(raised));
            Assert.True(users.isOP);
            Assert.True(users.verifyUserPWD(ad, "admin1"));
            Assert.False(users.verifyUserPWD(ad, "admin2"));

            Assert.Throws<ArgumentException>(() => users.delUser(ad));
            Assert.Throws<ArgumentException>(() => users.updateUserInfo(ad, "newpwd1", "", Level.操作员.ToString()));
            Assert.Throws<ArgumentException>(() => users.updateUserInfo(op, "newpwd1", "wrong1", Level.操作员.ToString()));
            Assert.Throws<ArgumentException>(() => users.updateUserInfo(op, "oper01", "oper01", Level.操作员.ToString()));
            users.updateUserInfo(op, "newpwd1", "oper01", Level.操作员.ToString());
            Assert.True(users.verifyUserPWD(op, "newpwd1"));

            users.setActiveUser(su);
            Assert.Equal(1, users.checkTwoUserLevel(su, ad));
            Assert.Equal(-1, users.checkTwoLevel(Level.操作员.ToString(), Level.管理员.ToString()));
            Assert.Throws<ArgumentException>(() => users.updateUserInfo(op, "short", "", Level.管理员.ToString()));
            Assert.Throws<ArgumentException>(() => users.updateUserInfo(op, "newpwd2", "", Level.超级管理员.ToString()));
            users.updateUserInfo(op, "newpwd2", "", Level.管理员.ToString());
            Assert.Equal(Level.管理员, users.getUserLevel(op));
            users.delUser(ad);
            Assert.False(users.userIsExits(ad));

            var saved = (Dictionary<string, UserPermission.userinfo>)Serialize.FileDeSerialize(File_);
            Assert.True(saved[su].isActive);
            Assert.False(saved.ContainsKey(ad));
        }

        [Fact]
        public void MyFormRemembersBoundsAndReportsActiveUser()
        {
            string name = "form" + id;
            users.addUser(name, Level.管理员, "pass01");
            users.setActiveUser(name);
            Ui.Run(() =>
            {
                using (myForm f = new myForm { Name = name, myFormName = "nav", StartPosition = FormStartPosition.Manual })
                {
                    string shown = null;
                    f.showMeEvent += n => shown = n;
                    f.showMe();
                    Assert.Equal("nav", shown);
                    Assert.Equal(Tuple.Create(name, Level.管理员.ToString(), "pass01"), f.getActiveUserInfo());
                    f.Show();
                    f.Bounds = new Rectangle(40, 50, 320, 240);
                    f.Close();
                }
                using (myForm g = new myForm { Name = name, StartPosition = FormStartPosition.Manual })
                {
                    g.Show();
                    Assert.Equal(new Size(320, 240), g.Size);
                    Assert.Equal(new Point(40, 50), g.Location);
                    g.Close();
                }
            });
        }
    }
}
