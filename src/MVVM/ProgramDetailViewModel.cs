using GalaSoft.MvvmLight;
using Nova.SampleFrameWork.Utilities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace ProgramInfo.MVVM
{
    /// <summary>
    /// What ProgramDetail shows of one firmware file. The control sets the values after binding,
    /// so each set raises PropertyChanged.
    /// </summary>
    public class ProgramDetailViewModel : ViewModelBase
    {
        string _proName, _proVersion, _proType, _deviceType, _proDesc, _proTime;
        string _mcuVersion, _mcuNote, _fpgaVersion, _fpgaNote, _remark, _lostFunctionTips;
        ObservableCollection<IniChipInfo> _supportChips;
        double _chipHeight;

        public string ProName { get => _proName; set => Set(ref _proName, value); }
        public string ProVersion { get => _proVersion; set => Set(ref _proVersion, value); }
        public string ProType { get => _proType; set => Set(ref _proType, value); }
        public string DeviceType { get => _deviceType; set => Set(ref _deviceType, value); }
        public string ProDesc { get => _proDesc; set => Set(ref _proDesc, value); }
        public string ProTime { get => _proTime; set => Set(ref _proTime, value); }
        public string MCUVersion { get => _mcuVersion; set => Set(ref _mcuVersion, value); }
        public string MCUNote { get => _mcuNote; set => Set(ref _mcuNote, value); }
        public string FPGAVersion { get => _fpgaVersion; set => Set(ref _fpgaVersion, value); }
        public string FPGANote { get => _fpgaNote; set => Set(ref _fpgaNote, value); }
        public string Remark { get => _remark; set => Set(ref _remark, value); }
        public ObservableCollection<IniChipInfo> SupportChips { get => _supportChips; set => Set(ref _supportChips, value); }
        /// <summary>
        /// Height of the supported-chips grid, the function grid's rows at 30 each.
        /// </summary>
        public double ChipHeight { get => _chipHeight; set => Set(ref _chipHeight, value); }
        /// <summary>
        /// The functions that the ini lists but does not enable, named by GetLostFunctionTips.
        /// </summary>
        public string LostFunctionTips { get => _lostFunctionTips; set => Set(ref _lostFunctionTips, value); }

        /// <summary>
        /// 未启用的功能: listed in the ini but not enabled.
        /// </summary>
        public List<Function> LoseFunctiontems { get; } = new List<Function>();

        /// <summary>
        /// True when the ini lists the function but does not enable it; it is then kept, once, in
        /// LoseFunctiontems.
        /// </summary>
        public bool IsLostFunctiontems(Function fun, IniInfo iniInfo)
        {
            if (fun.Enable || !iniInfo.functions.Contains(fun))
            {
                return false;
            }
            if (!LoseFunctiontems.Contains(fun))
            {
                LoseFunctiontems.Add(fun);
            }
            return true;
        }

        /// <summary>
        /// Names each lost function in LostFunctionTips, which is empty when there is none.
        /// </summary>
        public void GetLostFunctionTips()
        {
            LostFunctionTips = LoseFunctiontems.Any()
                ? "以下功能未启用：" + Environment.NewLine
                    + string.Join(Environment.NewLine, LoseFunctiontems.Select(f => $"{f.Byte} 第{f.Bit}位 {f.NameEn}".TrimEnd()))
                : "";
        }
    }
}
