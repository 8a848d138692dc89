using Nova.SampleFrameWork.Utilities;
using System.Collections.Generic;

namespace ProgramInfo.Entity
{
    /// <summary>
    /// 固件文件: one firmware program as the host lists it. IniInfo and ChipSupports are read from
    /// the ini at FileIniPath by DetailsOperation.GetDetails.
    /// </summary>
    public class ProgramFile
    {
        public string FileName { get; set; }
        public string FileIniPath { get; set; }
        public string MCUVersion { get; set; }
        public string MCUNote { get; set; }
        public string FPGAVersion { get; set; }
        public string FPGANote { get; set; }
        public string Remark { get; set; }
        public IniInfo IniInfo { get; set; }
        public List<IniChipInfo> ChipSupports { get; set; }
    }
}
