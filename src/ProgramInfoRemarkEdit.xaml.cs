/*
 * Dialog for editing a firmware file's remark. The view model starts with the current remark and
 * limits it to 200 characters. Only Confirm writes back into the ProgramFile passed in; Cancel and
 * the close control leave it unchanged and return false.
 */
#region Namespaces

using Common.Controls;
using ProgramInfo.Entity;
using ProgramInfo.MVVM;
using System.Windows;
using System.Windows.Input;

#endregion

namespace ProgramInfo
{
    /// <summary>
    /// 编辑固件备注
    /// </summary>
    public partial class ProgramInfoRemarkEdit : Window
    {
        /// <summary>
        /// 固件文件
        /// </summary>
        ProgramFile _programFile;

        ProgramInfoRemarkEditVM _viewModel;
        public ProgramInfoRemarkEdit(ProgramFile programFile)
        {
            InitializeComponent();
            _programFile = programFile;
            _viewModel = new ProgramInfoRemarkEditVM() { 
                Remark = programFile.Remark
            };
            DataContext =_viewModel;
        }

        #region Event Handler


        private void btn_closewindow_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        #endregion

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }

        private void btnConfirm_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;

            var remark = _viewModel.Remark ?? "";
            // Outer whitespace is trimmed first, then line breaks and tabs are removed, so "
            // a\r\nb\t " is stored as "ab". Spaces inside the text remain.
            remark = remark.Trim().Replace("\r","")
                .Replace("\n","")
                .Replace("\t","");
            _programFile.Remark = remark;
            this.Close();
        }

        
    }
}
