using System;
using System.Windows.Forms;
using BrarovexSoftwareCore.GUI;

namespace CJoin
{
    /// <summary>
    /// Main window.
    /// </summary>
    public class FormMain : FormBase
    {
        /// <summary>CROSS while no join condition is set.</summary>
        public Const.JOIN_TYPE JoinType = Const.JOIN_TYPE.CROSS;
        public int JoinIndexCSV1 = Const.JOIN_NOT_SELECT;
        public int JoinIndexCSV2 = Const.JOIN_NOT_SELECT;

        public FormMain()
        {
            InitializeComponent();
        }

        #region [Initialize]
        private void InitializeComponent()
        {
            this.DataGridViewCSV1 = new System.Windows.Forms.DataGridView();
            this.DataGridViewCSV2 = new System.Windows.Forms.DataGridView();
            this.ClientSize = new System.Drawing.Size(640, 480);
            this.Controls.Add(this.DataGridViewCSV1);
            this.Controls.Add(this.DataGridViewCSV2);
            this.Name = "FormMain";
            this.Text = "CJoin";
        }

        public System.Windows.Forms.DataGridView DataGridViewCSV1;
        public System.Windows.Forms.DataGridView DataGridViewCSV2;
        #endregion
    }
}
