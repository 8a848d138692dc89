// Stand-in for the maker's Nova.SampleFrameWork library: the firmware ini's function and chip records.
using System.Collections.Generic;

namespace Nova.SampleFrameWork.Utilities
{
    /// <summary>
    /// One function bit of the firmware: Byte is the address ("0x02000231"), Bit is 1 to 8.
    /// </summary>
    public class Function
    {
        public string Byte { get; set; }
        public byte Bit { get; set; }
        public string NameEn { get; set; }
        public bool Enable { get; set; }
    }

    /// <summary>
    /// A chip that the firmware supports; ChipCode is hex ("0x2153").
    /// </summary>
    public class IniChipInfo
    {
        public string ChipName { get; set; }
        public string ChipVersion { get; set; }
        public string ChipCode { get; set; }
    }

    public class IniInfo
    {
        public List<Function> functions { get; set; }
    }
}
