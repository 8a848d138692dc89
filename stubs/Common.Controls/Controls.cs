// Stand-in for the maker's Common.Controls library: plain WPF controls under the names the XAML uses.
using System.Windows.Controls;

namespace Common.Controls
{
    public class FilterDataGrid : DataGrid
    {
    }

    public class NovaButton : Button
    {
    }
}
