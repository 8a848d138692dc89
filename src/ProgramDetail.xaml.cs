/*
 * Shows a firmware file's details. RefreshFunctionDesc copies the file's description fields into a
 * view model and fills in chip versions. It then rebuilds a grid of function cells, with one row
 * per function byte from address 0x222 upward and eight columns for that byte's bits.
 * putDataToFunctionListGrid builds each cell and places it through Add2Grid. The file kept by the
 * refresh is what the remark button edits in a modal dialog, and a confirmed edit updates the view
 * model and is broadcast on the default messenger. A mouse-wheel handler hands scrolling to the
 * enclosing ScrollViewer when an inner one reaches its top or bottom.
 */
using ChipCommon.Helper;
using ChipCommon.Model;
using Common.Controls;
using ProgramInfo.Entity;
using ProgramInfo.MVVM;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ProgramInfo
{
    /// <summary>
    /// ProgramDetail.xaml 的交互逻辑
    /// </summary>
    public partial class ProgramDetail : UserControl
    {
        private ProgramDetailViewModel viewModel;
        /// <summary>
        /// Brushes shared by the cells: normal text, cell borders, and grey text for unsupported or
        /// empty bits.
        /// </summary>
        private Brush foreground = new SolidColorBrush(Color.FromRgb(51, 51, 51));
        private Brush borderBrush = new SolidColorBrush(Color.FromRgb(186, 186, 186));
        private Brush colBackBrush = new SolidColorBrush(Color.FromRgb(222, 222, 222));
        private Brush notSupportBrush = new SolidColorBrush(Color.FromRgb(171, 171, 171));


        public ProgramDetail()
        {
            InitializeComponent();
            this.viewModel = new ProgramDetailViewModel();
            this.DataContext = viewModel;
        }


        /// <summary>
        /// 刷新固件描述
        /// </summary>
        /// <param name="programFile"></param>
        public void RefreshFunctionDesc(ProgramFile programFile)
        {

            // Any exception below, such as a malformed hex address, hides the whole tab. Cells
            // already added stay in the grid.
            try
            {
                // A null file or a missing ini file hides the tab and leaves _programFile as it
                // was, so the remark button still edits the file shown before.
                if (!File.Exists(programFile?.FileIniPath))
                {
                    tabFunctionDesc.Visibility = Visibility.Collapsed;
                    return;
                }
              // Kept for btnRemark_Click, which does nothing until a file has been shown here.
              this._programFile = programFile;
                DetailInfo details = DetailsOperation.GetDetails(programFile);
                viewModel.ProName = details.ProgarmName;
                viewModel.ProVersion = details.ProgarmVerStr;
                viewModel.ProType = details.ProgarmTypeStr;
                viewModel.DeviceType = details.ProgarmTypeName;
                viewModel.ProDesc = details.ProgarmDescribe;
                viewModel.ProTime = details.ProgarmTime;
                viewModel.MCUVersion = programFile.MCUVersion;
                viewModel.MCUNote = programFile.MCUNote;
                viewModel.FPGAVersion = programFile.FPGAVersion;
                viewModel.FPGANote = programFile.FPGANote;
                viewModel.Remark = programFile.Remark;
                // Runs before SupportChips is built, so the sort below sees chip names with "_ND"
                // already removed.
                GetChipVersion(programFile);

                viewModel.SupportChips = new System.Collections.ObjectModel.ObservableCollection<Nova.SampleFrameWork.Utilities.IniChipInfo>
                    (programFile.ChipSupports.OrderBy(x => x.ChipName));

                // Emptied before the cells are evaluated again, so entries from a previous file do
                // not carry over.
                if (viewModel.LoseFunctiontems.Any())
                {
                    viewModel.LoseFunctiontems.Clear();
                }

                // Children and all definitions are cleared because the number of rows depends on
                // the new file.
                this.gridFunctionDesc.Children.Clear();
                this.gridFunctionDesc.RowDefinitions.Clear();
                this.gridFunctionDesc.ColumnDefinitions.Clear();

                // Takes the last three hex digits of each function's Byte as its address. For
                // example, "0x02000231" gives 0x231 = 561, so rows = 561 - 546 + 1 = 16. With no
                // functions the default 544 gives -1 rows, and the loops below then add none. A
                // null entry or a null Byte counts as 0.
                int maxFunctionAddrOffset = programFile.IniInfo.functions?.Select(s => Convert.ToInt32(s?.Byte?.Substring(Math.Max(s.Byte.Length, 3) - 3) ?? "0", 16)).DefaultIfEmpty(544).Max() ?? 544;
                //行 = 最大功能地址 - 546(0x222) + 1
                var rows = maxFunctionAddrOffset - 0x222 + 1;

                //列数默认为8
                var col = 8;

                //添加列
                for (int i = 0; i < col; i++)
                {
                    // Eight fixed-width columns, one for each bit of a function byte.
                    gridFunctionDesc.ColumnDefinitions.Add(new ColumnDefinition() { Width = new GridLength(160) });
                }
                //添加行
                for (int i = 0; i < rows; i++)
                {
                    gridFunctionDesc.RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto, MinHeight = 30 });
                }

                //添加数据
                for (int row = 0; row < rows; row++)
                {
                    for (byte c = 0; c < col; c++)
                    {
                        putDataToFunctionListGrid(row, c, programFile);
                    }
                }
                // Assumes every row is at its 30-pixel minimum; a row whose text wraps grows
                // taller than this.
                viewModel.ChipHeight = gridFunctionDesc.RowDefinitions.Count*30;
                viewModel.GetLostFunctionTips();
                tabFunctionDesc.Visibility = Visibility.Visible;
                
            }
            catch
            {
                tabFunctionDesc.Visibility = Visibility.Collapsed;
            }            
        }

        /// <summary>
        /// Builds one cell for a row and a bit column. It looks for the ini function at address
        /// 0x222 + row whose Bit equals col + 1 and takes its localized text. When nothing matches
        /// or that text is empty, it falls back to a generated function for the same slot.
        /// </summary>
        private void putDataToFunctionListGrid(int row, byte col, ProgramFile programFile)
        {
            // 不支持功能组  跳过
            if (programFile.IniInfo == null || programFile.IniInfo.functions == null)
                return;

            // Get Function text from ini
            string text = "";
            bool isLostFunction = false;

            foreach (Nova.SampleFrameWork.Utilities.Function fun in programFile.IniInfo.functions)
            {
                // Drops the "0x" prefix and keeps the low 12 bits as lowercase hex without leading
                // zeros, so "0x02000231" becomes "231" and matches row 15.
                string hexAddr = Convert.ToString(Convert.ToInt32(fun.Byte.Substring(2), 16) & 0xfff, 16);

                // Bits are numbered 1 to 8, so column 0 matches Bit 1.
                if ((row + 0x222).ToString("X") == hexAddr.ToUpper() && fun.Bit == col + 1)
                {
                    isLostFunction = viewModel.IsLostFunctiontems(fun, programFile.IniInfo);
                    text = DetailsOperation.GetLangResource(fun);
                    break;
                }
            }
            // Builds the slot's address in the ini's form, so row 0 gives "0x02000222". The hex
            // digits here are lowercase.
            var defaultFunction = new Nova.SampleFrameWork.Utilities.Function() {
                Byte = "0x02000" + Convert.ToString(0x222 + row, 16),
                Bit = (byte)(col + 1),
                NameEn = ""
            };

            if (string.IsNullOrEmpty(text))
            {
                text = DetailsOperation.GetLangResource(defaultFunction);
            }


            // Add Text
            TextBlock descText = new TextBlock()
            {
                Text = text,
                FontSize = 12,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Center,
                Foreground = foreground,
                TextWrapping = TextWrapping.WrapWithOverflow
            };

            // A leading underscore in the resource text marks the bit as unsupported, so the text
            // is shown grey without the underscore.
            if (text.StartsWith("_"))
            {
                descText.Foreground = notSupportBrush;
                descText.Text = text.Substring(1);
            }

            // An empty result is still placed as a grey blank cell, so every slot of the grid gets
            // a bordered cell.
            if (string.IsNullOrEmpty(text))
            {
                descText.Foreground = notSupportBrush;
                descText.Text = string.Empty;
            }

            // Add textBlock to border
            Border functionBorder = new Border()
            {
                BorderThickness = new Thickness(col == 7 ? 1 : 0, 0, 1, 1),
                BorderBrush = borderBrush,
                Padding = new Thickness(10, 0, 0, 0),
                Child = descText
            };

            // Add Border
            col = (byte)(7 - col);
            // The column was just mirrored, so Bit 1 sits in the rightmost column 7 and Bit 8 in
            // column 0, where the left border set above appears. Cells in the first row get a top
            // border, and its leftmost cell gets all four sides.
            if(row==0)
                functionBorder.BorderThickness = new Thickness(0, 1, 1, 1);

            if (row == 0 && col == 0)
                functionBorder.BorderThickness = new Thickness(1, 1, 1, 1);

            // Cells that the view model reports as lost functions get a pale red background.
            if (isLostFunction)
            {
                functionBorder.Background = new SolidColorBrush(Colors.MistyRose);
            }
            Add2Grid(functionBorder, row, col);
        }


        /// <summary>
        /// Adds the cell to the grid, then sets its attached row and column.
        /// </summary>
        private void Add2Grid(Border b, int rowIndex, int colIndex)
        {
            gridFunctionDesc.Children.Add(b);

            Grid.SetColumn(b, colIndex);
            Grid.SetRow(b, rowIndex);
        }
        ProgramInfoRemarkEdit _editView;
        ProgramFile _programFile;

        /// <summary>
        /// Opens the remark editor for the file last shown by RefreshFunctionDesc.
        /// </summary>
        private void btnRemark_Click(object sender, RoutedEventArgs e)
        {
            if (_programFile == null)
            {
                return;
            }
            // Any earlier editor instance is closed first, and errors while closing it are
            // ignored.
            if (_editView != null)
            {
                try
                {
                    _editView.Close();
                }
                catch
                {
                 
                }
            }
            
            _editView =new ProgramInfoRemarkEdit(_programFile);
            // Read before the dialog opens, because confirming writes the new remark straight into
            // _programFile.
            var old = _programFile.Remark;

            if ( _editView.ShowDialog() == true)
            {
                
                viewModel.Remark = _programFile.Remark;
                // Sent under the token "ProgramFile.EditRemark" with the file name, the new
                // remark, and a message that holds both the old and the new value.
                GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(new Dictionary<string, string>()
                {
                    {"msg", _programFile.FileName+",old: "+old+Environment.NewLine +"new: "+ _programFile.Remark },
                    {"programfileName", _programFile.FileName },
                    {"remark", _programFile.Remark }
                }, "ProgramFile.EditRemark");
            }
        }

        /// <summary>
        /// 滚动时，让子表格的滚动条交出滚动权，让scrollview滚
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChildScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // For a FilterDataGrid, the first ScrollViewer in its visual tree is used; a
            // ScrollViewer sender is used directly; any other sender is ignored.
            ScrollViewer childViewer = null;
            if(sender is FilterDataGrid filterDataGrid)
            {
                childViewer=FindChild<ScrollViewer>(filterDataGrid);
            }
            else if(sender is ScrollViewer scrollViewer)
            {
                childViewer=scrollViewer;
            }

            if(childViewer==null)
            {
                return;
            }
            var parentViewer = GetParentScrollViewer(childViewer);

            // The event is taken only when the inner viewer is already at its end in the wheel's
            // direction. At the bottom with Delta -120, for example, the parent moves down by 120.
            // Otherwise the inner viewer scrolls as usual.
            if (parentViewer != null
                && ((childViewer.VerticalOffset >= childViewer.ScrollableHeight && e.Delta < 0)
                    ||(childViewer.VerticalOffset<=0 && e.Delta>0)))
            {
                e.Handled = true;
                // 将滚动事件转交给父级ScrollViewer
                var offset = parentViewer.VerticalOffset - e.Delta;
                parentViewer.ScrollToVerticalOffset(offset);
            }
        }

        /// <summary>
        /// Starts from the element's parent, so it returns the nearest enclosing ScrollViewer
        /// rather than the element itself. Returns null once it passes the root.
        /// </summary>
        private static ScrollViewer GetParentScrollViewer(DependencyObject element)
        {
            DependencyObject parent = VisualTreeHelper.GetParent(element);
            while (parent != null)
            {
                if (parent is ScrollViewer scrollViewer)
                {
                    return scrollViewer;
                }
                parent = VisualTreeHelper.GetParent(parent);
            }
            return null;
        }
        /// <summary>
        /// Depth-first search that checks each child before descending into it and returns the
        /// first descendant of type T, or null when there is none.
        /// </summary>
        private static T FindChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T result)
                    return result;
                var childResult = FindChild<T>(child);
                if (childResult != null)
                    return childResult;
            }
            return null;
        }

        /// <summary>
        /// Strips "_ND" from each supported chip's name and fills in missing chip versions. A
        /// version that is already set is kept. "1.0.0" is used when the ini has no enabled
        /// function at "0x02000231" bit 5, or when the helper knows no version for the chip's code.
        /// </summary>
        private void GetChipVersion(ProgramFile programFile)
        {
            var chipVersionFunction = programFile.IniInfo.functions?.FirstOrDefault(t => t.Bit == 5 && t.Byte == "0x02000231");
            bool chipVersionEnabled = chipVersionFunction != null && chipVersionFunction.Enable;
            foreach (Nova.SampleFrameWork.Utilities.IniChipInfo chip in programFile.ChipSupports)
            {
                chip.ChipName = chip.ChipName.Replace("_ND", "");
                if (!string.IsNullOrEmpty(chip.ChipVersion)) continue;
                else if (!chipVersionEnabled)
                {
                    chip.ChipVersion = "1.0.0";
                    continue;
                }

                
                // ChipCode is parsed as hex.
                var chipVersions = ChipVersionHelper.GetChipVersionsByCode(Convert.ToInt32(chip.ChipCode, 16), 0);
                if (!chipVersions.Any())
                {
                    chip.ChipVersion = "1.0.0";
                    continue;
                }else if(chipVersions.Count>1)
                {
                    // When several versions are known, the one with main version 2 is chosen.
                    chip.ChipVersion = ChipVersionHelper.GetVersionStr(chipVersions.FirstOrDefault(t => t.MainVer == 2));
                }
                else
                    chip.ChipVersion=ChipVersionHelper.GetVersionStr(chipVersions.FirstOrDefault());



            }



        }

    }
}
