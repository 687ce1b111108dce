/*
 * Builds a TableLayoutPanel of ColorfulButtons and lets callers find and change those buttons
 * later, either by Tag or by the text of a control. create fills the single tab field from
 * createButtonArray, so the lookup methods only find buttons after create has run. Each button's
 * Tag is "button" plus its 1-based index, and a click raises buttonClickEvent with that Tag, so
 * subscribers tell buttons apart by Tag, not by visible text. The item-text methods match a Button
 * by its Text and then act on the control that follows it in the panel's Controls collection.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using obroTia;
using UserUI.industrialControl;

namespace UserUI.funClass
{
    /// <summary>
    /// 方便类
    /// </summary>
    public class tabLayoutHelper
    {
        public enum buttonType { Button, ColorfulButton }

        /// <summary>
        /// The panel Name comes from randomHelper.getGuid, so each helper instance names its panel
        /// separately.
        /// </summary>
        private string tabName = randomHelper.getGuid();

        //创建带按钮区
        private TableLayoutPanel tab = new TableLayoutPanel();

        /// <summary>
        /// Raised with the clicked button's Tag string; see btn_Click.
        /// </summary>
        public event Action<string> buttonClickEvent;
        /// <summary>
        /// 通过项目名获取按钮
        /// </summary>
        /// <param name="itemText"></param>
        /// <returns></returns>
        public ColorfulButton getBtnByItemText(string itemText)
        {
            // Scans in Controls order and stops at the first match; the control returned is the
            // next one in the collection, cast with as, so the result is null if that control is
            // not a ColorfulButton.
            for (int i = 0; i < tab.Controls.Count; i++)
            {
                if (tab.Controls[i].Text.Equals(itemText) && tab.Controls[i] is Button)
                {
                    return tab.Controls[i + 1] as ColorfulButton;
                }
            }
            return null;
        }

        /// <summary>
        /// 依据label设置button填入值
        /// </summary>
        /// <param name="itemText"></param>
        public bool setBtnTextByItemtxt(string itemText, string setTxt)
        {
            // Returns true after changing the control that follows the first match, and false when
            // no Button's text equals itemText.
            for (int i = 0; i < tab.Controls.Count; i++)
            {
                if (tab.Controls[i].Text.Equals(itemText) && tab.Controls[i] is Button)
                {
                    tab.Controls[i + 1].Text = setTxt;
                    return true;
                }
            }
            return false;

        }



        //通过tag获取按钮对象
        public ColorfulButton getBtn(string buttonTag)
        {
            for (int i = 0; i < tab.Controls.Count; i++)
            {
                // Tag.Equals is called on each control in turn, so every control before the match
                // must have a non-null Tag; buttons from createButtonArray carry "button1",
                // "button2" and so on.
                if (tab.Controls[i].Tag.Equals(buttonTag) && tab.Controls[i] is Button)
                {
                    return tab.Controls[i] as ColorfulButton;
                }
            }
            return null;
        }

        //按tag设定按钮文字
        public void setBtnText(string buttonTag, string msg)
        {
            // Only the first button with that Tag changes, and an unknown Tag changes nothing.
            for (int i = 0; i < tab.Controls.Count; i++)
            {
                if (tab.Controls[i].Tag.Equals(buttonTag) && tab.Controls[i] is Button)
                {
                    tab.Controls[i].Text = msg;
                    return;
                }
            }
            return;
        }

        //按tag设定 右键菜单
        public void setBtnmenu(string buttonTag, ContextMenuStrip menu)
        {
            for (int i = 0; i < tab.Controls.Count; i++)
            {
                if (tab.Controls[i].Tag.Equals(buttonTag) && tab.Controls[i] is Button)
                {
                    tab.Controls[i].ContextMenuStrip = menu;
                    return;
                }
            }
            return;
        }
        /// <summary>
        /// 设置按钮右键菜单 依据按钮标签
        /// </summary>
        /// <param name="itemText"></param>
        /// <param name="menu"></param>
        public void setBtnmenuByItemText(string itemText, ContextMenuStrip menu)
        {
            // Depends on getBtnByItemText; when no text matches, the null it returns makes this
            // assignment throw.
            getBtnByItemText(itemText).ContextMenuStrip = menu;
        }





        /// <summary>
        /// 创建标准布局表
        /// </summary>
        public TableLayoutPanel create(int rows, int cols, List<string> initStr, int fontSize = 12)
        {
            // One button is made per cell, rows * cols in all, and initStr supplies their texts in
            // order.
            List<ColorfulButton> buttons = createButtonArray(rows * cols, initStr, fontSize);

            int id = 0;
            tab.Dock = DockStyle.Fill;
            tab.ColumnCount = cols;
            for (int i = 0; i < cols; i++)

            {
                tab.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50F));
            }
            // Buttons go two per row into columns 0 and 1, filling rows * cols / 2 rows; with rows
            // 3 and cols 3 that is 9 / 2 = 4 rows, so 8 buttons are placed and the ninth is never
            // added to the panel.
            for (int i = 0; i < rows * cols / 2; i++)
            {
                tab.Controls.Add(buttons[id++], 0, i);
                tab.Controls.Add(buttons[id++], 1, i);
            }
            // One 50 percent row style is added per button, rows * cols in all, while RowCount is
            // set to rows after this loop.
            for (int i = 0; i < rows * cols; i++)
            {
                tab.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            }
            tab.RowCount = rows;
            tab.Name = tabName;
            return tab;

        }


        //创建num*2的按钮区 初始化text为button1-n
        private List<ColorfulButton> createButtonArray(int sum, List<string> strAry, int fontSize)
        {
            List<ColorfulButton> btnList = new List<ColorfulButton>();
            for (int i = 0; i < sum; i++)
            {

                ColorfulButton button = new ColorfulButton();
                button.Font = new System.Drawing.Font("宋体", fontSize);
                button.Dock = DockStyle.Fill;
                button.Name = "button" + (i + 1).ToString();
                button.TabIndex = i;
                // Texts come from strAry by index, and later cells fall back to "buttonN" with a
                // 1-based N; for example, 2 texts for 4 buttons give the last two "button3" and
                // "button4".
                if (strAry.Count > 0 && i < strAry.Count) button.Text = strAry[i];
                else button.Text = "button" + (i + 1).ToString();
                // The Tag stays "buttonN" whatever the text, and getBtn, setBtnText, setBtnmenu
                // and buttonClickEvent all key on it.
                button.Tag = "button" + (i + 1).ToString();
                button.UseVisualStyleBackColor = true;
                button.Click += btn_Click;
                btnList.Add(button);
            }

            return btnList;
        }




        private void btn_Click(object sender, EventArgs e)
        {
            // The event is raised only when a handler is attached; the sender is cast to Button to
            // read its Tag.
            if (buttonClickEvent != null) buttonClickEvent(((Button)sender).Tag.ToString());
        }










    }
}
