/*
 * Describes one output column: its index, its name, the source CSV it comes from and a list of
 * conversion entries.
 */
using System.Collections.Generic;

namespace CJoin
{
    public class OutputSetting
    {
        public int Index { get; set; }

        public string Name { get; set; }

        public Const.CSV_TYPE FromCSV { get; set; }

        public List<StrConv.ConvData> ConvSetting { get; set; } = new List<StrConv.ConvData>();
    }
}
