/*
 * Base docked form that saves its window state, size and position to a file named after the form
 * on close, and reapplies them on load. Both handlers are attached in the constructor, so every
 * derived form gets this without extra code. The file round-trips the shared fsp struct. The form
 * also raises showMeEvent with its myFormName so a host can react, and exposes the active user's
 * info through the UserPermission singleton.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace obroTia
{
    public class myForm : DockContent, IRecFormInfo, IuserPermission
    { 
        public string myFormName { get; set; }

        /// <summary>
        /// 顯示表格事件
        /// </summary>
        public event Action<string> showMeEvent; 
        
        [Serializable]
        public struct FormSizeandLocation
        {
            public int SizeW;
            public int SizeH;
            public int LocationX;
            public int LocationY;
            public int Style; //1:Minimized 2:Maximized 0:Normal
        }
        
        /// <summary>
        /// Kept between load and close. Closing while minimized saves the size and position the
        /// form had before it was minimized.
        /// </summary>
        FormSizeandLocation fsp = default(FormSizeandLocation);

        /// <summary>
        /// 用戶權限
        /// </summary>
        public UserPermission UserGroup = UserPermission.getInstance();

        /// <summary>
        /// The handlers are wired here rather than overridden, so derived forms that add their own
        /// Load or FormClosing handlers keep this behavior.
        /// </summary>
        public myForm()
        {  
            Load += FormloadEvent;
            FormClosing += FormcloseEvent;
        }
        /// <summary>
        /// 呼叫主畫面裡面已註冊的NavPanel內容
        /// </summary>
        public void showMe()
        {
            // With no subscriber this does nothing. The argument is myFormName as set by the
            // caller, which may still be null.
            if (showMeEvent != null)
                showMeEvent(myFormName);
        }

        /// <summary> 
        /// 取值時是以key的StartUp表示
        /// Tuple(UserName,UserGroup ,Permission)
        /// </summary>
        public Tuple<String, string, string> getActiveUserInfo()
        {
            try
            {
                // Only ArgumentException is caught and rethrown here; any other exception passes
                // up unchanged.
                return UserGroup.getActiveUserInfo();
            }
            catch (ArgumentException ex)
            {

                throw ex;
            }
        }

        /// <summary> 
        /// 程式關閉事件時
        /// </summary>
        public void FormcloseEvent(object sender, EventArgs e)
        {
            if (!(sender is Form))
                return;
            try
            {
                Form CloseForm = (Form)sender;
                switch (CloseForm.WindowState)
                {
                    case FormWindowState.Maximized:
                        fsp.Style = 2;
                        fsp.SizeW = CloseForm.Width;
                        fsp.SizeH = CloseForm.Height;
                        fsp.LocationX = CloseForm.Location.X;
                        fsp.LocationY = CloseForm.Location.Y;
                        break;
                    case FormWindowState.Minimized:
                        fsp.Style = 1;
                        // While minimized, Width and Location describe the minimized window, so
                        // RestoreBounds is used to keep the last normal bounds.
                        fsp.SizeW = CloseForm.RestoreBounds.Width;
                        fsp.SizeH = CloseForm.RestoreBounds.Height;
                        fsp.LocationX = CloseForm.RestoreBounds.X;
                        fsp.LocationY = CloseForm.RestoreBounds.Y;
                        break;
                    case FormWindowState.Normal:
                        fsp.Style = 0;
                        fsp.SizeW = CloseForm.Width;
                        fsp.SizeH = CloseForm.Height;
                        fsp.LocationX = CloseForm.Location.X;
                        fsp.LocationY = CloseForm.Location.Y;
                        break;
                    default:
                        break;
                }
                // Forms sharing the same Name read and write the same file under the application
                // base directory. Any failure here is swallowed, so closing always goes ahead.
                Serialize.FileSerialize(AppDomain.CurrentDomain.BaseDirectory + CloseForm.Name + "_Location.set", fsp);
            }
            catch (Exception)
            {
                //Log也沒辦法紀錄了
            }
        }

        /// <summary> 
        /// 程式開啟事件時
        /// 取得old視窗起始位子以及大小
        /// </summary>
        public void FormloadEvent(object sender, EventArgs e)
        {
            if (!(sender is Form))
                return;

            Form LoadForm = (Form)sender;
            try
            {
                // 還原old視窗
                object obj =  Serialize.FileDeSerialize(AppDomain.CurrentDomain.BaseDirectory + LoadForm.Name + "_Location.set");
                if (obj != null)
                {
                    // A file holding anything but this struct makes the cast throw, and the catch
                    // then leaves the form unchanged.
                    fsp = (FormSizeandLocation)obj;
                    switch (fsp.Style)
                    {
                        case 2:
                            LoadForm.WindowState = FormWindowState.Maximized;
                            break;
                        default:
                            // Style 1 (minimized) and 0 both restore as Normal, so a form never
                            // reopens minimized.
                            LoadForm.WindowState = FormWindowState.Normal;
                            break;
                    }
                    // The bounds are applied after the window state, so a restored maximized form
                    // still gets the saved size and location.
                    LoadForm.Left = fsp.LocationX;
                    LoadForm.Top = fsp.LocationY;
                    LoadForm.Size = new Size(fsp.SizeW, fsp.SizeH);
                }
            }
            catch
            {
            }
        }

    }
}
