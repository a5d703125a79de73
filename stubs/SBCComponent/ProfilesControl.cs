// Stand-in for the SBCComponent profile editor control: a toolbar with the profile list and a New
// button, and text boxes for the out folder, data folder and template file of the current profile.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace SBCComponent
{
    public class ProfilesControl : UserControl
    {
        private readonly SBCProcessor processor = new SBCProcessor();
        private readonly ToolStrip toolStripMain;
        private readonly ToolStripComboBox toolStripComboProfiles;
        private readonly ToolStripButton toolStripButtonNew;
        private readonly Label labelDrop;
        private readonly TextBox textOutFolder;
        private readonly TextBox textDataFolder;
        private readonly TextBox textTemplate;
        private string currentProfile = "";
        private bool loading;

        public ProfilesControl()
        {
            toolStripComboProfiles = new ToolStripComboBox { Name = "toolStripComboProfiles", DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 200 };
            toolStripComboProfiles.SelectedIndexChanged += ToolStripComboProfiles_SelectedIndexChanged;
            toolStripButtonNew = new ToolStripButton { Name = "toolStripButtonNew", Text = "New", DisplayStyle = ToolStripItemDisplayStyle.Text };
            toolStripButtonNew.Click += ToolStripButtonNew_Click;
            toolStripMain = new ToolStrip { Name = "toolStripMain", GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.Top };
            toolStripMain.Items.AddRange(new ToolStripItem[] { toolStripComboProfiles, toolStripButtonNew });

            labelDrop = new Label { Name = "labelDrop", Text = "Drop PDF files here", Location = new Point(8, 124), AutoSize = true };
            textOutFolder = AddField("Out folder:", 36);
            textDataFolder = AddField("Data folder:", 66);
            textTemplate = AddField("Template:", 96);
            textOutFolder.TextChanged += (s, e) => { if (!loading) processor.OutFolder = textOutFolder.Text; };
            textDataFolder.TextChanged += (s, e) => { if (!loading) processor.DataFolder = textDataFolder.Text; };
            textTemplate.TextChanged += (s, e) => { if (!loading) processor.Template = textTemplate.Text; };

            Controls.Add(labelDrop);
            Controls.Add(toolStripMain);
            Size = new Size(440, 150);
        }

        private TextBox AddField(string caption, int top)
        {
            Controls.Add(new Label { Text = caption, Location = new Point(8, top + 3), AutoSize = true });
            TextBox box = new TextBox { Location = new Point(90, top), Width = 340, Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right };
            Controls.Add(box);
            return box;
        }

        public SBCProcessor GetProcessor()
        {
            return processor;
        }

        public string GetCurrentProfile()
        {
            return currentProfile;
        }

        /// <summary>
        /// Re-reads the profile list from SBCProcessor.ProfilesFolder, then selects and loads the profile.
        /// </summary>
        public void SetCurrentProfile(string name)
        {
            if (string.IsNullOrEmpty(name))
                name = "default";
            toolStripComboProfiles.Items.Clear();
            toolStripComboProfiles.Items.AddRange(processor.GetProfiles());
            if (!toolStripComboProfiles.Items.Contains(name))
                toolStripComboProfiles.Items.Add(name);
            LoadProfile(name);
            toolStripComboProfiles.SelectedItem = name;
        }

        public void SaveProfile(string name)
        {
            processor.SaveProfile(name);
        }

        public void HideInfo()
        {
        }

        public void HideResults()
        {
        }

        public void HideLanguage()
        {
        }

        private void LoadProfile(string name)
        {
            currentProfile = name;
            processor.LoadProfile(name);
            loading = true;
            textOutFolder.Text = processor.OutFolder;
            textDataFolder.Text = processor.DataFolder;
            textTemplate.Text = processor.Template;
            loading = false;
        }

        private void ToolStripComboProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            string name = (string)toolStripComboProfiles.SelectedItem;
            if (name != null && name != currentProfile)
            {
                processor.SaveProfile(currentProfile);
                LoadProfile(name);
            }
        }

        private void ToolStripButtonNew_Click(object sender, EventArgs e)
        {
            string[] profiles = processor.GetProfiles();
            string name = "New profile";
            for (int i = 2; profiles.Contains(name, StringComparer.OrdinalIgnoreCase); i++)
                name = "New profile " + i;
            new SBCProcessor().SaveProfile(name);
            processor.SaveProfile(currentProfile);
            SetCurrentProfile(name);
        }
    }
}
