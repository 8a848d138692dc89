// Stand-in for the maker's ChipCommon library: one known version of a chip.
namespace ChipCommon.Model
{
    public class ChipVersionInfo
    {
        public int MainVer { get; set; }
        public int SubVer { get; set; }
        public int BuildVer { get; set; }
    }
}
