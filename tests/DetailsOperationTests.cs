/*
 * Checks DetailsOperation against ini text written to a temporary file. The tests cover the
 * [Program] values, how [Function] and [Chip] lines are split, empty lists for missing sections,
 * and the order in which GetLangResource picks a cell's label and marks a disabled one.
 */
using Nova.SampleFrameWork.Utilities;
using ProgramInfo.Entity;
using System.IO;
using Xunit;

namespace ProgramInfo.Tests
{
    public class DetailsOperationTests
    {
        /// <summary>
        /// Also used by ViewModelTests. GetDetails fills IniInfo and ChipSupports on the returned
        /// object, so tests read parsed results from it.
        /// </summary>
        internal static ProgramFile WriteIni(string text)
        {
            var path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return new ProgramFile { FileName = "demo.rbf", FileIniPath = path };
        }

        [Fact]
        public void GetDetails_ReadsProgramFunctionsAndChips()
        {
            // Covers the parsing edges. The ";" line is skipped, and "0,Gamma, low" splits only at
            // its first comma, so the name keeps its comma. The bare "1" gives an empty name, and
            // a chip with no version gets null.
            var file = WriteIni(@"[Program]
Name=T1000
Version=V4.6.2
Type=Receiving card
TypeName=A8s
Describe=Full package
Time=2026-11-30
[Function]
; Byte,Bit=Enable,NameEn
0x02000222,1=1,Brightness
0x02000222,2=0,Gamma, low
0x02000231,5=1
[Chip]
IC2153_ND=0x2153
IC5153=0x5153,1.2.0
");
            var details = DetailsOperation.GetDetails(file);

            Assert.Equal(new[] { "T1000", "V4.6.2", "Receiving card", "A8s", "Full package", "2026-11-30" },
                new[] { details.ProgarmName, details.ProgarmVerStr, details.ProgarmTypeStr, details.ProgarmTypeName, details.ProgarmDescribe, details.ProgarmTime });
            var functions = file.IniInfo.functions;
            Assert.Equal(3, functions.Count);
            Assert.Equal(("0x02000222", (byte)2, false, "Gamma, low"), (functions[1].Byte, functions[1].Bit, functions[1].Enable, functions[1].NameEn));
            Assert.Equal(("0x02000231", (byte)5, true, ""), (functions[2].Byte, functions[2].Bit, functions[2].Enable, functions[2].NameEn));
            Assert.Equal(("IC2153_ND", "0x2153", null), (file.ChipSupports[0].ChipName, file.ChipSupports[0].ChipCode, file.ChipSupports[0].ChipVersion));
            Assert.Equal(("IC5153", "0x5153", "1.2.0"), (file.ChipSupports[1].ChipName, file.ChipSupports[1].ChipCode, file.ChipSupports[1].ChipVersion));
        }

        [Fact]
        public void GetDetails_MissingSectionsGiveEmptyLists()
        {
            // Only Name is present. The other [Program] keys come back as "", and the absent
            // [Function] and [Chip] sections give empty lists, not null.
            var file = WriteIni("[Program]\nName=T1000\n");

            var details = DetailsOperation.GetDetails(file);

            Assert.Equal("T1000", details.ProgarmName);
            Assert.Equal("", details.ProgarmVerStr);
            Assert.Empty(file.IniInfo.functions);
            Assert.Empty(file.ChipSupports);
        }

        [Fact]
        public void GetLangResource_NameThenDefaultLabelThenEmpty_DisabledMarked()
        {
            Assert.Equal("Brightness", DetailsOperation.GetLangResource(new Function { Byte = "0x02000222", Bit = 1, NameEn = "Brightness", Enable = true }));
            // Enable defaults to false, so the same named function gains the leading underscore.
            Assert.Equal("_Brightness", DetailsOperation.GetLangResource(new Function { Byte = "0x02000222", Bit = 1, NameEn = "Brightness" }));
            // The grid's placeholder: no name and not enabled, so the default label shows grey.
            Assert.Equal("_芯片版本", DetailsOperation.GetLangResource(new Function { Byte = "0x02000231", Bit = 5, NameEn = "" }));
            // A null NameEn also counts as empty, so the label again comes from Resources, here
            // without the marker because the function is enabled.
            Assert.Equal("芯片版本", DetailsOperation.GetLangResource(new Function { Byte = "0x02000231", Bit = 5, Enable = true }));
            // With no name and no label found, the text stays empty, and no underscore is added
            // because the marker needs Length > 0.
            Assert.Equal("", DetailsOperation.GetLangResource(new Function { Byte = "0x02000231", Bit = 6, NameEn = "" }));
        }
    }
}
