using Nova.SampleFrameWork.Utilities;
using System.Collections.Generic;

namespace ProgramInfo.Entity
{
    /// <summary>
    /// 固件详情: the ini's [Program] section, and its functions grouped by address.
    /// </summary>
    public class DetailInfo
    {
        public string ProgarmName { get; set; }
        public string ProgarmVerStr { get; set; }
        public string ProgarmTypeStr { get; set; }
        public string ProgarmTypeName { get; set; }
        public string ProgarmDescribe { get; set; }
        public string ProgarmTime { get; set; }
        public Dictionary<string, List<Function>> dicDes { get; set; }
    }
}
