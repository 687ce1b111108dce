/*
 * Shows one measuring station as a group box title, a large status label, a button used as a
 * serial-number caption and a uTextBox log of readings. Callers push changes through updateInfo,
 * choosing an updateItemEnum and passing a value of the matching type: testStatusEnum for Status,
 * string for Sn and double for TestResult. Each reading is checked against the limits from
 * setUpDnLimit and logged with a timestamp, while the label shows PASS or FAIL. An exception
 * inside updateInfo, such as a value of the wrong type, is shown in a message box instead of being
 * thrown.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace UserUI.industrialControl
{
    /// <summary>
    /// 厚度点位
    /// </summary>
    public partial class thickResultUI : UserControl
    {
        /// <summary>
        /// The defaults of -1 and 999 hold until setUpDnLimit is called; both bounds are inclusive,
        /// so a reading equal to a limit passes.
        /// </summary>
        private double upLimit = 999, dnLimit = -1;//上下限

        public thickResultUI()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 更新组名称
        /// </summary>
        /// <param name="txt"></param>
        public void setGroupTitle(string txt) {
            gpbSiteName.Text = txt;
        }

        /// <summary>
        /// 更新上下限
        /// </summary>
        /// <param name="up"></param>
        /// <param name="dn"></param>
        public void setUpDnLimit(double up,double dn) {
            upLimit = up;
            dnLimit = dn;
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="item">待更新项目</param>
        /// <param name="value">数据</param>
        public void updateInfo(updateItemEnum item, object value) {
            try {
                // Items are compared by their name strings, which gives the same result as
                // comparing the enum values.
                if (item.ToString() == updateItemEnum.Status.ToString())//更新状态
                {

                    string status = ((testStatusEnum)value).ToString();
                    // A Status of PASS or FAIL returns early and leaves the label unchanged, so
                    // those states appear only through TestResult readings.
                    if (status == testStatusEnum.PASS.ToString())
                    {
                        return;
                    }
                    else if (status == testStatusEnum.FAIL.ToString())
                    {
                        return;
                    }
                    else if (status == testStatusEnum.TEST.ToString())
                    {
                        labThick.ForeColor = Color.Blue;
                    }
                    else if (status == testStatusEnum.WAIT.ToString())
                    {
                        labThick.ForeColor = Color.Black;
                    }

                    labThick.Text = status;


                }
                else if (item.ToString() == updateItemEnum.Sn.ToString())    //更新SN
                {
                    btnThick.ForeColor = Color.Blue;
                    btnThick.Text = "SN：" + (string)value;
                }
                else if (item.ToString() == updateItemEnum.TestResult.ToString())    //update test result
                {
                    double resDouble = (double)value;
                    // The timestamp holds hours, minutes, seconds and four fractional-second
                    // digits, for example "14:03:07 1234:", and the reading follows with four
                    // decimals.
                    string time = DateTime.Now.ToString("HH:mm:ss ffff:");
                    if (resDouble<dnLimit||resDouble>upLimit)
                    {
                        txtThick.Append(string.Format("{0}  {1}\r\n", time, resDouble.ToString("0.0000")),Color.Red);
                        labThick.ForeColor = Color.Red;
                        labThick.Text = testStatusEnum.FAIL.ToString();
                    }
                    else
                    {
                        txtThick.Append(string.Format("{0}  {1}\r\n", time, resDouble.ToString("0.0000")),Color.Black);
                        labThick.ForeColor = Color.Green;
                        labThick.Text = testStatusEnum.PASS.ToString();
                    }

                    // uTextBox.Append finishes asynchronously, so this caret move and the length
                    // check can run before the new line appears.
                    txtThick.Select(txtThick.Text.Length, 0);
                    txtThick.ScrollToCaret();
                    // The log is cleared once it passes 5000 characters, which keeps it bounded.
                    if (txtThick.Text.Length > 5000) txtThick.Text = "";
                }

            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public enum testStatusEnum { WAIT, TEST, PASS, FAIL };

        /// <summary>
        /// 更新项目
        /// </summary>
        public enum updateItemEnum {Status,Sn,TestResult };
    }
}
