/*
 * About dialog. The constructor stores a version text, a second raw version string and a flag. On
 * Load the first is shown as given. The second is reformatted into a dotted number, or the label
 * is blanked when the flag is false. The button only closes the form.
 */
using System;
using System.Windows.Forms;

namespace PELRETO
{
    public partial class formSubDisp_About : Form
    {
        private string _szVersion;
        private string _szQTC1Version;
        private bool QTC1VerDispFlg;

        private void InitLang_formSubDisp_About()
        {
            Text = Properties.Resources.SubDisp_About_000_formSubDisp_About;
            Button1.Text = Properties.Resources.SubDisp_About_001_Button1;
            Label1.Text = Properties.Resources.SubDisp_About_002_Label1;
            Label2.Text = Properties.Resources.SubDisp_About_003_Label2;
            Label4.Text = Properties.Resources.SubDisp_About_005_Label4;
            lblVersion.Text = Properties.Resources.SubDisp_About_006_lblVersion;
            Label8.Text = Properties.Resources.SubDisp_About_007_Label8;
            // This placeholder text is always replaced in the Load handler, either by the
            // formatted version or by an empty string.
            lblQTC1Ver.Text = Properties.Resources.SubDisp_About_006_lblVersion;
        }

        // Version情報
        public formSubDisp_About(string szVersion, string szQTC1Version, bool VerDispFlg)
        {
            InitializeComponent();

            InitLang_formSubDisp_About();

            _szVersion = szVersion;
            _szQTC1Version = szQTC1Version;
            QTC1VerDispFlg = VerDispFlg;
        }

        private void formSubDisp_About_Load(object sender, System.EventArgs e)
        {
            lblVersion.Text = _szVersion;

            if (QTC1VerDispFlg == true)
            {
                // Takes API.Mid(_szQTC1Version, 1, 2) and the last two characters, runs each
                // through API.ConvHexToInt, and joins them with a dot. The second part is prefixed
                // with "00" and cut to its last two characters, so a result of 5 shows as "05":
                // conversions giving 1 and 5 display "1.05".
                lblQTC1Ver.Text = API.ConvHexToInt(API.Mid(_szQTC1Version, 1, 2)) + "." + API.Right("00" + API.ConvHexToInt(API.Right(_szQTC1Version, 2)), 2);
            }
            else
            {
                lblQTC1Ver.Text = "";
            }
        }

        private void Button1_Click(object sender, System.EventArgs e)
        {
            Close();
        }
    }
}
