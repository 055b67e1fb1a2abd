/*
 * Main window that gathers a join setting from its controls and runs it. Choosing CSV1 or CSV2
 * lists that file's header columns, and double-clicking one adds an output row whose Tag holds the
 * column index. The join dialog writes the public join fields, and GetSetting turns all of this
 * into a CJoinSetting for CsvJoin.Execute; SetSetting refills the controls from one. Saved
 * settings live in an XML file next to the program, and SettingList must keep the same order as
 * ComboBoxSetting's items, because a selected item's index picks its setting.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using BrarovexSoftwareCore;
using BrarovexSoftwareCore.GUI;
using CJoin.StrConv;

namespace CJoin
{
    /// <summary>
    /// Main window: input and output files, join condition, output columns and saved settings.
    /// </summary>
    public class FormMain : FormBase
    {
        /// <summary>CROSS while no join condition is set.</summary>
        public Const.JOIN_TYPE JoinType = Const.JOIN_TYPE.CROSS;
        /// <summary>
        /// Column positions of the key in each CSV, set by the join dialog and cleared on Abort.
        /// Execute refuses JOIN_NOT_SELECT unless the kind is CROSS.
        /// </summary>
        public int JoinIndexCSV1 = Const.JOIN_NOT_SELECT;
        public int JoinIndexCSV2 = Const.JOIN_NOT_SELECT;
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(List<CJoinSetting>));
        private readonly string SettingFilePath = Path.Combine(Application.StartupPath, "CJoinSetting.xml");
        /// <summary>
        /// Index i here is item i of ComboBoxSetting; Load fills both in the same order and Save
        /// appends to both.
        /// </summary>
        private List<CJoinSetting> SettingList = new List<CJoinSetting>();

        public FormMain()
        {
            InitializeComponent();
            // The combo column offers display names in ConvList order. GetConv maps a chosen name
            // back to its conversion, so display names must differ.
            ColumnConv.Items.AddRange(ConvData.ConvList.Select(c => c.DisplayName()).ToArray());
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
            if (File.Exists(SettingFilePath))
            {
                using (var reader = new StreamReader(SettingFilePath))
                {
                    SettingList = (List<CJoinSetting>)Serializer.Deserialize(reader);
                }
            }
            ComboBoxSetting.Items.AddRange(SettingList.Select(s => s.Name).ToArray());
        }

        public CJoinSetting GetSetting()
        {
            var setting = new CJoinSetting
            {
                FilePathCSV1 = TextBoxCSV1.Text,
                FilePathCSV2 = TextBoxCSV2.Text,
                FilePathOutput = TextBoxOutput.Text,
                JoinType = JoinType,
                JoinItemIndex1 = JoinIndexCSV1,
                JoinItemIndex2 = JoinIndexCSV2,
            };
            // Each output row becomes one OutputSetting with a single conversion, so a loaded
            // column with several conversions comes back with only its first.
            foreach (DataGridViewRow row in DataGridViewOutput.Rows)
            {
                IStrConv conv = GetConv(row);
                var convData = new ConvData { ConvName = conv.GetType().Name };
                // Only as many option cells as the conversion takes are read, so values left in
                // read-only cells are dropped.
                for (int i = 0; i < conv.OptionSetting.Count; i++)
                {
                    convData.Options.Add(JSKTool.ConvertNullToSpace(row.Cells[ColumnOption1.Index + i].Value));
                }
                // Index comes from the row Tag set by AddOutputRow, which also stores the enum in
                // the FromCSV cell that the cast reads back.
                setting.OutputSettingList.Add(new OutputSetting
                {
                    Index = (int)row.Tag,
                    Name = JSKTool.ConvertNullToSpace(row.Cells[ColumnName.Index].Value),
                    FromCSV = (Const.CSV_TYPE)row.Cells[ColumnFromCSV.Index].Value,
                    ConvSetting = { convData },
                });
            }
            return setting;
        }

        public void SetSetting(CJoinSetting setting)
        {
            // The paths go in first because LoadColumns reads them back from the text boxes.
            TextBoxCSV1.Text = setting.FilePathCSV1;
            TextBoxCSV2.Text = setting.FilePathCSV2;
            TextBoxOutput.Text = setting.FilePathOutput;
            LoadColumns(Const.CSV_TYPE.CSV1);
            LoadColumns(Const.CSV_TYPE.CSV2);
            JoinType = setting.JoinType;
            JoinIndexCSV1 = setting.JoinItemIndex1;
            JoinIndexCSV2 = setting.JoinItemIndex2;
            DataGridViewOutput.Rows.Clear();
            foreach (OutputSetting output in setting.OutputSettingList)
            {
                AddOutputRow(output);
            }
        }

        /// <summary>Asks for a file path; for CSV1 and CSV2 also lists the file's columns.</summary>
        private void SelectFile(Const.CSV_TYPE csvType)
        {
            // Output needs a save dialog and the inputs an open dialog; on cancel nothing changes.
            FileDialog dialog = csvType == Const.CSV_TYPE.OUTPUT_CSV ? (FileDialog)new SaveFileDialog() : new OpenFileDialog();
            dialog.Filter = "CSVファイル (*.csv)|*.csv";
            if (dialog.ShowDialog(this) != DialogResult.OK)
            {
                return;
            }
            GetTextBox(csvType).Text = dialog.FileName;
            if (csvType != Const.CSV_TYPE.OUTPUT_CSV)
            {
                LoadColumns(csvType);
            }
        }

        private TextBox GetTextBox(Const.CSV_TYPE csvType)
        {
            // Any type other than CSV1 or CSV2 gets the output box.
            return csvType == Const.CSV_TYPE.CSV1 ? TextBoxCSV1 : csvType == Const.CSV_TYPE.CSV2 ? TextBoxCSV2 : TextBoxOutput;
        }

        /// <summary>Fills the CSV's grid with one row per header column, in file order.</summary>
        private void LoadColumns(Const.CSV_TYPE csvType)
        {
            DataGridView grid = csvType == Const.CSV_TYPE.CSV1 ? DataGridViewCSV1 : DataGridViewCSV2;
            string path = GetTextBox(csvType).Text;
            // The grid is cleared first, so a missing path or an empty file leaves an empty list.
            // Grid row i is column i of the file, which the double-click handler uses as the
            // column index; the columns are unsortable, so that order holds.
            grid.Rows.Clear();
            if (File.Exists(path))
            {
                foreach (string name in CsvJoin.ReadCsv(path).FirstOrDefault() ?? new string[0])
                {
                    grid.Rows.Add(name);
                }
            }
        }

        private void AddOutputRow(OutputSetting output)
        {
            // A column with no conversion shows None, and missing options show as empty cells
            // through ElementAtOrDefault.
            ConvData conv = output.ConvSetting.FirstOrDefault() ?? new ConvData { ConvName = nameof(StrConv.Logic.None) };
            // Values follow the column order: name, source CSV, conversion, option 1, option 2.
            int index = DataGridViewOutput.Rows.Add(output.Name, output.FromCSV, conv.GetConv().DisplayName(),
                conv.Options.ElementAtOrDefault(0), conv.Options.ElementAtOrDefault(1));
            DataGridViewOutput.Rows[index].Tag = output.Index;
            UpdateOptionCells(DataGridViewOutput.Rows[index]);
        }

        private IStrConv GetConv(DataGridViewRow row)
        {
            // First throws InvalidOperationException when the cell holds no listed display name.
            return ConvData.ConvList.First(c => c.DisplayName() == (string)row.Cells[ColumnConv.Index].Value);
        }

        /// <summary>Shows what each option means; an option the conversion does not take is read-only.</summary>
        private void UpdateOptionCells(DataGridViewRow row)
        {
            List<Setting> options = GetConv(row).OptionSetting;
            // The grid has two option columns. With one option, cell 1 gets that option's tooltip
            // and cell 2 becomes read-only with none.
            for (int i = 0; i < 2; i++)
            {
                DataGridViewCell cell = row.Cells[ColumnOption1.Index + i];
                cell.ToolTipText = i < options.Count ? options[i].Name : "";
                cell.ReadOnly = i >= options.Count;
            }
        }

        private void ButtonCSV1_Click(object sender, EventArgs e)
        {
            SelectFile(Const.CSV_TYPE.CSV1);
        }

        private void ButtonCSV2_Click(object sender, EventArgs e)
        {
            SelectFile(Const.CSV_TYPE.CSV2);
        }

        private void ButtonOutput_Click(object sender, EventArgs e)
        {
            SelectFile(Const.CSV_TYPE.OUTPUT_CSV);
        }

        private void ButtonJoin_Click(object sender, EventArgs e)
        {
            using (var frmJoin = new FormJoin(this))
            {
                if (frmJoin.ShowDialog(this) == DialogResult.Abort)
                {
                    // Abort clears the join back to CROSS; any other result keeps what the dialog
                    // set.
                    JoinType = Const.JOIN_TYPE.CROSS;
                    JoinIndexCSV1 = Const.JOIN_NOT_SELECT;
                    JoinIndexCSV2 = Const.JOIN_NOT_SELECT;
                }
            }
        }

        private void DataGridViewCSV_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            // RowIndex is -1 on a column header.
            if (e.RowIndex < 0)
            {
                return;
            }
            var grid = (DataGridView)sender;
            // The same column can be added more than once; each double-click adds a row named
            // after the header.
            AddOutputRow(new OutputSetting
            {
                Index = e.RowIndex,
                Name = JSKTool.ConvertNullToSpace(grid.Rows[e.RowIndex].Cells[0].Value),
                FromCSV = grid == DataGridViewCSV1 ? Const.CSV_TYPE.CSV1 : Const.CSV_TYPE.CSV2,
            });
        }

        private void DataGridViewOutput_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            // Commits a combo choice at once, so CellValueChanged follows it.
            if (DataGridViewOutput.CurrentCell is DataGridViewComboBoxCell)
            {
                DataGridViewOutput.CommitEdit(DataGridViewDataErrorContexts.Commit);
            }
        }

        private void DataGridViewOutput_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only a change of conversion resets the option cells; edits to names or options do
            // not.
            if (e.RowIndex >= 0 && e.ColumnIndex == ColumnConv.Index)
            {
                UpdateOptionCells(DataGridViewOutput.Rows[e.RowIndex]);
            }
        }

        private void ButtonExecute_Click(object sender, EventArgs e)
        {
            // Any exception, whether from GetSetting, the key check, file access or parsing, ends
            // up in an error box showing its message.
            try
            {
                MessageBox.Show(this, CsvJoin.Execute(GetSetting()) + "件出力しました。", Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(this, ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void ButtonSave_Click(object sender, EventArgs e)
        {
            CJoinSetting setting = GetSetting();
            // The combo text names the setting. Saving under an existing name overwrites that
            // entry in place; otherwise the setting is appended.
            setting.Name = ComboBoxSetting.Text;
            setting.SaveDate = DateTime.Now;
            setting.Index = SettingList.FindIndex(s => s.Name == setting.Name);
            if (setting.Index < 0)
            {
                setting.Index = SettingList.Count;
                SettingList.Add(setting);
            }
            SettingList[setting.Index] = setting;
            // The whole list is rewritten, replacing the file.
            using (var writer = new StreamWriter(SettingFilePath))
            {
                Serializer.Serialize(writer, SettingList);
            }
            // Only a new name is added, so the list keeps SettingList's order and the typed text stays.
            if (!ComboBoxSetting.Items.Contains(setting.Name))
            {
                ComboBoxSetting.Items.Add(setting.Name);
            }
        }

        private void ComboBoxSetting_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is -1 while a name is typed rather than picked.
            if (ComboBoxSetting.SelectedIndex >= 0)
            {
                SetSetting(SettingList[ComboBoxSetting.SelectedIndex]);
            }
        }

        #region [Initialize]
        /// <summary>
        /// Among the controls, only ComboBoxSetting and ButtonSave get a Name; Controls[key] finds
        /// controls by Name, which the tests use. The path boxes are read-only, so paths change
        /// only through the dialogs or SetSetting.
        /// </summary>
        private void InitializeComponent()
        {
            this.ButtonCSV1 = new Button();
            this.TextBoxCSV1 = new TextBox();
            this.DataGridViewCSV1 = new DataGridView();
            this.ColumnCSV1 = new DataGridViewTextBoxColumn();
            this.ButtonCSV2 = new Button();
            this.TextBoxCSV2 = new TextBox();
            this.DataGridViewCSV2 = new DataGridView();
            this.ColumnCSV2 = new DataGridViewTextBoxColumn();
            this.ButtonJoin = new Button();
            this.ComboBoxSetting = new ComboBox();
            this.ButtonSave = new Button();
            this.DataGridViewOutput = new DataGridView();
            this.ColumnName = new DataGridViewTextBoxColumn();
            this.ColumnFromCSV = new DataGridViewTextBoxColumn();
            this.ColumnConv = new DataGridViewComboBoxColumn();
            this.ColumnOption1 = new DataGridViewTextBoxColumn();
            this.ColumnOption2 = new DataGridViewTextBoxColumn();
            this.ButtonOutput = new Button();
            this.TextBoxOutput = new TextBox();
            this.ButtonExecute = new Button();
            this.SuspendLayout();
            this.ButtonCSV1.Location = new Point(12, 10);
            this.ButtonCSV1.Size = new Size(75, 23);
            this.ButtonCSV1.Text = "CSV1…";
            this.ButtonCSV1.Click += new EventHandler(this.ButtonCSV1_Click);
            this.TextBoxCSV1.Location = new Point(93, 12);
            this.TextBoxCSV1.ReadOnly = true;
            this.TextBoxCSV1.Size = new Size(270, 19);
            this.DataGridViewCSV1.AllowUserToAddRows = false;
            this.DataGridViewCSV1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.DataGridViewCSV1.Columns.Add(this.ColumnCSV1);
            this.DataGridViewCSV1.Location = new Point(12, 40);
            this.DataGridViewCSV1.ReadOnly = true;
            this.DataGridViewCSV1.Size = new Size(351, 180);
            this.DataGridViewCSV1.CellDoubleClick += new DataGridViewCellEventHandler(this.DataGridViewCSV_CellDoubleClick);
            this.ColumnCSV1.HeaderText = "CSV1項目";
            this.ColumnCSV1.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ButtonCSV2.Location = new Point(380, 10);
            this.ButtonCSV2.Size = new Size(75, 23);
            this.ButtonCSV2.Text = "CSV2…";
            this.ButtonCSV2.Click += new EventHandler(this.ButtonCSV2_Click);
            this.TextBoxCSV2.Location = new Point(461, 12);
            this.TextBoxCSV2.ReadOnly = true;
            this.TextBoxCSV2.Size = new Size(270, 19);
            this.DataGridViewCSV2.AllowUserToAddRows = false;
            this.DataGridViewCSV2.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.DataGridViewCSV2.Columns.Add(this.ColumnCSV2);
            this.DataGridViewCSV2.Location = new Point(380, 40);
            this.DataGridViewCSV2.ReadOnly = true;
            this.DataGridViewCSV2.Size = new Size(351, 180);
            this.DataGridViewCSV2.CellDoubleClick += new DataGridViewCellEventHandler(this.DataGridViewCSV_CellDoubleClick);
            this.ColumnCSV2.HeaderText = "CSV2項目";
            this.ColumnCSV2.SortMode = DataGridViewColumnSortMode.NotSortable;
            this.ButtonJoin.Location = new Point(12, 228);
            this.ButtonJoin.Size = new Size(101, 23);
            this.ButtonJoin.Text = "結合条件…";
            this.ButtonJoin.Click += new EventHandler(this.ButtonJoin_Click);
            this.ComboBoxSetting.Location = new Point(461, 230);
            this.ComboBoxSetting.Name = "ComboBoxSetting";
            this.ComboBoxSetting.Size = new Size(163, 20);
            this.ComboBoxSetting.SelectedIndexChanged += new EventHandler(this.ComboBoxSetting_SelectedIndexChanged);
            this.ButtonSave.Location = new Point(630, 228);
            this.ButtonSave.Name = "ButtonSave";
            this.ButtonSave.Size = new Size(101, 23);
            this.ButtonSave.Text = "設定保存";
            this.ButtonSave.Click += new EventHandler(this.ButtonSave_Click);
            this.DataGridViewOutput.AllowUserToAddRows = false;
            this.DataGridViewOutput.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.DataGridViewOutput.Columns.AddRange(new DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnFromCSV,
            this.ColumnConv,
            this.ColumnOption1,
            this.ColumnOption2});
            this.DataGridViewOutput.Location = new Point(12, 258);
            this.DataGridViewOutput.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.DataGridViewOutput.Size = new Size(719, 180);
            this.DataGridViewOutput.CellValueChanged += new DataGridViewCellEventHandler(this.DataGridViewOutput_CellValueChanged);
            this.DataGridViewOutput.CurrentCellDirtyStateChanged += new EventHandler(this.DataGridViewOutput_CurrentCellDirtyStateChanged);
            this.ColumnName.HeaderText = "出力項目名";
            this.ColumnFromCSV.HeaderText = "元CSV";
            this.ColumnFromCSV.ReadOnly = true;
            this.ColumnConv.HeaderText = "変換";
            this.ColumnOption1.HeaderText = "オプション1";
            this.ColumnOption2.HeaderText = "オプション2";
            this.ButtonOutput.Location = new Point(12, 446);
            this.ButtonOutput.Size = new Size(75, 23);
            this.ButtonOutput.Text = "出力先…";
            this.ButtonOutput.Click += new EventHandler(this.ButtonOutput_Click);
            this.TextBoxOutput.Location = new Point(93, 448);
            this.TextBoxOutput.ReadOnly = true;
            this.TextBoxOutput.Size = new Size(531, 19);
            this.ButtonExecute.Location = new Point(630, 446);
            this.ButtonExecute.Size = new Size(101, 23);
            this.ButtonExecute.Text = "実行";
            this.ButtonExecute.Click += new EventHandler(this.ButtonExecute_Click);
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(743, 481);
            this.Controls.Add(this.ButtonCSV1);
            this.Controls.Add(this.TextBoxCSV1);
            this.Controls.Add(this.DataGridViewCSV1);
            this.Controls.Add(this.ButtonCSV2);
            this.Controls.Add(this.TextBoxCSV2);
            this.Controls.Add(this.DataGridViewCSV2);
            this.Controls.Add(this.ButtonJoin);
            this.Controls.Add(this.ComboBoxSetting);
            this.Controls.Add(this.ButtonSave);
            this.Controls.Add(this.DataGridViewOutput);
            this.Controls.Add(this.ButtonOutput);
            this.Controls.Add(this.TextBoxOutput);
            this.Controls.Add(this.ButtonExecute);
            this.Name = "FormMain";
            this.Text = "CJoin";
            this.Load += new EventHandler(this.FormMain_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private Button ButtonCSV1;
        private TextBox TextBoxCSV1;
        /// <summary>
        /// The two source grids are the only public controls, so code outside this class can read
        /// their header lists.
        /// </summary>
        public DataGridView DataGridViewCSV1;
        private DataGridViewTextBoxColumn ColumnCSV1;
        private Button ButtonCSV2;
        private TextBox TextBoxCSV2;
        public DataGridView DataGridViewCSV2;
        private DataGridViewTextBoxColumn ColumnCSV2;
        private Button ButtonJoin;
        private ComboBox ComboBoxSetting;
        private Button ButtonSave;
        private DataGridView DataGridViewOutput;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnFromCSV;
        private DataGridViewComboBoxColumn ColumnConv;
        private DataGridViewTextBoxColumn ColumnOption1;
        private DataGridViewTextBoxColumn ColumnOption2;
        private Button ButtonOutput;
        private TextBox TextBoxOutput;
        private Button ButtonExecute;
        #endregion
    }
}
