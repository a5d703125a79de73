// Stand-in for the PDFCompress profile dialog: edits one compressor profile (.ppc) in the given
// folder; OK saves it under the name in the dialog.
using System;
using System.Drawing;
using System.Windows.Forms;
using PdfSharp.Pdf;

namespace PDFCompress
{
    public class PDFCompressorConfig : Form
    {
        private readonly PDFCompressor compressor = new PDFCompressor();
        private readonly TextBox textName;
        private readonly CheckBox checkCompressContentStreams;
        private readonly ComboBox comboFlateMode;

        public string Profile { get; private set; }

        public PDFCompressorConfig(string profile, string profilesFolder)
        {
            Profile = profile;
            compressor.ProfilesFolder = profilesFolder;
            compressor.LoadProfile(profile);

            Text = "PDF compressor profile";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            ClientSize = new Size(320, 140);

            Controls.Add(new Label { Text = "Name:", Location = new Point(10, 14), AutoSize = true });
            textName = new TextBox { Name = "textName", Location = new Point(110, 10), Width = 200, Text = profile != null && profile.StartsWith("<") ? "" : profile };
            checkCompressContentStreams = new CheckBox { Name = "checkCompressContentStreams", Text = "Compress content streams", Location = new Point(10, 40), AutoSize = true, Checked = compressor.CompressContentStreams };
            Controls.Add(new Label { Text = "Flate mode:", Location = new Point(10, 72), AutoSize = true });
            comboFlateMode = new ComboBox { Name = "comboFlateMode", Location = new Point(110, 68), Width = 200, DropDownStyle = ComboBoxStyle.DropDownList };
            comboFlateMode.Items.AddRange(Enum.GetNames(typeof(PdfFlateEncodeMode)));
            comboFlateMode.SelectedItem = compressor.FlateMode.ToString();
            Button buttonOK = new Button { Name = "buttonOK", Text = "OK", Location = new Point(150, 105) };
            buttonOK.Click += ButtonOK_Click;
            Button buttonCancel = new Button { Name = "buttonCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 105) };
            Controls.AddRange(new Control[] { textName, checkCompressContentStreams, comboFlateMode, buttonOK, buttonCancel });
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        private void ButtonOK_Click(object sender, EventArgs e)
        {
            string name = textName.Text.Trim();
            if (name.Length == 0)
                return;
            compressor.CompressContentStreams = checkCompressContentStreams.Checked;
            compressor.FlateMode = (PdfFlateEncodeMode)Enum.Parse(typeof(PdfFlateEncodeMode), (string)comboFlateMode.SelectedItem);
            compressor.SaveProfile(name);
            Profile = name;
            DialogResult = DialogResult.OK;
        }
    }
}
