/*
 * A dialog for editing the join condition held by FormMain. On load it fills two combo boxes from
 * the first cell of each row of FormMain's two grids, preselects the saved key indices and checks
 * the radio button for the saved join type. The choices are kept in a local copy and written back
 * to FormMain only on OK. Delete and Cancel close the dialog with Abort or Cancel and leave
 * FormMain untouched.
 */
using System;
using System.Windows.Forms;
using BrarovexSoftwareCore;
using BrarovexSoftwareCore.GUI;

namespace CJoin
{
    public class FormJoin : FormBase
    {
        public FormMain frmMain;
        /// <summary>
        /// Working copy of FormMain's join type, so that Cancel and Delete leave FormMain's value
        /// unchanged.
        /// </summary>
        private Const.JOIN_TYPE JoinType;
        public FormJoin(FormMain _frmMain)
        {
            InitializeComponent();
            frmMain = _frmMain;
            JoinType = frmMain.JoinType;
        }


        private void FormJoin_Load(object sender, System.EventArgs e)
        {
            // Each grid row adds one item in grid order, so combo item i stands for grid row i.
            if (frmMain.DataGridViewCSV1.Rows.Count > 0)
            {
                foreach (DataGridViewRow dr in frmMain.DataGridViewCSV1.Rows)
                {
                    ComboBoxCSV1.Items.Add(JSKTool.ConvertNullToSpace(dr.Cells[0].Value));
                }
                // The saved index is applied only when it is in range. For example, with 3 items
                // and a saved index of 5 nothing is selected, while JOIN_NOT_SELECT (-1) passes
                // the test and leaves the box with no selection.
                if (ComboBoxCSV1.Items.Count > frmMain.JoinIndexCSV1)
                {
                    ComboBoxCSV1.SelectedIndex = frmMain.JoinIndexCSV1;
                }
            }

            if (frmMain.DataGridViewCSV2.Rows.Count > 0)
            {
                foreach (DataGridViewRow dr in frmMain.DataGridViewCSV2.Rows)
                {
                    ComboBoxCSV2.Items.Add(JSKTool.ConvertNullToSpace(dr.Cells[0].Value));
                }
                if (ComboBoxCSV2.Items.Count > frmMain.JoinIndexCSV2)
                {
                    ComboBoxCSV2.SelectedIndex = frmMain.JoinIndexCSV2;
                }
            }

            // Checking a radio button raises its CheckedChanged event, which sets JoinType to the
            // value it already has.
            switch (JoinType)
            {
                case Const.JOIN_TYPE.INNER:
                    RadioButtonINNER.Checked = true;
                    break;
                case Const.JOIN_TYPE.LEFT:
                    RadioButtonLeft.Checked = true;
                    break;
                case Const.JOIN_TYPE.RIGHT:
                    RadioButtonRight.Checked = true;
                    break;
                // For CROSS no radio button is checked, and JoinType keeps CROSS until one is.
                default:
                    break;
            }

        }

        /// <summary>
        /// Abort is kept apart from Cancel so that the caller can tell a delete from a dismissal.
        /// </summary>
        private void ButtonDelete_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;
            Close();
        }

        /// <summary>
        /// There is no Close call here. An empty combo box gives -1, which is stored as is and
        /// equals JOIN_NOT_SELECT.
        /// </summary>
        private void ButtonOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            frmMain.JoinType = JoinType;
            frmMain.JoinIndexCSV1 = ComboBoxCSV1.SelectedIndex;
            frmMain.JoinIndexCSV2 = ComboBoxCSV2.SelectedIndex;
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Updates only the local copy; FormMain sees the value after OK.
        /// </summary>
        private void RadioButtonINNER_CheckedChanged(object sender, EventArgs e)
        {
            JoinType = Const.JOIN_TYPE.INNER;
        }

        private void RadioButtonLeft_CheckedChanged(object sender, EventArgs e)
        {
            JoinType = Const.JOIN_TYPE.LEFT;
        }

        private void RadioButtonRight_CheckedChanged(object sender, EventArgs e)
        {
            JoinType = Const.JOIN_TYPE.RIGHT;
        }

        #region [Initialize]
        /// <summary>
        /// Container disposed together with the form in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormJoin));
            this.ButtonDelete = new System.Windows.Forms.Button();
            this.RadioButtonINNER = new System.Windows.Forms.RadioButton();
            this.RadioButtonLeft = new System.Windows.Forms.RadioButton();
            this.RadioButtonRight = new System.Windows.Forms.RadioButton();
            this.ButtonOK = new System.Windows.Forms.Button();
            this.ButtonCancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.ComboBoxCSV1 = new System.Windows.Forms.ComboBox();
            this.ComboBoxCSV2 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // ButtonDelete
            // 
            this.ButtonDelete.Location = new System.Drawing.Point(271, 12);
            this.ButtonDelete.Name = "ButtonDelete";
            this.ButtonDelete.Size = new System.Drawing.Size(101, 24);
            this.ButtonDelete.TabIndex = 7;
            this.ButtonDelete.Text = "結合条件削除";
            this.ButtonDelete.UseVisualStyleBackColor = true;
            this.ButtonDelete.Click += new System.EventHandler(this.ButtonDelete_Click);
            // 
            // RadioButtonINNER
            // 
            this.RadioButtonINNER.AutoSize = true;
            this.RadioButtonINNER.Location = new System.Drawing.Point(12, 74);
            this.RadioButtonINNER.Name = "RadioButtonINNER";
            this.RadioButtonINNER.Size = new System.Drawing.Size(208, 16);
            this.RadioButtonINNER.TabIndex = 4;
            this.RadioButtonINNER.TabStop = true;
            this.RadioButtonINNER.Text = "両方のCSVに存在する行のみ出力する";
            this.RadioButtonINNER.UseVisualStyleBackColor = true;
            this.RadioButtonINNER.CheckedChanged += new System.EventHandler(this.RadioButtonINNER_CheckedChanged);
            // 
            // RadioButtonLeft
            // 
            this.RadioButtonLeft.AutoSize = true;
            this.RadioButtonLeft.Location = new System.Drawing.Point(12, 96);
            this.RadioButtonLeft.Name = "RadioButtonLeft";
            this.RadioButtonLeft.Size = new System.Drawing.Size(217, 28);
            this.RadioButtonLeft.TabIndex = 5;
            this.RadioButtonLeft.Text = "左側のCSVに存在する行は必ず出力し、\r\nそれに紐付く右側の行も出力する";
            this.RadioButtonLeft.UseVisualStyleBackColor = true;
            this.RadioButtonLeft.CheckedChanged += new System.EventHandler(this.RadioButtonLeft_CheckedChanged);
            // 
            // RadioButtonRight
            // 
            this.RadioButtonRight.AutoSize = true;
            this.RadioButtonRight.Location = new System.Drawing.Point(12, 130);
            this.RadioButtonRight.Name = "RadioButtonRight";
            this.RadioButtonRight.Size = new System.Drawing.Size(217, 28);
            this.RadioButtonRight.TabIndex = 6;
            this.RadioButtonRight.Text = "右側のCSVに存在する行は必ず出力し、\r\nそれに紐付く左側の行も出力する";
            this.RadioButtonRight.UseVisualStyleBackColor = true;
            this.RadioButtonRight.CheckedChanged += new System.EventHandler(this.RadioButtonRight_CheckedChanged);
            // 
            // ButtonOK
            // 
            this.ButtonOK.Location = new System.Drawing.Point(82, 167);
            this.ButtonOK.Name = "ButtonOK";
            this.ButtonOK.Size = new System.Drawing.Size(101, 24);
            this.ButtonOK.TabIndex = 8;
            this.ButtonOK.Text = "OK";
            this.ButtonOK.UseVisualStyleBackColor = true;
            this.ButtonOK.Click += new System.EventHandler(this.ButtonOK_Click);
            // 
            // ButtonCancel
            // 
            this.ButtonCancel.Location = new System.Drawing.Point(202, 166);
            this.ButtonCancel.Name = "ButtonCancel";
            this.ButtonCancel.Size = new System.Drawing.Size(101, 24);
            this.ButtonCancel.TabIndex = 9;
            this.ButtonCancel.Text = "キャンセル";
            this.ButtonCancel.UseVisualStyleBackColor = true;
            this.ButtonCancel.Click += new System.EventHandler(this.ButtonCancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "CSV1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 47);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "CSV2";
            // 
            // ComboBoxCSV1
            // 
            this.ComboBoxCSV1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxCSV1.FormattingEnabled = true;
            this.ComboBoxCSV1.Location = new System.Drawing.Point(52, 15);
            this.ComboBoxCSV1.Name = "ComboBoxCSV1";
            this.ComboBoxCSV1.Size = new System.Drawing.Size(121, 20);
            this.ComboBoxCSV1.TabIndex = 1;
            // 
            // ComboBoxCSV2
            // 
            this.ComboBoxCSV2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboBoxCSV2.FormattingEnabled = true;
            this.ComboBoxCSV2.Location = new System.Drawing.Point(52, 44);
            this.ComboBoxCSV2.Name = "ComboBoxCSV2";
            this.ComboBoxCSV2.Size = new System.Drawing.Size(121, 20);
            this.ComboBoxCSV2.TabIndex = 3;
            // 
            // FormJoin
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(384, 205);
            this.Controls.Add(this.ComboBoxCSV2);
            this.Controls.Add(this.ComboBoxCSV1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ButtonCancel);
            this.Controls.Add(this.ButtonOK);
            this.Controls.Add(this.RadioButtonRight);
            this.Controls.Add(this.RadioButtonLeft);
            this.Controls.Add(this.RadioButtonINNER);
            this.Controls.Add(this.ButtonDelete);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormJoin";
            this.Text = "結合条件指定";
            this.Load += new System.EventHandler(this.FormJoin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// These controls are created and wired to their handlers in InitializeComponent.
        /// </summary>
        private System.Windows.Forms.Button ButtonDelete;
        private System.Windows.Forms.RadioButton RadioButtonINNER;
        private System.Windows.Forms.RadioButton RadioButtonLeft;
        private System.Windows.Forms.RadioButton RadioButtonRight;
        private System.Windows.Forms.Button ButtonOK;
        private System.Windows.Forms.Button ButtonCancel;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox ComboBoxCSV1;
        private System.Windows.Forms.ComboBox ComboBoxCSV2;
        #endregion
    }
}
