/*
 * Lets the user drag a WinForms control around inside its parent and resize it with eight small
 * Label handles around its edges. The constructor wires mouse events on the control and on each
 * handle, and puts the handles and a zero-size TextBox into the control's parent, so the control
 * must already have a Parent. While the control is dragged the handles are hidden; on mouse up
 * they are re-placed and shown. A handle drag resizes from bounds captured when it was pressed.
 * Clicking the control focuses the hidden TextBox, whose KeyDown nudges the control with the arrow
 * keys, removes it with Delete and records Ctrl.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Utility
{
    public class ControlMove
    {
        /// <summary>
        /// Besides sizing, this is the smallest width and height that a handle drag can shrink the
        /// control to.
        /// </summary>
        private const int diameter = 10;//沿X,Y轴的选取手柄的直径
        private const int halfDiameter = 7;
        /// <summary>
        /// Set when Ctrl goes down in _KeyDown; while it is true, a click leaves blank labels,
        /// including other controls' handles, visible.
        /// </summary>
        public bool _IsCtrlKey = false;
        /// <summary>
        /// Zero-size TextBox in the parent that takes keyboard focus, so key presses reach
        /// _KeyDown.
        /// </summary>
        private TextBox _textbox;
        private Control _moveControl = null;
        /// <summary>
        /// True between HandleMouseDown and HandleMouseUp; HandleMouseMove only resizes while it is
        /// set.
        /// </summary>
        private bool _mouseMode = false;
        /// <summary>
        /// Pointer position at press, in the control's own coordinates, used as the grab offset
        /// while dragging.
        /// </summary>
        private Point _downPoint;
        private Color _handleColor = Color.White;
        /// <summary>
        /// Index order runs clockwise from top-left: 0 top-left, 1 top, 2 top-right, 3 right, 4
        /// bottom-right, 5 bottom, 6 bottom-left, 7 left; HandleMouseMove and setLocationSizeValue
        /// both rely on it.
        /// </summary>
        private Label[] _handleArray;
        /// <summary>
        /// One cursor per handle index, matching the diagonal or axis that handle resizes along.
        /// </summary>
        private Cursor[] _cursorArray;
        /// <summary>
        /// These four are captured in HandleMouseDown, and resizing is computed from them rather
        /// than from the current bounds, so successive moves do not compound.
        /// </summary>
        private int _location_X;
        private int _location_Y;
        private int _size_Height;//缩放控件
        private int _size_Width;
        private bool _MoveDrag = false;//false为不动控件,true为可动控件

        #region 构造函数
        public ControlMove(Control moveControl)
        {
            _moveControl = moveControl;
            _handleArray = new Label[8];
            _cursorArray = new Cursor[]
                {  Cursors.SizeNWSE,Cursors.SizeNS,
                    Cursors.SizeNESW, Cursors.SizeWE,
                    Cursors.SizeNWSE,Cursors.SizeNS,
                    Cursors.SizeNESW,Cursors.SizeWE
                };

            _moveControl.MouseDown += new MouseEventHandler(MouseDown);
            _moveControl.MouseUp += new MouseEventHandler(MouseUp);
            _moveControl.MouseMove += new MouseEventHandler(MouseMove);
            _moveControl.Click += new EventHandler(moveControlClick);

            for (int i = 0; i < 8; i++)
            {
                _handleArray[i] = new Label();
                // TabIndex records the handle's slot in _handleArray; HandleMouseMove reads it
                // back to choose the resize case.
                _handleArray[i].TabIndex = i;
                _handleArray[i].FlatStyle = FlatStyle.Flat;
                _handleArray[i].BorderStyle = BorderStyle.FixedSingle;
                _handleArray[i].BackColor = _handleColor;
                _handleArray[i].Cursor = _cursorArray[i];
                _handleArray[i].Text = "";
                _handleArray[i].BringToFront();
                _handleArray[i].MouseDown += new MouseEventHandler(HandleMouseDown);
                _handleArray[i].MouseMove += new MouseEventHandler(HandleMouseMove);
                _handleArray[i].MouseUp += new MouseEventHandler(HandleMouseUp);
            }
            // Both calls go through _moveControl.Parent, so showhandles throws if the control has
            // no parent yet.
            AddTextbox();
            showhandles();
        }
        #endregion

        #region 键盘操作
        void _KeyDown(object sender, KeyEventArgs e)
        {
            // Key values follow the Keys enumeration: 37 to 40 are Left, Up, Right and Down, 46 is
            // Delete and 17 is Control. Each arrow press moves the control by one pixel.
            if (e.KeyValue == 37 || e.KeyValue == 38 || e.KeyValue == 39 || e.KeyValue == 40)
            {
                if (e.KeyValue == 37)
                    _moveControl.Left -= 1;
                if (e.KeyValue == 38)
                    _moveControl.Top -= 1;
                if (e.KeyValue == 39)
                    _moveControl.Left += 1;
                if (e.KeyValue == 40)
                    _moveControl.Top += 1;
                // calcLocation pulls the control back inside the parent first, then the handles are
                // placed. calcLocation may hide the control, so the next lines make it visible
                // again.
                calcLocation();
                setLocationSizeValue();
                _moveControl.Visible = true;
            }
            if (e.KeyValue == 46)
            {
                // Delete takes the handles, the control and the hidden TextBox out of their
                // parents.
                for (int i = 0; i < 8; i++)
                {
                    _moveControl.Parent.Controls.Remove(_handleArray[i]);
                }
                _moveControl.Parent.Controls.Remove(_moveControl);
                _textbox.Parent.Controls.Remove(_textbox);
            }
            if (e.KeyValue == 17)
            {
                _IsCtrlKey = true;
            }
        } 
        #endregion

        #region 鼠标单击
        void moveControlClick(object sender, EventArgs e)
        {
            // Focusing the hidden TextBox routes later key presses to _KeyDown.
            _textbox.Focus();
            _moveControl = sender as Control;
            setLocationSizeValue();
            // Without Ctrl, every Label with blank text in the parent is hidden, which covers the
            // handles of all controls sharing that parent. WinForms raises Click before MouseUp,
            // so MouseUp then shows this control's handles again and only they stay visible.
            if (!_IsCtrlKey)
            {
                for (int i = 0; i < _moveControl.Parent.Controls.Count; i++)
                {
                    if (_moveControl.Parent.Controls[i].Text.Trim().Length == 0 && _moveControl.Parent.Controls[i] is Label)
                    {
                        _moveControl.Parent.Controls[i].Visible = false;
                    }
                }
            }
        }
        #endregion

        #region 移动事件处理 无句柄
        private void MouseDown(object sender, MouseEventArgs e)
        {
            _MoveDrag = true;
            // Stored in control coordinates; MouseMove measures later pointer positions against
            // it.
            _downPoint = new Point(e.X, e.Y);
            // Re-adding the handles and bringing them to front keeps them above controls added to
            // the parent since construction; they stay hidden until MouseUp.
            for (int i = 0; i < 8; i++)
            {
                _moveControl.Parent.Controls.Add(_handleArray[i]);
                _handleArray[i].BringToFront();
            }
            hideHandles();
        }

        private void MouseUp(object sender, MouseEventArgs e)
        {
            _MoveDrag = false;
            setLocationSizeValue();
            visibleHandles();
            _moveControl.Visible = true;
        }

        private void MouseMove(object sender, MouseEventArgs e)
        {
            if (_MoveDrag)
            {
                int X, Y;
                // e is relative to the control, which moves with the pointer, so adding the offset
                // from the press point keeps the grab point under the cursor. Example: Left 50,
                // pressed at X 10, pointer now at X 25 gives 65.
                X = _moveControl.Left + e.X - _downPoint.X;
                Y = _moveControl.Top + e.Y - _downPoint.Y;
                int bw, bh;
                bw = _moveControl.Width;
                bh = _moveControl.Height;
                // Clamped to the parent's client area: with parent width 200 and control width 40,
                // X 170 becomes 160 and X -5 becomes 0.
                X = ((X < 0) ? 0 : ((X + bw > _moveControl.Parent.ClientRectangle.Width) ? _moveControl.Parent.ClientRectangle.Width - bw : X));
                Y = ((Y < 0) ? 0 : ((Y + bh > _moveControl.Parent.ClientRectangle.Height) ? _moveControl.Parent.ClientRectangle.Height - bh : Y));
                _moveControl.Left = X;
                _moveControl.Top = Y;
                // calcLocation hides the control if it has to correct it, and MouseUp sets it
                // visible again.
                calcLocation();
            }
        } 
        #endregion

        #region 缩放事件处理 有句柄
        private void HandleMouseDown(object sender, MouseEventArgs e)
        {
            _mouseMode = true;
            _location_X = _moveControl.Left;					//取此时控件左边边框的位置
            _location_Y = _moveControl.Top;						//取此时控件上边边框的位置
            _size_Width = _moveControl.Width;					//取控件的宽度
            _size_Height = _moveControl.Height;					//取控件的高度
            // The handles stay hidden and unmoved while resizing; HandleMouseUp places them around
            // the new bounds.
            hideHandles();
        }

        private void HandleMouseMove(object sender, MouseEventArgs e)
        {
            int nX = _moveControl.Left;							//设置控件左边边框的位置
            int nWidth = _moveControl.Width;					//设置控件的宽度
            int nY = _moveControl.Top;							//设置控件高边边框的位置
            int nHeight = _moveControl.Height;
            if (_mouseMode == true)
            {
                // e is relative to the handle label. Cases 0, 6 and 7 move the left edge and cases
                // 0, 1 and 2 move the top edge while keeping the opposite edge fixed, capping the
                // origin so the size stays at least diameter. Cases 2, 3 and 4 grow the width, and
                // cases 4, 5 and 6 grow the height, from the captured size with the same minimum.
                switch (((Label)sender).TabIndex)								//判断TAB的位置,计算缩放的控件大小
                {
                    case 0:
                        // Example: captured Left 100, Width 50 and e.X 45 give 145, which is
                        // capped at 140, so the width becomes 10.
                        nX = (_location_X + e.X) < (_location_X + _size_Width - diameter) ? (_location_X + e.X) : (_location_X + _size_Width - diameter);
                        nY = (_location_Y + e.Y) < (_location_Y + _size_Height - diameter) ? (_location_Y + e.Y) : (_location_Y + _size_Height - diameter);
                        nWidth = _location_X + _size_Width - nX;
                        nHeight = _location_Y + _size_Height - nY;
                        break;
                    case 1:
                        nY = (_location_Y + e.Y) < (_location_Y + _size_Height - diameter) ? (_location_Y + e.Y) : (_location_Y + _size_Height - diameter);
                        nHeight = _location_Y + _size_Height - nY;
                        break;
                    case 2:
                        nWidth = ((_size_Width + e.X) > diameter) ? (_size_Width + e.X) : diameter;
                        nY = (_location_Y + e.Y) < (_location_Y + _size_Height - diameter) ? (_location_Y + e.Y) : (_location_Y + _size_Height - diameter);
                        nHeight = _location_Y + _size_Height - nY;
                        break;
                    case 3:
                        nWidth = ((_size_Width + e.X) > diameter) ? (_size_Width + e.X) : diameter;
                        break;
                    case 4:
                        nWidth = ((_size_Width + e.X) > diameter) ? (_size_Width + e.X) : diameter;
                        nHeight = ((_size_Height + e.Y) > diameter) ? (_size_Height + e.Y) : diameter;
                        break;
                    case 5:
                        nHeight = ((_size_Height + e.Y) > diameter) ? (_size_Height + e.Y) : diameter;
                        break;
                    case 6:
                        nX = (_location_X + e.X) < (_location_X + _size_Width - diameter) ? (_location_X + e.X) : (_location_X + _size_Width - diameter);
                        nWidth = _location_X + _size_Width - nX;
                        nHeight = ((_size_Height + e.Y) > diameter) ? (_size_Height + e.Y) : diameter;
                        break;
                    case 7:
                        nX = (_location_X + e.X) < (_location_X + _size_Width - diameter) ? (_location_X + e.X) : (_location_X + _size_Width - diameter);
                        nWidth = _location_X + _size_Width - nX;
                        break;
                }
                // Only the position is clamped at zero; the width and height computed above are
                // kept as they are.
                nX = nX < 0 ? 0 : nX;
                nY = nY < 0 ? 0 : nY;
                _moveControl.SetBounds(nX, nY, nWidth, nHeight);
            }
        }

        private void HandleMouseUp(object sender, MouseEventArgs e)
        {
            _mouseMode = false;
            // The handles are placed before being shown so that they appear at the new bounds.
            setLocationSizeValue();
            visibleHandles();
        }
        #endregion

        #region 方法
        private void showhandles()
        {
            for (int i = 0; i < 8; i++)
            {
                // The handles go into the parent, not into the control, so they can sit across its
                // edges.
                _moveControl.Parent.Controls.Add(_handleArray[i]);
                _handleArray[i].BringToFront();
            }
            hideHandles();
        }

        private void AddTextbox()
        {
            _textbox = new TextBox();
            _textbox.CreateControl();
            _textbox.Parent = _moveControl.Parent;
            // The zero size leaves nothing on screen; the TextBox serves only as a target for
            // focus and KeyDown.
            _textbox.Width = 0;
            _textbox.Height = 0;
            _textbox.TabStop = true;
            _textbox.KeyDown += new KeyEventHandler(_KeyDown);
        }

        /// <summary>
        /// Pulls the control back inside the parent's client area.
        /// Any correction hides the control, so callers set it visible again.
        /// </summary>
        private void calcLocation()
        {
            if (_moveControl.Location.X < 0)
            {
                _moveControl.Visible = false;
                _moveControl.Left = 0;
            }
            if (_moveControl.Location.Y < 0)
            {
                _moveControl.Visible = false;
                _moveControl.Top = 0;
            }
            if (_moveControl.Location.X + _moveControl.Width > _moveControl.Parent.ClientSize.Width)
            {
                _moveControl.Visible = false;
                _moveControl.Left = _moveControl.Parent.ClientSize.Width - _moveControl.Width;
            }
            if (_moveControl.Location.Y + _moveControl.Height > _moveControl.Parent.ClientSize.Height)
            {
                _moveControl.Visible = false;
                _moveControl.Top = _moveControl.Parent.ClientSize.Height - _moveControl.Height;
            }
        }

        private void hideHandles()
        {
            for (int i = 0; i < 8; i++)
            {
                _handleArray[i].Visible = false;
            }
        }

        private void setLocationSizeValue()
        {
            // Handles are placed on a box 7 pixels above and to the left of the control and 7
            // wider and taller, inset by 3, so each 7-pixel handle straddles an edge. Example:
            // Left 100 and Width 50 give _x 93 and _width 57, so the handle x positions are 96,
            // 121 and 147; the left handle spans 96 to 103 across edge 100 and the right one spans
            // 147 to 154 across edge 150.
            int _x = _moveControl.Left - 7;
            int _y = _moveControl.Top - 7;
            int _width = _moveControl.Width + 7;
            int _height = _moveControl.Height + 7;
            int _ratio_space = 3;
            int[] _ratioXpos, _ratioYpos;
            int _SIZE = 7;
            // Both arrays follow the clockwise order of _handleArray, starting at the top-left.
            _ratioXpos = new int[]{ _x + _ratio_space,_x + _width / 2,_x + _width - _ratio_space,
                                    _x + _width - _ratio_space,_x + _width - _ratio_space,
                                    _x + _width/ 2,_x + _ratio_space,_x + _ratio_space};
            _ratioYpos = new int[]{ _y + _ratio_space,_y + _ratio_space,_y + _ratio_space ,
                                    _y + _height / 2,
                                    _y + _height - _ratio_space,_y + _height - _ratio_space ,
                                    _y + _height - _ratio_space,_y + _height / 2 };
            for (int i = 0; i < 8; i++)
            {
                _handleArray[i].SetBounds(_ratioXpos[i], _ratioYpos[i], _SIZE, _SIZE);
            }
        } 

        private void visibleHandles()
        {
            if (this._moveControl != null)
            {
                for (int i = 0; i < 8; i++)
                {
                    _handleArray[i].Visible = true;
                }
            }
        }
        #endregion
    }
}
