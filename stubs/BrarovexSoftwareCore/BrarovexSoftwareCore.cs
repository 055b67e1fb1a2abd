// Stand-in for the maker's core library BrarovexSoftwareCore, which no registry serves:
// only the members this program calls.
using System.Windows.Forms;

namespace BrarovexSoftwareCore
{
    public static class JSKTool
    {
        public static string ConvertNullToSpace(object value)
        {
            return value == null ? "" : value.ToString();
        }
    }

    public static class SYTATIATool
    {
        public static string ConvertNullToSpace(string value)
        {
            return value ?? "";
        }
    }
}

namespace BrarovexSoftwareCore.GUI
{
    public class FormBase : Form
    {
    }
}
