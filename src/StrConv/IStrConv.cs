using System;
using System.Collections.Generic;

namespace CJoin.StrConv
{
    /// <summary>
    /// 文字列変換方式のインターフェース
    /// </summary>
    interface IStrConv
    {
        /// <summary>ソート用INDEX番号</summary>
        int Index { get; set; }
        /// <summary>表示名を取得</summary>
        /// <returns>表示名</returns>
        string DisplayName();
        /// <summary>変換処理</summary>
        /// <param name="before">変換前</param>
        /// <param name="options">オプションなど</param>
        /// <returns>変換後</returns>
        string Convert(string before, params string[] options);
        /// <summary>オプション入力／設定項目</summary>
        List<Setting> OptionSetting { get; set; }
    }

}
