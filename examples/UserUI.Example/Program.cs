// Example: a form that hosts each UserUI control and dialog.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using UserUI;
using UserUI.Dialog;
using UserUI.funClass;
using UserUI.industrialControl;

namespace UserUIExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // One form holds every control at fixed positions; the lamp toggle, the InputBox
            // button and the grid buttons write what happens into the InfoBox.
            Form form = new Form { Text = "UserUI controls", ClientSize = new Size(760, 420) };

            InfoBox info = new InfoBox { Location = new Point(10, 10), Size = new Size(240, 190) };
            info.AddText("InfoBox: right-click to copy or clear\n", Color.DarkBlue);

            ColorfulButton colorful = new ColorfulButton { Text = "ColorfulButton", Location = new Point(260, 10), Size = new Size(120, 32) };
            CircularButton circular = new CircularButton { Text = "Circle", Location = new Point(390, 10) };
            Signal signal = new Signal { Text = "Lamp", Location = new Point(460, 10), Size = new Size(60, 60), IsOn = true };
            SignalButton signalButton = new SignalButton { Text = "Toggle lamp", Location = new Point(260, 80) };
            // The handler goes through form.BeginInvoke so the lamp, the button and the InfoBox
            // change on the form's UI thread, whichever thread raises UI_Click.
            signalButton.UI_Click += (s, e) => form.BeginInvoke(new Action(() =>
            {
                signal.IsOn = !signal.IsOn;
                signalButton.IsOn = signal.IsOn;
                info.AddText("lamp " + (signal.IsOn ? "on" : "off") + "\n", Color.Green);
            }));
            colorful.Click += (s, e) =>
                info.AddText("typed: " + InputBox.ShowInputBox("InputBox", "", "Type something and press Enter", false) + "\n", Color.Black);

            tabLayoutHelper grid = new tabLayoutHelper();
            Panel gridHost = new Panel { Location = new Point(530, 10), Size = new Size(220, 120) };
            // The grid is built by create and placed inside gridHost, which sets its position on
            // the form.
            gridHost.Controls.Add(grid.create(2, 2, new List<string> { "Speed", "0", "Temp", "0" }));
            grid.setBtnTextByItemtxt("Speed", "120");
            // Each grid button click reports its tag into the InfoBox.
            grid.buttonClickEvent += tag => info.AddText("grid button " + tag + "\n", Color.Purple);

            thickResultUI station = new thickResultUI { Location = new Point(260, 140) };
            station.setGroupTitle("Station 1");
            // The limits are set before any results arrive, so the two results, 1.05 and 1.31, are
            // each judged against the 0.8 to 1.2 range.
            station.setUpDnLimit(1.2, 0.8);
            station.updateInfo(thickResultUI.updateItemEnum.Sn, "A001");
            station.updateInfo(thickResultUI.updateItemEnum.TestResult, 1.05);
            station.updateInfo(thickResultUI.updateItemEnum.TestResult, 1.31);

            uTextBox log = new uTextBox { Location = new Point(10, 210), Size = new Size(240, 190) };
            log.Append("uTextBox line\n");
            log.Append("red line\n", Color.Red);

            // gridHost is added instead of the grid, because the grid already sits inside it.
            form.Controls.AddRange(new Control[] { info, colorful, circular, signal, signalButton, gridHost, station, log });
            // Run shows the form and blocks until it is closed.
            Application.Run(form);
        }
    }
}
