/*
 * Hosts a ProgramDetail for one file. The constructor centers the window, lets a left-button drag
 * anywhere move it, and fills the detail view right away. The close control closes the window.
 */
using ProgramInfo.Entity;
using System;
using System.Windows;
using System.Windows.Input;

namespace ProgramInfo
{
    /// <summary>
    /// ProgramDetailWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ProgramDetailWindow : Window
    {
        public ProgramDetailWindow(ProgramFile programFile)
        {
            InitializeComponent();
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.MouseDown += (s,e) =>
            {
                if (e.ChangedButton==MouseButton.Left)
                {
                    // DragMove throws if the button is no longer held, so its errors are
                    // swallowed.
                    try
                    {
                        DragMove();
                    }
                    catch (Exception)
                    {
                    }
                }
            };
            // Called after InitializeComponent because programDetail is created there.
            programDetail.RefreshFunctionDesc(programFile);
        }

        private void Btn_CloseWindow_MouseDown(object sender,MouseButtonEventArgs e)
        {
            this.Close();
        }
    }
}
