/*
 * Four string conversions share the IStrConv contract: pass the input through, replace it with a
 * fixed value, replace substrings, or trim the ends. Each Convert reads positional options from
 * its params array in the order its OptionSetting list declares them. Too few options make each
 * conversion return its input, or trim whitespace in Trim's case. Index orders the methods for
 * sorting, and Fixed and Replace both use 3.
 */
using System;
using System.Collections.Generic;

namespace CJoin.StrConv.Logic
{
    /// <summary>
    /// 変換せずにそのまま返す
    /// </summary>
    public class None : IStrConv
    {
        /// <summary>ソート用INDEX番号</summary>
        public int Index { get; set; } = 0;
        public string DisplayName()
        {
            return "(変換しない)";
        }
        public string Convert(string before, params string[] options)
        {
            return before;
        }
        /// <summary>オプション入力／設定項目</summary>
        public List<Setting> OptionSetting { get; set; } = new List<Setting>();
    }
    /// <summary>
    /// 固定文字列に変換する
    /// </summary>
    public class Fixed : IStrConv
    {
        /// <summary>ソート用INDEX番号</summary>
        public int Index { get; set; } = 3;
        public string DisplayName()
        {
            return "固定文字";
        }
        public string Convert(string before, params string[] options)
        {
            if (options == null || options.Length < 1)
                return before;

            // Only the first option is used and any further options are ignored, so "abc" with
            // options ["X", "Y"] becomes "X".
            return options[0];
        }
        /// <summary>オプション入力／設定項目</summary>
        public List<Setting> OptionSetting { get; set; } = new List<Setting>() { new Setting("固定文字", Setting.OPTION_TYPE.STR) };
    }

    public class Replace : IStrConv
    {
        /// <summary>ソート用INDEX番号</summary>
        public int Index { get; set; } = 3;
        public string DisplayName()
        {
            return "置き換え";
        }
        public string Convert(string before, params string[] options)
        {
            before = BrarovexSoftwareCore.SYTATIATool.ConvertNullToSpace(before);
            // An empty search string is rejected here because string.Replace throws on an empty
            // oldValue, and with only one option nothing is replaced.
            if (options == null || options.Length < 2 || string.IsNullOrEmpty(options[0]))
                return before;

            // Every occurrence is replaced, for example "a-b-c" with options ["-", "/"] gives
            // "a/b/c".
            return before.Replace(options[0], options[1]);
        }
        /// <summary>オプション入力／設定項目</summary>
        public List<Setting> OptionSetting { get; set; } = new List<Setting>()
        {
            new Setting("置き換え前文字", Setting.OPTION_TYPE.STR),
            new Setting("置き換え後文字", Setting.OPTION_TYPE.STR)
        };
    }
    public class Trim : IStrConv
    {
        /// <summary>ソート用INDEX番号</summary>
        public int Index { get; set; } = 5;
        public string DisplayName()
        {
            return "トリム（文頭文末削除）";
        }
        public string Convert(string before, params string[] options)
        {
            before = BrarovexSoftwareCore.SYTATIATool.ConvertNullToSpace(before);
            // A null or empty option falls back to trimming whitespace rather than failing on
            // the character lookup below.
            if (options == null || options.Length < 1 || string.IsNullOrEmpty(options[0]))
                return before.Trim();

            // Only the first character of the option is trimmed, from both ends, so option "xy" on
            // "xxaxy" removes the leading "xx" and keeps the trailing "y", giving "axy".
            return before.Trim(options[0].ToCharArray()[0]);
        }
        /// <summary>オプション入力／設定項目</summary>
        public List<Setting> OptionSetting { get; set; } = new List<Setting>() { new Setting("削除対象の１文字を指定", Setting.OPTION_TYPE.STR) };
    }
}
