/*
 * Reads CSV files into field arrays and writes the join of two of them. Execute loads both inputs
 * with ReadCsv and drops their headers. It pairs rows on one key column per side, then renders
 * each pair through the setting's column list, conversions and Quote, and writes the whole text in
 * one call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.VisualBasic.FileIO;

namespace CJoin
{
    /// <summary>
    /// Reads CSV files and merges CSV1 and CSV2 as a CJoinSetting describes.
    /// </summary>
    public static class CsvJoin
    {
        /// <summary>Every record of the file, header first.</summary>
        public static List<string[]> ReadCsv(string path)
        {
            var records = new List<string[]>();
            using (var parser = new TextFieldParser(path, Encoding.UTF8))
            {
                parser.SetDelimiters(",");
                parser.HasFieldsEnclosedInQuotes = true;
                // Fields keep their spaces; removing them is the Trim conversion's job.
                parser.TrimWhiteSpace = false;
                while (!parser.EndOfData)
                {
                    records.Add(parser.ReadFields());
                }
            }
            return records;
        }

        /// <summary>Writes the merged CSV and returns the number of data rows written.</summary>
        public static int Execute(CJoinSetting setting)
        {
            Const.JOIN_TYPE type = setting.JoinType;
            // Every kind but CROSS needs both keys. The throw comes before any file is read or
            // written, so no output file is created.
            if (type != Const.JOIN_TYPE.CROSS
                && (setting.JoinItemIndex1 == Const.JOIN_NOT_SELECT || setting.JoinItemIndex2 == Const.JOIN_NOT_SELECT))
            {
                throw new InvalidOperationException("結合条件（キー項目）を指定してください。");
            }
            // Skip(1) drops the header, so a file that is empty or holds only a header gives no
            // rows.
            List<string[]> rows1 = ReadCsv(setting.FilePathCSV1).Skip(1).ToList();
            List<string[]> rows2 = ReadCsv(setting.FilePathCSV2).Skip(1).ToList();

            // RIGHT runs as LEFT with the sides swapped; each pair stays { CSV1 row, CSV2 row }.
            bool right = type == Const.JOIN_TYPE.RIGHT;
            List<string[]> outer = right ? rows2 : rows1;
            List<string[]> inner = right ? rows1 : rows2;
            int outerKey = right ? setting.JoinItemIndex2 : setting.JoinItemIndex1;
            int innerKey = right ? setting.JoinItemIndex1 : setting.JoinItemIndex2;
            var pairs = new List<string[][]>();
            foreach (string[] o in outer)
            {
                // Keys match by exact string equality, so "1" and "1 " differ. Two rows that are
                // both too short for their keys match each other, because both yield null.
                List<string[]> matches = type == Const.JOIN_TYPE.CROSS
                    ? inner : inner.Where(i => Field(i, innerKey) == Field(o, outerKey)).ToList();
                // INNER and CROSS drop an outer row with no match. LEFT and RIGHT keep it once,
                // paired with a null row whose fields all read as null.
                if (matches.Count == 0 && (right || type == Const.JOIN_TYPE.LEFT))
                {
                    matches.Add(null);
                }
                foreach (string[] i in matches)
                {
                    pairs.Add(right ? new[] { i, o } : new[] { o, i });
                }
            }

            var sb = new StringBuilder();
            sb.Append(string.Join(",", setting.OutputSettingList.Select(s => Quote(s.Name)))).Append("\r\n");
            foreach (string[][] pair in pairs)
            {
                sb.Append(string.Join(",", setting.OutputSettingList.Select(s =>
                {
                    // Any FromCSV other than CSV1 reads the CSV2 row. Conversions run in list
                    // order and receive null from a missing row; Quote writes a value that is
                    // still null as an empty field.
                    string value = Field(pair[s.FromCSV == Const.CSV_TYPE.CSV1 ? 0 : 1], s.Index);
                    foreach (StrConv.ConvData conv in s.ConvSetting)
                    {
                        value = conv.Convert(value);
                    }
                    return Quote(value);
                }))).Append("\r\n");
            }
            // Encoding.UTF8 adds a byte order mark. Every line, the last included, ends with CRLF.
            File.WriteAllText(setting.FilePathOutput, sb.ToString(), Encoding.UTF8);
            return pairs.Count;
        }

        private static string Field(string[] row, int index)
        {
            // Returns null for the missing side of an outer join or for an index outside the row.
            return row != null && index >= 0 && index < row.Length ? row[index] : null;
        }

        private static string Quote(string value)
        {
            if (value == null)
            {
                return "";
            }
            // Only values holding a comma, quote, CR or LF are quoted, with inner quotes doubled:
            // a"b becomes "a""b", while "Osaka " keeps its trailing space unquoted.
            return value.IndexOfAny(new[] { ',', '"', '\r', '\n' }) < 0 ? value : "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
