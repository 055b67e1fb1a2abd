/*
 * Shared constants: a marker for an unselected join column, plus enums naming the CSV sources and
 * the join kinds.
 */
namespace CJoin
{
    public class Const
    {
        public const int JOIN_NOT_SELECT = -1;

        public enum CSV_TYPE
        {
            CSV1 = 1,
            CSV2 = 2,
            OUTPUT_CSV = 3,
        }

        public enum JOIN_TYPE
        {
            INNER = 0,
            LEFT = 1,
            RIGHT = 2,
            CROSS = 3,
        }

    }
}
