using System;
using System.Windows.Forms;

namespace WashGUI_ArcMap10.Forms
{
    /// <summary>
    /// Asks for one value in txtInput. OK is enabled only while the text is a valid value of the
    /// type given to the constructor.
    /// </summary>
    public partial class frmInputDialog : Form
    {
        private inputValidationType ValidationType;

        public frmInputDialog(inputValidationType validationType)
        {
            InitializeComponent();

            ValidationType = validationType;
            btnOK.Enabled = IsValidInput();
        }

        private bool IsValidInput()
        {
            string text = txtInput.Text;
            switch (ValidationType)
            {
                case inputValidationType.validInteger:
                    return Util.isValidInteger(text, true);
                case inputValidationType.validDouble:
                    return Util.isValidDouble(text, true);
                case inputValidationType.validDate:
                    DateTime d;
                    return DateTime.TryParse(text, out d);
                default:
                    return !string.IsNullOrWhiteSpace(text);
            }
        }

        private void txtInput_TextChanged(object sender, EventArgs e)
        {
            btnOK.Enabled = IsValidInput();
        }
    }
}
