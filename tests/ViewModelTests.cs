/*
 * Drives ProgramDetailViewModel's lost-function tracking with functions parsed by GetDetails. The
 * test checks repeats, functions outside the ini, the tip text and its change notice. A second
 * test checks that the remark editor cuts text to 200 characters and shows the count.
 */
using Nova.SampleFrameWork.Utilities;
using ProgramInfo.MVVM;
using System.Collections.Generic;
using Xunit;

namespace ProgramInfo.Tests
{
    public class ViewModelTests
    {
        [Fact]
        public void LostFunctions_AreTheListedButDisabledOnes_NamedInTheTips()
        {
            var file = DetailsOperationTests.WriteIni("[Function]\n0x02000222,1=1,Brightness\n0x02000222,2=0,Gamma\n");
            DetailsOperation.GetDetails(file);
            var viewModel = new ProgramDetailViewModel();
            var changed = new List<string>();
            viewModel.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            // Disabled but absent from IniInfo.functions, so it is rejected. List.Contains
            // compares references here, so even an equal-looking copy of a listed function would
            // be rejected.
            var placeholder = new Function { Byte = "0x02000223", Bit = 1, NameEn = "" };

            viewModel.GetLostFunctionTips();
            Assert.Equal("", viewModel.LostFunctionTips);

            Assert.False(viewModel.IsLostFunctiontems(file.IniInfo.functions[0], file.IniInfo));
            Assert.True(viewModel.IsLostFunctiontems(file.IniInfo.functions[1], file.IniInfo));
            // The repeat call still returns true but adds nothing, leaving one entry.
            Assert.True(viewModel.IsLostFunctiontems(file.IniInfo.functions[1], file.IniInfo));
            Assert.False(viewModel.IsLostFunctiontems(placeholder, file.IniInfo));
            Assert.Single(viewModel.LoseFunctiontems);

            viewModel.GetLostFunctionTips();
            Assert.Contains("0x02000222 第2位 Gamma", viewModel.LostFunctionTips);
            Assert.DoesNotContain("Brightness", viewModel.LostFunctionTips);
            Assert.Contains(nameof(viewModel.LostFunctionTips), changed);
        }

        [Fact]
        public void Remark_IsCutTo200_AndCounted()
        {
            var viewModel = new ProgramInfoRemarkEditVM { Remark = new string('a', 250) };
            Assert.Equal(200, viewModel.Remark.Length);
            Assert.Equal("200/200", viewModel.RemarkLimit);

            // A null remark is expected to count as zero characters.
            viewModel.Remark = null;
            Assert.Equal("0/200", viewModel.RemarkLimit);
        }
    }
}
