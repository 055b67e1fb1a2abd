/*
 * Holds one saved join setup: two input CSV paths, the join type, the key column index in each, an
 * output path, a save time and per-column output settings.
 */
using System;
using System.Collections.Generic;

namespace CJoin
{
    public class CJoinSetting
    {
        public int Index { get; set; }

        public string Name { get; set; }

        public string FilePathCSV1 { get; set; }

        public string FilePathCSV2 { get; set; }

        public Const.JOIN_TYPE JoinType { get; set; }

        public int JoinItemIndex1 { get; set; }

        public int JoinItemIndex2 { get; set; }

        public string FilePathOutput { get; set; }

        public DateTime SaveDate { get; set; }

        /// <summary>
        /// Starts as an empty list, so callers can add to it directly.
        /// </summary>
        public List<OutputSetting> OutputSettingList { get; set; } = new List<OutputSetting>();
    }
}
