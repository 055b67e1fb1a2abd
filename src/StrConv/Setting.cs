/*
 * Describes one option of a conversion: its name, shown as the option cell's tooltip, and its
 * input type, of which STR is the only one.
 */
namespace CJoin.StrConv
{
    /// <summary>
    /// オプション入力／設定項目
    /// </summary>
    public class Setting
    {
        public enum OPTION_TYPE
        {
            STR,
        }

        public string Name { get; set; }

        public OPTION_TYPE OptionType { get; set; }

        public Setting(string name, OPTION_TYPE optionType)
        {
            Name = name;
            OptionType = optionType;
        }
    }
}
