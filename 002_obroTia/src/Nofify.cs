/*
 * Static WinForms helpers. Some read or write checkbox and text values from any thread by
 * re-posting themselves through BeginInvoke; getters poll the IAsyncResult with ShowAlarm.Delay
 * until it completes, and setters return at once. Static events publish arriving data lists and
 * x/y/angle readings. Two single-instance checks claim a name built from the entry assembly's full
 * name, one through Win32 CreateMutex and one through a managed Mutex. Two append-to-file methods
 * share one static lock and report write failures through ShowAlarm.onShowInformationStatic.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using System.IO;
using System.Drawing;
using System.Text;

using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Reflection;
using System.Threading;


using WeifenLuo.WinFormsUI.Docking;

namespace obroTia
{
    public class Nofify
    {
        /// <summary>
        /// GetLastError code that CreateMutex leaves when a mutex with the requested name already
        /// existed; CheckSingleton compares against it.
        /// </summary>
        public const int ERROR_ALREADY_EXISTS = 183;
        /// <summary>
        /// One lock shared by Append and AppendDataToFile, whatever the file, so concurrent appends
        /// from different threads are serialized rather than interleaved.
        /// </summary>
        static object objStaticLock = new object();

        /// <summary>
        /// SetLastError = true is what lets Marshal.GetLastWin32Error read the code set by
        /// CreateMutex.
        /// </summary>
        [DllImport("Kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern IntPtr CreateMutex(IntPtr lpMutexAttributes, bool bInitialOwner,
            string lpName);   // object name
        [DllImport("Kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(
            IntPtr handle   //handle to object
            );

        /// <summary>
        /// Off the UI thread, re-queues itself on the checkbox's thread, then loops on
        /// ShowAlarm.Delay(100) until IsCompleted, so the caller blocks until the value is read.
        /// EndInvoke returns object, hence the cast back to bool.
        /// </summary>
        public static bool AsyGetCheckBox(CheckBox chkBox)
        {
            if (chkBox.InvokeRequired)
            {
                GetCheckBoxDelegate functionDelegate = new GetCheckBoxDelegate(AsyGetCheckBox);
                IAsyncResult ayc = chkBox.BeginInvoke(functionDelegate, chkBox);
                while (!ayc.IsCompleted)
                {
                    ShowAlarm.Delay(100);
                }
                return (bool)chkBox.EndInvoke(ayc);
            }
            else
            {
                if (chkBox == null)
                    return false;
                return chkBox.Checked;
            }
        }
        /// <summary>
        /// Off the UI thread this only posts the change and returns, so Checked may still hold the
        /// old value when the caller continues.
        /// </summary>
        public static void AsySetCheckBox(CheckBox chkBox, bool value)
        {
            if (chkBox.InvokeRequired)
            {
                SetCheckBoxDelegate functionDelegate = new SetCheckBoxDelegate(AsySetCheckBox);
                chkBox.BeginInvoke(functionDelegate, chkBox, value);
            }
            else
            {
                if (chkBox == null)
                    return;
                chkBox.Checked = value;
            }

        }

        /// <summary>
        /// Same blocking pattern as AsyGetCheckBox; the posted call returns the Text, and
        /// EndInvoke's object result is turned back into a string with ToString.
        /// </summary>
        public static string AsyGetText(Control txtInfo)
        {
            if (txtInfo.InvokeRequired)
            {
                GetTextInfoDelegate functionDelegate = new GetTextInfoDelegate(AsyGetText);
                IAsyncResult ayc = txtInfo.BeginInvoke(functionDelegate, txtInfo);
                while (!ayc.IsCompleted)
                {
                    ShowAlarm.Delay(100);
                }
                return txtInfo.EndInvoke(ayc).ToString();
            }
            else
            {
                if (txtInfo == null)
                    return "";
                return txtInfo.Text;
            }
        }
        /// <summary>
        /// Fire-and-forget text assignment, marshaled like AsySetCheckBox.
        /// </summary>
        public static void AsySetText(Control txtInfo, string info)
        {
            if (txtInfo.InvokeRequired)
            {
                OutputInfoDelegate functionDelegate = new OutputInfoDelegate(AsySetText);
                txtInfo.BeginInvoke(functionDelegate, txtInfo, info);
            }
            else
            {
                if (txtInfo == null)
                    return;
                txtInfo.Text = info;
            }

        }
        /// <summary>
        /// Appends info on a new line, or sets it alone when the control is empty, so no leading
        /// line break appears.
        /// </summary>
        public static void AsyAppendText(Control txtInfo, string info)
        {
            if (txtInfo.InvokeRequired)
            {
                OutputInfoDelegate functionDelegate = new OutputInfoDelegate(AsyAppendText);
                txtInfo.BeginInvoke(functionDelegate, txtInfo, info);
            }
            else
            {
                if (txtInfo == null)
                    return;

                if (!String.IsNullOrEmpty(txtInfo.Text))
                {
                    try
                    {
                        // For a TextBox, moving the caret to the end and replacing the empty
                        // selection appends without reassigning the whole Text; other controls get
                        // the concatenated string.
                        if (txtInfo is TextBox)
                        {
                            ((TextBox)txtInfo).SelectionStart = txtInfo.Text.Length;
                            ((TextBox)txtInfo).SelectedText = "\r\n" + info;
                        }
                        else
                        {
                            txtInfo.Text = txtInfo.Text + "\r\n" + info;
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any exception from the append is reported through ShowAlarm instead of
                        // propagating to the UI thread's message loop.
                        ShowAlarm.onShowInformationStatic(ex.Message);
                    }
                }
                else
                {
                    txtInfo.Text = info;
                }


            }

        }
        /// <summary>
        /// Shaped as an event handler, so it can be subscribed directly. A null ex.Ctrl is ignored.
        /// Colors are always applied, but Text only when non-empty, so the "" default of
        /// AsyControlShowArg recolors without touching the text.
        /// </summary>
        public static void OnAsyControlShow(Object sender, AsyControlShowArg ex)
        {
            if (ex.Ctrl != null)
            {
                if (ex.Ctrl.InvokeRequired)
                {
                    FlickShowDelegate evDel = new FlickShowDelegate(OnAsyControlShow);
                    if (null != evDel)
                        ex.Ctrl.BeginInvoke(evDel, new object[] { sender, ex });
                }
                else
                {
                    ex.Ctrl.BackColor = ex.BackColor;
                    ex.Ctrl.ForeColor = ex.FrontColor;
                    if (ex.Text != "")
                    {
                        ex.Ctrl.Text = ex.Text;
                    }
                }
            }
        }
        /// <summary>
        /// Private delegates mirror the helper signatures so each helper can pass itself to
        /// BeginInvoke.
        /// </summary>
        public delegate void FlickShowDelegate(Object sender, AsyControlShowArg ex);

        public delegate void ShowStatusStripDelegate(StatusStrip sender, ShowStatusStripEventArgs ex);
        private delegate bool GetCheckBoxDelegate(CheckBox chkBox);
        private delegate void SetCheckBoxDelegate(CheckBox chkBox, bool value);
        private delegate string GetTextInfoDelegate(Control txtInfo);
        private delegate void OutputInfoDelegate(Control txtInfo, string info);

        public static event EventHandler<DataArriveArgs> DataArriveHandle;
        public static void OnDataArrive(List<object> data)
        {
            // Copying the event to a local before the null check keeps a concurrent unsubscribe
            // from nulling it between the check and the call; sender is always null.
            EventHandler<DataArriveArgs> evDel = DataArriveHandle;
            if (evDel != null)
            {
                evDel(null, new DataArriveArgs(data));
            }
        }
        public static event EventHandler<KeyDataEventArgs> KeyDataArriveHandle;


        /// <summary>
        /// Raised with a new KeyDataEventArgs carrying x, y and angle, using the same local-copy
        /// pattern as OnDataArrive.
        /// </summary>
        public static void OnKeyDataArrive(double x, double y, double angle)
        {
            EventHandler<KeyDataEventArgs> evDel = KeyDataArriveHandle;
            if (evDel != null)
            {

                evDel(null, new KeyDataEventArgs(x, y, angle));
            }
        }

        /// <summary>
        /// Requests initial ownership of a Win32 mutex named by the entry assembly's full name. It
        /// returns a live handle only when this process created the name; that handle must stay
        /// open for the claim to hold. If the name already existed, it shows a message, closes the
        /// handle and returns zero. If CreateMutex fails, it shows the error code and returns zero.
        /// </summary>
        public static IntPtr CheckSingleton()
        {
            IntPtr hMutex = CreateMutex(IntPtr.Zero, true, Assembly.GetEntryAssembly().FullName);

            if (hMutex != IntPtr.Zero)
            {
                // CreateMutex returns a valid handle even for an existing name, so only the
                // last-error code tells the two cases apart.
                if (Marshal.GetLastWin32Error() == ERROR_ALREADY_EXISTS)
                {
                    MessageBox.Show("Program is already running！");
                    CloseHandle(hMutex);
                    hMutex = IntPtr.Zero;
                    return hMutex;
                }
            }
            else
            {
                MessageBox.Show("Last Error : " + Marshal.GetLastWin32Error().ToString());
                return hMutex;
            }
            return hMutex;
        }
        /// <summary>
        /// Returns true whenever CheckSingleton yields zero, which covers both another running
        /// instance and a failed CreateMutex.
        /// </summary>
        public static bool ApplicationHasRun()
        {
            IntPtr checkApp = CheckSingleton();
            if (checkApp != IntPtr.Zero)
            {
                return false;
            }
            return true;
        }
        /// <summary>
        /// Held for the life of the process, so the garbage collector cannot release the name
        /// while this instance runs.
        /// </summary>
        static Mutex runMutex;
        /// <summary>
        /// Managed counterpart of CheckSingleton: asks for initial ownership of the same name, and
        /// createNew comes back false when the name already existed. Returns true, after a message
        /// box, in that case.
        /// </summary>
        public static bool HasRun()
        {
            bool createNew;
            string mutexName = Assembly.GetEntryAssembly().FullName;
            runMutex = new Mutex(true, mutexName, out createNew);
            if (!createNew)
            {
                MessageBox.Show("程序已经运行，请不要在运行！");
                return true;
            }
            else
            {
                return false;
            }

        }


        /// <summary>
        /// Paths whose extension is exactly ".xls" are skipped and reported as success; the
        /// comparison is case-sensitive, so "a.XLS" is appended as text.
        /// </summary>
        public static bool AddResultToFile(string filePath, string strData)
        {
            FileInfo file = new FileInfo(filePath);
            if (file.Extension == ".xls")
            {
                return true;
            }

            return AppendDataToFile(filePath, strData);
        }

        /// <summary>
        /// Opens the file in append mode, creating it if missing, with Encoding.Default (the system
        /// ANSI code page). Writes strTemp followed by CRLF. Returns false after reporting the
        /// file, the reason and the elapsed milliseconds; the Stopwatch exists only for that
        /// message.
        /// </summary>
        public static bool Append(string filename, string strTemp)
        {
            lock (objStaticLock)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                bool res = false;
                try
                {
                    using (StreamWriter sw2 = new StreamWriter(filename, true, Encoding.Default))
                    {
                        sw2.Write(string.Format("{0}{1}", strTemp, "\r\n"));
                        sw2.Close();
                    }
                    sw.Stop();
                    res = true;
                }
                catch (Exception ex)
                {
                    ShowAlarm.onShowInformationStatic(string.Format("写文件到：{0} 失败: 原因为{1}：用时为{2}", filename, ex.Message, sw.ElapsedMilliseconds));

                    res = false;
                }
                return res;
            }

        }

        /// <summary>
        /// Same body and lock as Append; AddResultToFile routes through this one.
        /// </summary>
        public static bool AppendDataToFile(string filename, string strTemp)
        {
            lock (objStaticLock)
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();
                bool res = false;
                try
                {
                    using (StreamWriter sw2 = new StreamWriter(filename, true, Encoding.Default))
                    {
                        sw2.Write(string.Format("{0}{1}", strTemp, "\r\n"));
                        sw2.Close();
                    }
                    sw.Stop();
                    res = true;
                }
                catch (Exception ex)
                {
                    ShowAlarm.onShowInformationStatic(string.Format("写文件到：{0} 失败: 原因为{1}：用时为{2}", filename, ex.Message, sw.ElapsedMilliseconds));

                    res = false;
                }
                return res;
            }
        }

        /// <summary>
        /// A null strip is ignored. Off the UI thread the update is posted. On the UI thread, item
        /// ex.Index gets the text of ex.Param and ex.BackColor, but only while the strip's own Text
        /// is non-empty. ex.Index must be a valid position in Items.
        /// </summary>
        public static void OnShowStatusStrip(StatusStrip txtInfo, ShowStatusStripEventArgs ex)
        {
            if (null == txtInfo)
                return;
            if (txtInfo.InvokeRequired)
            {
                ShowStatusStripDelegate evDel = new ShowStatusStripDelegate(OnShowStatusStrip);
                if (null == evDel)
                    return;

                txtInfo.BeginInvoke(evDel, txtInfo, ex);
            }
            else
            {

                if (!String.IsNullOrEmpty(txtInfo.Text))
                {
                    txtInfo.Items[ex.Index].Text = ex.Param.ToString();
                    txtInfo.Items[ex.Index].BackColor = ex.BackColor;

                }


            }
        }



        /// <summary>
        /// Like AsyAppendText, but checks for null before touching InvokeRequired and prefixes each
        /// message with the time as H:M:S___, unpadded. For example, 9:05:07 gives "9:5:7___msg".
        /// There is no try/catch here.
        /// </summary>
        public static void OutputInfo(Control txtInfo, string info)
        {
            if (txtInfo == null)
                return;

            if (txtInfo.InvokeRequired)
            {
                OutputInfoDelegate functionDelegate = new OutputInfoDelegate(OutputInfo);
                txtInfo.BeginInvoke(functionDelegate, txtInfo, info);
            }
            else
            {

                if (!String.IsNullOrEmpty(txtInfo.Text))
                {
                    info = String.Format("{0}:{1}:{2}___{3}", DateTime.Now.Hour.ToString(), DateTime.Now.Minute.ToString(), DateTime.Now.Second.ToString(), info);
                    if (txtInfo is TextBox)
                    {
                        ((TextBox)txtInfo).SelectionStart = txtInfo.Text.Length;
                        ((TextBox)txtInfo).SelectedText = "\r\n" + info;
                    }
                    else
                    {
                        txtInfo.Text = txtInfo.Text + "\r\n" + info;
                    }
                }
                else
                {
                    txtInfo.Text = String.Format("{0}:{1}:{2}___{3}", DateTime.Now.Hour.ToString(), DateTime.Now.Minute.ToString(), DateTime.Now.Second.ToString(), info);
                }


            }
        }


        /// <summary>
        /// Thin wrapper over File.Exists, which returns false for null, empty or inaccessible paths
        /// rather than throwing.
        /// </summary>
        public static bool CheckFile(string strFileName)
        {

            return System.IO.File.Exists(strFileName);
        }
    }
}
