/*
 * Drives FormMain and its join dialog in code. It checks that join choices made in the dialog
 * reach Execute, that pressing OK with no kind keeps CROSS, and that settings saved in one window
 * load in the next.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace CJoin.Tests
{
    public class FormMainTests
    {
        /// <summary>Opens FormJoin on the main form, lets the test pick, and presses OK.</summary>
        static void PickJoin(FormMain frmMain, Action<Control.ControlCollection> pick)
        {
            using (var frmJoin = new FormJoin(frmMain))
            {
                // Show is used instead of ShowDialog, which would block until the dialog closed,
                // so the test can set controls before pressing OK.
                frmJoin.Show();
                pick(frmJoin.Controls);
                ((Button)frmJoin.Controls["ButtonOK"]).PerformClick();
            }
        }

        [Fact]
        public void JoinDialogKeysAndKindDriveTheMerge()
        {
            // The setting says INNER on column 1, but the dialog then picks column 0 on both sides
            // and LEFT, and those choices are what GetSetting passes on.
            CJoinSetting setting = CsvJoinTests.MakeSetting(Const.JOIN_TYPE.INNER, 1, 1);
            using (var frmMain = new FormMain())
            {
                frmMain.SetSetting(setting);
                PickJoin(frmMain, c =>
                {
                    ((ComboBox)c["ComboBoxCSV1"]).SelectedIndex = 0;
                    ((ComboBox)c["ComboBoxCSV2"]).SelectedIndex = 0;
                    ((RadioButton)c["RadioButtonLeft"]).Checked = true;
                });
                // LEFT on id gives two Sato rows for key 1 and one Suzuki row with an empty city.
                Assert.Equal(3, CsvJoin.Execute(frmMain.GetSetting()));
            }
            Assert.Equal("name,city\r\n\"Sato, A\",T0ky0\r\n\"Sato, A\",Osaka \r\nSuzuki,\r\n", File.ReadAllText(setting.FilePathOutput));
        }

        [Fact]
        public void CrossShowsNoKindAndKeepsCrossUntilOneIsPicked()
        {
            using (var frmMain = new FormMain())
            {
                PickJoin(frmMain, c => Assert.False(((RadioButton)c["RadioButtonINNER"]).Checked));
                Assert.Equal(Const.JOIN_TYPE.CROSS, frmMain.JoinType);
                PickJoin(frmMain, c => ((RadioButton)c["RadioButtonINNER"]).Checked = true);
                Assert.Equal(Const.JOIN_TYPE.INNER, frmMain.JoinType);
            }
        }

        /// <summary>
        /// Serializing one setting lets two settings be compared field by field as text.
        /// </summary>
        static string Xml(CJoinSetting setting)
        {
            var writer = new StringWriter();
            new XmlSerializer(typeof(CJoinSetting)).Serialize(writer, setting);
            return writer.ToString();
        }

        [Fact]
        public void SavedSettingsComeBackInANewWindow()
        {
            string expected = null;
            try
            {
                using (var frmMain = new FormMain())
                {
                    frmMain.Show();
                    foreach (string name in new[] { "A", "B" })
                    {
                        frmMain.SetSetting(CsvJoinTests.MakeSetting(name == "A" ? Const.JOIN_TYPE.LEFT : Const.JOIN_TYPE.RIGHT, 0, name == "A" ? 1 : 0));
                        // Only A's setting is kept. It has no name, date or index, like the
                        // GetSetting result after reload, so the XML must match.
                        expected = expected ?? Xml(frmMain.GetSetting());
                        frmMain.Controls["ComboBoxSetting"].Text = name;
                        ((Button)frmMain.Controls["ButtonSave"]).PerformClick();
                    }
                }
                // A new window re-reads the file on Load, which Show below raises.
                using (var frmMain = new FormMain())
                {
                    frmMain.Show();
                    var combo = (ComboBox)frmMain.Controls["ComboBoxSetting"];
                    Assert.Equal(new[] { "A", "B" }, combo.Items.Cast<string>());
                    combo.SelectedIndex = 0;
                    Assert.Equal(expected, Xml(frmMain.GetSetting()));
                }
            }
            finally
            {
                // The settings file sits next to the program, so it is deleted to keep later runs
                // from loading these entries.
                File.Delete(Path.Combine(Application.StartupPath, "CJoinSetting.xml"));
            }
        }
    }
}
