/*
 * Keeps a process-wide set of named users, each with a level, a password and an active flag. The
 * set is loaded from a serialized file in the application base directory when the single instance
 * is created, and written back after each change. A user's rank comes from the position of its
 * level name in the list enumHelper builds from userLeveEnum, with earlier positions ranking
 * higher; checkTwoLevel, checkTwoUserLevel and userCanCreateObj compare those positions, and
 * delUser and updateUserInfo gate changes on them. setActiveUser marks one user active and raises
 * levelUpdateEvent, and a loop started by the constructor raises it once more after subscribers
 * settle.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace obroTia
{
    public sealed class UserPermission
    {
        /// <summary>
        /// The rank comparisons use positions in the name list enumHelper builds from this enum, so
        /// changing the members changes who outranks whom.
        /// </summary>
        public enum userLeveEnum { 超级管理员, 管理员, 操作员 }
        /// <summary>
        /// A value type stored in the dictionary, so reading an entry yields a copy. Every change
        /// in this class builds a new userinfo and assigns it back under the key.
        /// </summary>
        [Serializable]
        public struct userinfo
        {
            public userLeveEnum userLevel;//!  \~english 用户权限
            public bool isActive;//!  \~english 是否为当前用户
            public string password;//!  \~english 用户密码
        }
        /// <summary>
        /// Raised with the new active user's level by setActiveUser, and once by the constructor's
        /// background loop.
        /// </summary>
        public event Action<userLeveEnum> levelUpdateEvent;
        private static readonly object syncRoot = new object();
        /// <summary>
        /// Created lazily by getInstance.
        /// </summary>
        private static UserPermission instance = null;
        /// <summary>
        /// Keyed by user name. The getActive* members return the first entry whose isActive is set,
        /// which is why setActiveUser clears every flag before setting one.
        /// </summary>
        private Dictionary<string, userinfo> userDict = new Dictionary<string, userinfo>();//用户列表的数组
        /// <summary>
        /// File name appended to the application base directory for both loading and saving.
        /// </summary>
        private string sName = "";
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="name"></param>
        private UserPermission(string name)
        {
            sName = name;
            // Any exception from loading is swallowed here. That leaves the empty dictionary and
            // skips the background loop, because the loop is started only after the load.
            try { 
                serializeFromDisk();
                // Background loop that waits for subscribers to settle. It records each new Target
                // seen on levelUpdateEvent and resets its counter when a new one appears. After 21
                // polls in which the current target was already recorded, it raises the event once
                // with the active user's level and stops. With no users loaded, it ends at once.
                threadHelper.thread(() =>
                {
                    List<object> seenTargets = new List<object>();
                    int count = 0;
                    while (userDict.Count>0)
                    {
                        if (levelUpdateEvent != null)
                        {
                            if (seenTargets.Contains(levelUpdateEvent.Target))
                            {
                                if (++count > 20)
                                {
                                    // If no user is active, the event is skipped but the loop
                                    // still exits.
                                    if (getActiveUserName().Length > 0) levelUpdateEvent(userDict[getActiveUserName()].userLevel);
                                    break;
                                }
                            }
                            else
                            {
                                count = 0;
                                seenTargets.Add(levelUpdateEvent.Target);
                            }
                        }
                        ShowAlarm.Delay(5);
                    }
                });
            } catch { }
        }
        /// <summary>
        /// C#多线程实现单实例模式
        /// </summary>
        /// <returns></returns>
        public static UserPermission getInstance()
        {
            // Double-checked locking: the outer check avoids taking the lock once the instance
            // exists, and the inner check stops two threads that both saw null from each
            // constructing one.
            if (instance == null)
            {
                lock (syncRoot)
                {
                    if (instance == null)
                    {
                        // This name becomes the storage file name, so all callers share one file.
                        instance = new UserPermission("autoPPGPWD");
                    }
                }
            }
            return instance;
        }
        /// <summary>
        ///  \~chinese 取得用户信息列表
        /// </summary>
        /// <returns>\~english List of user information</returns>
        private Dictionary<string, userinfo> getUserDict()
        {
            return userDict;
        }

        /// <summary>
        /// \~chinese List表结构, 用户密码 (用户名,用户密码)
        /// </summary>
        /// <returns>\~english List structure table, user password (username, userpassword)</returns>
        public List<string> getUserList()
        {
            // Returns a new list of names, so callers can change the list without affecting the
            // dictionary.
            List<string> headlist = new List<string>();
            foreach (var userInfo in userDict)
            {
                headlist.Add(userInfo.Key);
            }
            return headlist;
        }
        /// <summary>
        ///  \~chinese 验证当前用户密码
        /// </summary>
        /// <param name="uname">\~chinese 用户名</param>
        /// <param name="pwd">\~chinese 用户密码</param>
        /// <returns>\~chinese 密码验证成功则返回真，失败则返回假</returns>
        /// \~english <param name="uname">Username</param>
        /// <param name="pwd"> \~english User password</param>
        /// <returns> \~english Password verification is successful then return to true, failure will return to false</returns>
        public bool verifyUserPWD(string uname, string pwd)
        {
            // True only when the name exists and the stored password equals pwd exactly (ordinal,
            // case-sensitive comparison).
            if (userDict.ContainsKey(uname) && userDict[uname].password == pwd) return true;
            else return false;
        }
        /// <summary>
        ///  \~chinese 获得用户密码
        /// </summary>
        /// <param name="uname">\~chinese 用户名</param>
        /// <returns>\~english User password information</returns>
        public string getUserPWD(string uname)
        {
            // Returns another user's password only when the active user's level string matches
            // enumHelper's value 0 and uname is non-empty. Otherwise, or when uname is missing or
            // itself has that level, it returns an empty string.
            if (getActiveUserLevel() == new enumHelper<userLeveEnum>().valueToEnum(0).ToString()
            && uname.Length > 0)
            {
                if (!userDict.ContainsKey(uname) || getUserLevel(uname) == new enumHelper<userLeveEnum>().valueToEnum(0)) return string.Empty;
                else if (userDict.ContainsKey(uname)) return userDict[uname].password;
                else return string.Empty;
            }
            else return string.Empty;
        }
        /// <summary>
        /// With no active user, getActiveUserLevel returns an empty string, so this property and
        /// the next two are all false.
        /// </summary>
        public bool isSuperUser
        {
            get { return getActiveUserLevel().Equals(userLeveEnum.超级管理员.ToString()); }
        }
        public bool isAdministrator
        {
            get { return getActiveUserLevel().Equals(userLeveEnum.管理员.ToString()); }
        }
        public bool isOP
        {
            get { return getActiveUserLevel().Equals(userLeveEnum.操作员.ToString()); }
        }
        /// <summary>
        /// \~chinese 取得当前使用的用户的名称。
        /// </summary>
        /// <returns>\~english Obtain the name of the user currently using.</returns>
        public string getActiveUserName()
        {
            // If more than one entry is flagged active, dictionary enumeration order decides which
            // name is returned.
            foreach (var userInfo in userDict)
            {
                if (userInfo.Value.isActive) return userInfo.Key;
            }
            return string.Empty;
        }

        /// <summary>
        ///  \~chinese 取得当前用户的权限
        /// </summary>
        /// <returns>\~chinese 返回用户权限的字符串</returns>
        /// \~english <returns>\~chinese Returns the string of user rights</returns>
        public string getActiveUserLevel()
        {
            foreach (var userInfo in userDict)
            {
                if (userInfo.Value.isActive)
                    return userInfo.Value.userLevel.ToString();
            }
            return string.Empty;
        }
        /// <summary>
        /// \~chinese
        /// 返回当前活动用户的权限
        /// </summary>
        /// <returns>当前活动用户的权限</returns>
        /// <exception cref="System.ArgumentException">\~chinese 取不到用户枚举!</exception>
        public userLeveEnum getActiveUserEnum()
        {
            foreach (var userInfo in userDict)
            {
                if (userInfo.Value.isActive) return userInfo.Value.userLevel;
            }
            // Unlike the string getters, which return an empty string, this method throws when no
            // user is active.
            throw new ArgumentException("取不到用户枚举!");
        }
        /// <summary>
        /// \~chinese 获得当前活动用户的密码
        /// </summary>
        /// \~english <returns>\~english Obtain the password of the currently active user</returns>
        /// <returns>返回当前活动用户的密码</returns>
        public string getActiveUserPWD()
        {
            foreach (var userInfo in userDict)
            {
                if (userInfo.Value.isActive) return userInfo.Value.password;
            }
            return string.Empty;
        }
        /// <summary>
        /// \~chinese 删除指定用户，必须要比这个用户高，删除后更新用户信息到硬盘
        /// </summary>
        /// \~english <param name="uname">Specify the user name</param>
        /// <param name="uname">必须指定用户名称</param>
        /// <exception cref="ArgumentException">
        /// 用户权限不满足条件，或到文件后者权限文件有问题，则抛出相应的异常
        /// </exception>
        public void delUser(string uname)
        {
            // Only a strictly higher-ranked active user may delete, and the change is saved
            // immediately. A name that is not present goes through checkTwoUserLevel's
            // missing-user rule; if that allows the delete, Remove leaves the dictionary unchanged
            // and the file is still saved.
            if (getActiveUserName().Length < 1) throw new ArgumentException("活动用户不存在！");
            if (checkTwoUserLevel(getActiveUserName(), uname) == 1)
            {
                try
                {
                    userDict.Remove(uname);
                    serializeToDisk();
                }
                catch (Exception e) { throw e; }
            }
            else
                throw new ArgumentException("活动用户权限小于或者等于要被删除的用户则无法删除用户！");
        }
        /// <summary>
        /// \~chinese 指定修改其他用户的信息，活动用户高于其他用户，可以修改。
        /// 新密码至少要有六个字符，
        /// 用户级别至少有是两个以上的字符，否则拒绝更新用户信息.
        /// </summary>
        /// <param name="uname">用户名</param>
        /// <param name="newPwd">新密码</param>
        /// <param name="oldPwd">旧密码（当活动用户和指定用户为同一人的时候使用）</param>
        /// <param name="level">权限</param>
        /// <exception cref="ArgumentException">当活动用户权限不足或参数无效的时候则弹出相应的错误信息</exception>
        public void updateUserInfo(string uname, string newPwd, string oldPwd, string level)
        {
            // The checks run in this order, and any failure throws ArgumentException before
            // anything changes. An active user must exist, the target must exist, the new password
            // needs at least six characters, and the level text at least two.
            if (getActiveUserName().Length < 1) throw new ArgumentException("活动用户不存在！");
            if (!userIsExits(uname)) throw new ArgumentException("要操作的用户不存在！");
            if (newPwd.Length < 6) throw new ArgumentException("必须要指定密码！");
            if (level.Length < 2) throw new ArgumentException("必须要指用户权限！");
            //当活动用户比指定用户要低的时候则弹出相应的错误信息         
            if (checkTwoUserLevel(getActiveUserName(), uname) == 1)
            {
                // When the active user outranks the target, the requested level must be one the
                // active user can create, that is, strictly below its own. The target keeps its
                // active flag.
                if (userCanCreateObj(getActiveUserName()).IndexOf(level) < 0)
                    throw new ArgumentException(
                    string.Format("活动用户[{0}]的权限列表为：{1}\r\n要想把用户[{2}]权限变为：{3}\r\n，因此拒绝更新！"
                    , getActiveUserName(), listHelper.getCommaString(userCanCreateObj(getActiveUserName())), uname, level));
                bool active = userDict[uname].isActive;
                userDict[uname] = new userinfo
                {
                    isActive = active,
                    password = newPwd,
                    userLevel = new enumHelper<userLeveEnum>().stringToEnum(level)
                };
            }
            else
            {
                // When the active user does not outrank the target, the only edit allowed is to
                // the active user's own entry.
                if (getActiveUserName() != uname)
                    throw new ArgumentException(string.Format("因为活动用户权限比用户[{0}]低、或相等，因为不能修改用户[{0}]的信息！"
                        , uname));
                // Moving oneself to a lower level needs no old password; the new password and the
                // new level apply directly.
                if (checkTwoLevel(getActiveUserLevel(), level) == 1)
                {
                    userDict[uname] = new userinfo
                    {
                        isActive = true,
                        password = newPwd,
                        userLevel = new enumHelper<userLeveEnum>().stringToEnum(level)
                    };
                }
                else
                {
                    // Keeping or raising one's own level requires the correct old password and a
                    // different new password. The level then stays at the current one whatever was
                    // requested, so this path changes only the password.
                    if (getActiveUserPWD() != oldPwd)
                        throw new ArgumentException(string.Format("用户[{0}]的旧密码不正确！"
                            , uname));
                    if (oldPwd == newPwd)
                        throw new ArgumentException("新密码不能和旧密码相同！");
                    userDict[uname] = new userinfo
                    {
                        isActive = true,
                        password = newPwd,
                        userLevel = new enumHelper<userLeveEnum>().stringToEnum(getActiveUserLevel())
                    };
                }
            }
            // Saved only after every check passes, so a rejected call leaves both the dictionary
            // and the file unchanged.
            serializeToDisk();
        }
        /// <summary>
        ///  \~chinese 比较两个权限级别的大小。
        /// </summary>
        /// <param name="levelA">\~chinese 权限级别A</param>
        /// <param name="levelB">\~chinese 权限级别B</param>
        /// <returns>\~chinese 如果相等返回0值，A大返回1值， A小返回-1值</returns>
        /// \~english <param name="levelA">Permission level A</param>
        /// <param name="levelB">Permission level B</param>
        /// <returns>If equal returns 0 value, A returns 1 large, A small return -1</returns>
        public int checkTwoLevel(string levelA, string levelB)
        {
            // Ranks level names by position, with a smaller index meaning a higher level.
            // Positions 0 and 2 give 1; positions 2 and 0 give -1.
            List<string> userEnum = new List<string>();
            new enumHelper<userLeveEnum>().forEachEnumItem(s => userEnum.Add(s));
            // IndexOf gives -1 for an unknown name, which makes that name rank above every real
            // level.
            int x = userEnum.IndexOf(levelA);
            int y = userEnum.IndexOf(levelB);
            if (x == y)
                return 0;
            if (x < y)
                return 1;
            return -1;
        }
        /// <summary>
        /// \~chinese 比较两个用户名的权限级别的大小。
        /// </summary>
        /// <param name="username1">\~chinese 用户名1</param>
        /// <param name="username2">\~chinese 用户名2</param>
        /// <returns>
        /// \~chinese 0 表示相等，1 表示username1 大， -1 表示 username1小
        /// </returns>
        /// <exception cref="System.Exception">
        /// \~chinese 在XML文件读错误和枚举变量判断错误的时候抛出异常
        /// </exception>
        public int checkTwoUserLevel(string username1, string username2)
        {
            try
            {
                List<string> level1;
                List<string> level2;
                // A name not in the dictionary is given a one-item list holding the 操作员 name, so
                // its position is that name's index.
                if (!userIsExits(username1))
                    level1 = new List<string>() { userLeveEnum.操作员.ToString() };
                else level1 = userCanCreateObj(username1);
                if (!userIsExits(username2))
                    level2 = new List<string>() { userLeveEnum.操作员.ToString() };
                else level2 = userCanCreateObj(username2);
                List<string> userEnum = new List<string>();
                new enumHelper<userLeveEnum>().forEachEnumItem(s => userEnum.Add(s));
                int x = 0;
                int y = 0;
                // Each user is placed by the first level it can create, which sits one place below
                // its own. The lowest level can create nothing and is placed at Count, one past
                // the last index. With three names, users at index 0, 1 and 2 get 1, 2 and 3.
                if (level1.Count == 0) x = userEnum.Count;
                else x = userEnum.IndexOf(level1[0]);
                if (level2.Count == 0) y = userEnum.Count;
                else y = userEnum.IndexOf(level2[0]);
                if (x == y) return 0;
                if (x < y) return 1;
                return -1;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// \~chinese 判断用户是不是存在。
        /// </summary>
        /// <param name="name">用户名</param>
        /// <returns>存在返回真， 不存在返回假</returns>
        /// \~english true 表示存在，false表示不存在
        public bool userIsExits(string name)
        {
            return userDict.ContainsKey(name);
        }
        /// <summary>
        /// \~chinese 获得用户的权限能创建的对象列表，例如管理员能创建操作员。
        /// </summary>
        /// <param name="uname">用户名</param>
        /// <returns>返回字符串数组</returns>
        public List<string> userCanCreateObj(string uname)
        {
            // Returns every level name after the user's own position; with three names, a user at
            // index 1 gets the name at index 2. getUserLevel throws for an unknown user, and that
            // exception is rethrown.
            List<string> canCreate = new List<string>();
            List<string> userEnums = new List<string>();
            new enumHelper<userLeveEnum>().forEachEnumItem(s => userEnums.Add(s));
            string level;
            try
            {
                level = getUserLevel(uname).ToString();
                int indexUserLevel = userEnums.IndexOf(level);
                for (int i = indexUserLevel; i < userEnums.Count; i++)
                {
                    if (userEnums[i] == level) continue;
                    else { canCreate.Add(userEnums[i]); }
                }
                return canCreate;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        ///  \~chinese 得到当前活动的用户信息
        /// </summary>
        /// <returns>
        ///  \~chinese 找不到活动用户则产生异常 ,如果找到则返回成功找到信息 
        ///@see getactiveUserLevel()
        ///@see getActiveUserName()
        ///@see getActiveUserPWD()
        /// </returns>
        public Tuple<String, String, String> getActiveUserInfo()
        {
            // The tuple items are name, level name and password, in that order. Throws when no
            // user is active.
            foreach (var userInfo in userDict)
            {
                if (userInfo.Value.isActive)
                    return new Tuple<string, string, string>(userInfo.Key, userInfo.Value.userLevel.ToString(), userInfo.Value.password);
            }
            throw new ArgumentException("还没有活动用户！");
        }
        /// <summary>
        ///  \~chinese List表结构,用户等级 (用户名,用户等级)
        /// </summary>
        /// <returns>\~english List structure table, user grade (username, user level)</returns>
        public List<string> getUserLevelList()
        {
            List<string> headlist = new List<string>();
            foreach (var userInfo in userDict)
            {
                // Each item is the user name, a comma, then the level's enum name.
                headlist.Add(userInfo.Key + "," + userInfo.Value.userLevel);
            }
            return headlist;
        }
        /// <summary>
        ///  \~chinese 获得指定用户的权限
        /// </summary>
        /// <param name="userName">\~chinese 用户名</param>
        /// <returns>\~chinese 返回用户权限</returns>
        /// <exception cref="ArgumentException">\~chinese 用户不存在则抛出异常</exception>
        public userLeveEnum getUserLevel(string userName)
        {
            // Linear scan by key. Throws ArgumentException for an unknown name.
            foreach (var userInfo in userDict)
            {
                if (userInfo.Key == userName)
                    return userInfo.Value.userLevel;
            }
            throw new System.ArgumentException("用户不存在！");
        }
        /// <summary>
        /// \~chinese 增加一个新用户。注意：权限会自动设置为未使用状态。
        /// </summary>
        /// <param name="userName">\~chinese 用户名</param>
        /// <param name="level">\~chinese 用户权限</param>
        /// <param name="pwd">\~chinese 用户密码</param>
        public void addUser(string userName, userLeveEnum level, string pwd)
        {
            try
            {
                // Dictionary.Add throws on a duplicate name, so an existing user is never
                // overwritten and nothing is saved. New users start inactive.
                userDict.Add(userName, new userinfo { isActive = false, userLevel = level, password = pwd });
                serializeToDisk();
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// \~chinese 设置用户的权限
        /// </summary>
        /// <param name="userName">\~chinese 用户名</param>
        /// <param name="level">\~chinese 设置用户权限</param>
        /// <exception cref="System.Exception">
        ///  \~chinese 在XML文件读错误和枚举变量判断错误的时候抛出异常
        /// </exception>
        public void setUserLevel(string userName, userLeveEnum level)
        {
            try
            {
                // An unknown name is ignored silently, and no rank check is made here.
                if (userDict.ContainsKey(userName))
                {
                    bool active = userDict[userName].isActive;
                    string password = userDict[userName].password;
                    userDict[userName] = new userinfo { userLevel = level, isActive = active, password = password };
                    serializeToDisk();
                }
            }
            catch (Exception e) { throw e; }
        }
        /// <summary>
        /// \~chinese 设置当前活动的用户,把别的设为不动。
        /// </summary>
        /// <param name="userName">\~chinese 用户名</param>
        /// <exception cref="Exception">\~chinese 在XML文件读错误和枚举变量判断错误的时候抛出异常</exception>
        public void setActiveUser(string userName)
        {
            try
            {
                if (userDict.ContainsKey(userName))
                {
                    // Clears every active flag by rebuilding each entry, walking the separate name
                    // list from getUserList rather than the dictionary. It then marks the chosen
                    // user; only a known name changes anything.
                    getUserList().ForEach(s =>
                    {
                        userLeveEnum userLevel = userDict[s].userLevel;
                        string password = userDict[s].password;
                        userDict[s] = new userinfo
                        {
                            userLevel = userLevel,
                            isActive = false,
                            password = password
                        };
                    });
                    userLeveEnum level = userDict[userName].userLevel;
                    string password1 = userDict[userName].password;
                    userDict[userName] = new userinfo
                    {
                        userLevel = level,
                        isActive = true,
                        password = password1
                    };
                    serializeToDisk();
                    // Subscribers receive the new user's level after the file has been saved.
                    if (levelUpdateEvent != null) levelUpdateEvent(level);
                }
                // Also runs for unknown names, so the file is rewritten even when nothing changed.
                serializeToDisk();
            }
            catch (Exception e) { throw e; }
        }
        //序列化当前用户到硬盘  
        static object saveLock = new object();
        /// <summary>
        /// The save and load locks are separate objects, so a save does not wait on a load; each
        /// lock only serializes calls of its own kind.
        /// </summary>
        static object loadLock = new object();
        private bool serializeToDisk()
        {
            try
            {
                lock (saveLock)
                {
                    // BaseDirectory normally ends with a directory separator, so appending the
                    // bare name places the file in the application folder.
                    Serialize.FileSerialize(AppDomain.CurrentDomain.BaseDirectory + sName, userDict);
                    return true;
                }
            }
            catch (Exception e)
            {
                // Any save failure surfaces as an ArgumentException carrying only the original
                // message.
                throw new System.ArgumentException(e.Message);
            }
        }

        //从硬盘上反序列化读取用户状态
        private bool serializeFromDisk()
        {
            try
            {
                lock (loadLock)
                {
                    object obj = Serialize.FileDeSerialize(AppDomain.CurrentDomain.BaseDirectory + sName);
                    // A null result keeps the current dictionary, which is empty when this runs
                    // from the constructor.
                    if (obj != null)
                    {
                        userDict = (Dictionary<string, userinfo>)obj;
                    }
                    return true;
                }
            }
            catch (Exception e)
            {
                throw new System.ArgumentException(e.Message);
            }
        }
    }
}
