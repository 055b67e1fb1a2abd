/*
 * Runs CsvJoin.Execute on two small files for each join kind and compares the written file and the
 * returned count with expected text. It also checks that a missing key throws before any output
 * exists.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CJoin.StrConv;
using Xunit;

namespace CJoin.Tests
{
    public class CsvJoinTests
    {
        /// <summary>Two small CSV files: CSV2 repeats key 1, each side has an unmatched row.</summary>
        public static CJoinSetting MakeSetting(Const.JOIN_TYPE type, int key1, int key2)
        {
            // A new folder per call keeps test runs from sharing files.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(dir);
            // The quoted "Sato, A" checks comma handling. "Osaka " checks that trailing spaces
            // survive reading and writing.
            File.WriteAllText(Path.Combine(dir, "1.csv"), "id,name\r\n1,\"Sato, A\"\r\n2,Suzuki\r\n");
            File.WriteAllText(Path.Combine(dir, "2.csv"), "key,city\r\n1,Tokyo\r\n3,Nagoya\r\n1,Osaka \r\n");
            var setting = new CJoinSetting
            {
                FilePathCSV1 = Path.Combine(dir, "1.csv"),
                FilePathCSV2 = Path.Combine(dir, "2.csv"),
                FilePathOutput = Path.Combine(dir, "out.csv"),
                JoinType = type,
                JoinItemIndex1 = key1,
                JoinItemIndex2 = key2,
            };
            setting.OutputSettingList.Add(new OutputSetting { Index = 1, Name = "name", FromCSV = Const.CSV_TYPE.CSV1 });
            // The city column runs Replace o to 0, so "Tokyo" is written as "T0ky0", while "Osaka
            // " has no lower-case o and stays as it is.
            setting.OutputSettingList.Add(new OutputSetting
            {
                Index = 1,
                Name = "city",
                FromCSV = Const.CSV_TYPE.CSV2,
                ConvSetting = { new ConvData { ConvName = "Replace", Options = new List<string> { "o", "0" } } },
            });
            return setting;
        }

        [Theory]
        [InlineData(Const.JOIN_TYPE.INNER, "\"Sato, A\",T0ky0|\"Sato, A\",Osaka |")]
        [InlineData(Const.JOIN_TYPE.LEFT, "\"Sato, A\",T0ky0|\"Sato, A\",Osaka |Suzuki,|")]
        [InlineData(Const.JOIN_TYPE.RIGHT, "\"Sato, A\",T0ky0|,Nag0ya|\"Sato, A\",Osaka |")]
        [InlineData(Const.JOIN_TYPE.CROSS, "\"Sato, A\",T0ky0|\"Sato, A\",Nag0ya|\"Sato, A\",Osaka |Suzuki,T0ky0|Suzuki,Nag0ya|Suzuki,Osaka |")]
        public void JoinKindsPairRowsAsDescribed(Const.JOIN_TYPE type, string rows)
        {
            CJoinSetting setting = MakeSetting(type, 0, 0);
            int count = CsvJoin.Execute(setting);
            Assert.Equal("name,city\r\n" + rows.Replace("|", "\r\n"), File.ReadAllText(setting.FilePathOutput));
            // Each expected row ends with |, so Split gives one more piece than there are rows:
            // "a|b|" gives 3 pieces for 2 rows.
            Assert.Equal(rows.Split('|').Length - 1, count);
        }

        [Fact]
        public void MissingKeyThrowsAndWritesNothing()
        {
            CJoinSetting setting = MakeSetting(Const.JOIN_TYPE.INNER, 0, Const.JOIN_NOT_SELECT);
            Assert.Throws<InvalidOperationException>(() => CsvJoin.Execute(setting));
            // No file here shows the throw came before the write.
            Assert.False(File.Exists(setting.FilePathOutput));
        }
    }
}
