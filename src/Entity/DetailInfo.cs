/*
 * Carries the six [Program] values that DetailsOperation.GetDetails reads from a firmware ini; a
 * key the ini lacks gives an empty string.
 */
namespace ProgramInfo.Entity
{
    /// <summary>
    /// 固件详情: the ini's [Program] section.
    /// </summary>
    public class DetailInfo
    {
        public string ProgarmName { get; set; }
        public string ProgarmVerStr { get; set; }
        public string ProgarmTypeStr { get; set; }
        public string ProgarmTypeName { get; set; }
        public string ProgarmDescribe { get; set; }
        public string ProgarmTime { get; set; }
    }
}
