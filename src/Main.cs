using System;
using System.Windows.Forms;

namespace PDF_Txt
{
    public partial class Main : Form
    {
        public Main()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DB 연결 정보와 마지막 귀속연도를 dralevia.ini에서 읽는다.
        /// </summary>
        private void Main_Load(object sender, EventArgs e)
        {
            IniLoad ini = new IniLoad();

            ini.IniRead("DB", "ConnectionString");
            if (ini.strResult == "error")
                MessageBox.Show("dralevia.ini에 DB 연결 정보(ConnectionString)가 없습니다.");
            else
                GlobalVariable.dbConnctionString = ini.strResult;

            ini.IniRead("PDF_Txt", "YEAR");
            if (ini.strResult != "error")
                txtYear.Text = ini.strResult;
        }

        private void btnFind_Click(object sender, EventArgs e)
        {
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txtFile.Text = openFileDialog1.FileName;
        }
    }
}
