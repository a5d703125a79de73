/*
 * A settings dialog that edits a ConfigParams object, the current profile through the embedded
 * ProfilesControl, and per-profile PDF compression options. On load it restores values from
 * ConfigParams and the per-chain registry entry, adds an About button to the control's toolbar,
 * and enables compression only when the SysInfo check passes. It then hooks profile switching so
 * the compression checkbox and combo box follow the selected profile. Compression choices go into
 * the processor's ApplicationData under "is-compress" and "profile-compress", the keys Profile
 * reads back. OK saves ConfigParams and the registry entry; any close saves the current profile
 * through the control.
 */
using System;
using System.IO;
using System.Collections.Generic;

using System.Drawing;
using System.Windows.Forms;

using Microsoft.Win32;
using PDFCompress;
using eDocPluginSplitBarcode.Properties;

namespace eDocPluginSplitBarcode
{
	public class FConfig : Form
	{
        private bool   isDirty = false;
        /// <summary>
        /// When false, the load handler hides the allow-select-profile checkbox.
        /// </summary>
        private bool   isConfig = true;

        ConfigParams configParams= null;
        bool _isCompress { get; set; }
        string _compressProfile { get; set; }
        /// <summary>
        /// Captured from the static SBCProcessor.ProfilesFolder in the constructor, before
        /// FillConfigParams reassigns that folder during Load. Profile and compressor files are
        /// looked up under this captured value.
        /// </summary>
        string _profilesFolder { get; set; }

        /// <summary>
        /// Registry value name under which the selected profile is stored; when it is empty,
        /// SaveConfigValues skips the registry write.
        /// </summary>
        string Chain;
        /// <summary>
        /// Set true in Load only when the SysInfo check passes; saved compression settings are
        /// shown only while it is true.
        /// </summary>
        bool UnlockCompress { get; set; }

        /// <summary>
        /// A processor separate from the ProfilesControl's own; in this form it is used only to
        /// load a profile's saved compression settings for display.
        /// </summary>
        SBCComponent.SBCProcessor processor = new SBCComponent.SBCProcessor();

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.CheckBox cbSelectProfile;
        private SBCComponent.ProfilesControl profilesControl1;
        private System.Windows.Forms.Panel pnlPDFCompress;
        private System.Windows.Forms.Button btnPDFCompressorConfig;
        private System.Windows.Forms.ComboBox cmbPDFCompressProfiles;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.CheckBox chkCompress;
        private ToolTip toolTipMain;
        private CheckBox chkZipOutFiles;

        /// <summary>
        /// Attaches to the host window when it has a handle (a failure there leaves the form
        /// unparented), then builds the controls and captures the profiles folder. It also makes
        /// sure a "default" profile exists and fills the compression combo box from the .ppc files
        /// found.
        /// </summary>
        public FConfig(IWin32Window pparent, ConfigParams configParams, bool isConfig, string chain)
		{
            Chain = chain;

            try
			{
				if(pparent.Handle != IntPtr.Zero)
				{
					// 親をセットしないと本体から制御できない
					this.Parent = Control.FromHandle(pparent.Handle);
				}
			}
			catch
			{
			}

			InitializeComponent();

            WindowState = FormWindowState.Normal;
            this.BringToFront();

            this.isConfig   = isConfig;
            this.configParams  = configParams;
            this._profilesFolder = SBCComponent.SBCProcessor.ProfilesFolder;

            Program.CreateProfile("default");
            SetArrayToComboBox(GetPDFCompressorProfiles(), ref cmbPDFCompressProfiles);
            SBCComponent.SBCProcessor sbc = new SBCComponent.SBCProcessor();
            sbc.BeforeProfileSave += Sbc_BeforeProfileSave;
        }

        private void Sbc_BeforeProfileSave()
        {
        }

        private void FConfig_Load(object sender, EventArgs e)
		{
			cbSelectProfile.Checked = configParams.bAllowSelectProfile;

            // Appends the printer name to the title when one was given.
            if (MyUtils.argPrinter.Length > 0)
            {
                this.Text = this.Text + " - " + MyUtils.argPrinter;
            }

            if (!isConfig)
			{
                cbSelectProfile.Visible = false;
            }

            chkZipOutFiles.Checked = configParams.bZipOutFiles;

			FillConfigParams();

			isDirty = false;

            WindowState = FormWindowState.Normal;
            this.BringToFront();

            profilesControl1.HideInfo();
            profilesControl1.Controls["labelDrop"].Visible = false;
            profilesControl1.HideResults();
            this.profilesControl1.HideLanguage();
            
            // The toolbar is found by its control name, "toolStripMain"; the About button is
            // right-aligned on it.
            foreach (Control c in this.profilesControl1.Controls)
            {
                if (c.Name == "toolStripMain")
                {
                    ToolStrip ts = (c as ToolStrip);
                    ToolStripButton tb = new ToolStripButton();
                    tb.Text = "";
                    tb.Name = "buttonAbout2";
                    tb.Image = Resources.about;
                    tb.Alignment = ToolStripItemAlignment.Right;
                    tb.ToolTipText = Resources.AboutApp;
                    ts.Items.Add(tb);
                    ts.Items[tb.Name].Click += new EventHandler(this.buttonAbout_Click);
                }
            }

            // Without this check passing, compression is unchecked and disabled, and
            // UnlockCompress stays false, so no profile's saved compression is shown.
            if (SysInfo.CheckInfo("7SB", 1))
            {
                chkCompress.Enabled = true;
                UnlockCompress = true;
            }
            else
            {
                chkCompress.Enabled = chkCompress.Checked = false;
            }

            // Selection order: _compressProfile if it is set and listed, otherwise the named
            // fallback profile, otherwise the first item. The combo box is DropDownList style, so
            // setting Text only selects an existing item.
            if (cmbPDFCompressProfiles.Items != null && cmbPDFCompressProfiles.Items.Count >0)
            {
                if (!string.IsNullOrWhiteSpace(_compressProfile) && cmbPDFCompressProfiles.Items.Contains(_compressProfile))
                {
                    cmbPDFCompressProfiles.SelectedItem = _compressProfile;
                }
                else
                {
                    if (cmbPDFCompressProfiles.Items.Count > 0)
                    {
                        if (cmbPDFCompressProfiles.Items.Contains("SmallestPDF - JPEG2000 & JBIG"))
                            cmbPDFCompressProfiles.Text = "SmallestPDF - JPEG2000 & JBIG";
                        else
                            cmbPDFCompressProfiles.SelectedIndex = 0;
                    }
                }
            }

            // Hooks the toolbar's profile combo box and its New button so the compression controls
            // follow profile changes.
            foreach (Object o in ((ToolStrip)this.profilesControl1.Controls["toolStripMain"]).Items)
            {
                if (o.GetType() == typeof(ToolStripComboBox))
                {
                    ((ToolStripComboBox)o).SelectedIndexChanged += CmbProfiles_SelectedIndexChanged;
                }

                if (o.GetType() == typeof(ToolStripButton))
                {
                    ToolStripButton bb = (ToolStripButton)o;
                    if (bb.Name == "toolStripButtonNew")
                    {
                        bb.Click += BtnNew_Click;
                    }
                }
            }
            // Shows the compression settings of the profile that FillConfigParams made current.
            UpdateUIWithAdditionalSettings(this.profilesControl1.GetCurrentProfile());

            pnlPDFCompress.Enabled = chkCompress.Checked && chkCompress.Enabled;
            // The change handlers are attached only after the initial values are set, so loading
            // writes nothing into ApplicationData.
            chkCompress.CheckedChanged += ChkCompress_CheckedChanged;
            cmbPDFCompressProfiles.SelectedIndexChanged += CmbPDFCompressProfiles_SelectedIndexChanged;
        }

        private void CmbPDFCompressProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateConverterApplicationData();
        }

        /// <summary>
        /// Reads saved compression settings only when the profile's .psb file exists in the
        /// captured folder and compression is unlocked. Otherwise it unchecks compression and
        /// selects the default compressor profile. An empty saved compressor name also falls back
        /// to the default.
        /// </summary>
        private void UpdateUIWithAdditionalSettings(string profile)
        {
            if (File.Exists(Path.Combine(_profilesFolder, profile + ".psb")) && UnlockCompress)
            {
                Profile p = new Profile(ref this.processor, profile);
                if (p != null)
                {
                    chkCompress.Checked = p.IsCompress;
                    if (!string.IsNullOrWhiteSpace(p.CompressProfile))
                        cmbPDFCompressProfiles.SelectedItem = p.CompressProfile;
                    else
                        cmbPDFCompressProfiles.SelectedItem = GetDefaultCompressProfile();
                }
            }
            else
            {
                chkCompress.Checked = false;
                cmbPDFCompressProfiles.SelectedItem = GetDefaultCompressProfile();
            }
        }

        /// <summary>
        /// A new profile starts with compression off and the default compressor profile; when these
        /// setters change the values, the attached handlers record them in ApplicationData.
        /// </summary>
        private void BtnNew_Click(object sender, EventArgs e)
        {
            chkCompress.Checked = false;
            cmbPDFCompressProfiles.SelectedItem = GetDefaultCompressProfile();
        }

        void ChkCompress_CheckedChanged(object sender, EventArgs e)
        {
            // Each toggle is mirrored into the processor's ApplicationData so it is saved with the
            // profile.
            pnlPDFCompress.Enabled = chkCompress.Checked;
            UpdateConverterApplicationData();
        }

        private void buttonAbout_Click(object sender, EventArgs e)
        {
            Info info = new Info();
            info.ShowDialog();
        }

        /// <summary>
        /// The two change handlers are detached while the UI is refreshed from the newly selected
        /// profile, so these programmatic changes are not written back into ApplicationData; they
        /// are then reattached.
        /// </summary>
        private void CmbProfiles_SelectedIndexChanged(object sender, EventArgs e)
        {
            chkCompress.CheckedChanged -= ChkCompress_CheckedChanged;
            cmbPDFCompressProfiles.SelectedIndexChanged -= CmbPDFCompressProfiles_SelectedIndexChanged;
            UpdateUIWithAdditionalSettings(this.profilesControl1.GetCurrentProfile());
            pnlPDFCompress.Enabled = chkCompress.Checked;
            chkCompress.CheckedChanged += ChkCompress_CheckedChanged;
            cmbPDFCompressProfiles.SelectedIndexChanged += CmbPDFCompressProfiles_SelectedIndexChanged;
        }

        private void UpdateConverterApplicationData()
        {
            // Stored as lowercase "true" or "false", which Profile compares against "true".
            UpdateApplicationData("is-compress", chkCompress.Checked.ToString().ToLower());

            // With nothing selected, any previous profile-compress value is left unchanged.
            if (cmbPDFCompressProfiles.SelectedItem != null)
                UpdateApplicationData("profile-compress", cmbPDFCompressProfiles.SelectedItem.ToString());
        }

        /// <summary>
        /// Overwrites an existing key or adds a new one, so repeated updates keep one entry per
        /// key.
        /// </summary>
        private void UpdateApplicationData(string key, string value)
        {
            if (profilesControl1.GetProcessor().ApplicationData.ContainsKey(key))
            {
                profilesControl1.GetProcessor().ApplicationData[key] = value;
            }
            else
            {
                profilesControl1.GetProcessor().ApplicationData.Add(key, value);
            }
        }

        /// <summary>
        /// Asks once whether to save when there are unsaved changes; either answer clears isDirty.
        /// </summary>
        private void SaveDirty()
        {
            if (!isDirty)
            {
                return;
            }

            if (MessageBoxEx.Show(this, Resources.SaveProfile, "eDoc Plugin SplitBarcode",
                    MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                SaveConfigValues();
            }

            isDirty = false;
        }

        private void FillConfigParams()
		{
            if (configParams == null)
            {
                return;
            }

            string profilesSelect = configParams.currentProfile;
            using (Microsoft.Win32.RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\GalviVel\\eDocPrintPro\\SplitBarcode"))
            {
                // The registry value named by Chain takes precedence; when it is absent, the
                // default passed to GetValue keeps the ConfigParams profile.
                profilesSelect = key.GetValue(Chain, profilesSelect).ToString();
            }

            cbSelectProfile.Checked = configParams.bAllowSelectProfile;
            chkZipOutFiles.Checked = configParams.bZipOutFiles;

            // ProfilesFolder is static, so this sets the folder shared by every SBCProcessor
            // before the control selects the profile.
            SBCComponent.SBCProcessor.ProfilesFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "SplitBarcode");
            // A blank registry value also falls back to configParams.currentProfile.
            profilesControl1.SetCurrentProfile(string.IsNullOrWhiteSpace(profilesSelect) ? configParams.currentProfile : profilesSelect);
            
            isDirty = false;
		}

        /// <summary>
        /// Copies the checkbox states and current profile into configParams. Persisting
        /// configParams is left to the caller; buttonOK_Click does it with SaveReg.
        /// </summary>
        private void SaveConfigValues()
        {
            if (configParams == null)
            {
                return;
            }

            configParams.bAllowSelectProfile = cbSelectProfile.Checked;
            configParams.bZipOutFiles = chkZipOutFiles.Checked;

            configParams.currentProfile = this.profilesControl1.GetCurrentProfile();

            if (!string.IsNullOrEmpty(Chain))
            {
                // The same key that FillConfigParams and Main read the chain's profile from.
                using (RegistryKey key = Registry.CurrentUser.CreateSubKey("SOFTWARE\\GalviVel\\eDocPrintPro\\SplitBarcode"))
                {
                    //文字列の書き込み
                    key.SetValue(Chain, profilesControl1.GetCurrentProfile());
                }
            }
        }

        /// <summary>
        /// The profile file itself is not saved here; FConfig_FormClosing saves it when Close runs.
        /// </summary>
        private void buttonOK_Click(object sender, System.EventArgs e)
		{
			SaveConfigValues();

            configParams.SaveReg();

            DialogResult = DialogResult.OK;
			this.Close();
        }

        /// <summary>
        /// Returns the named fallback if the combo box lists it, otherwise the literal
        /// "&lt;default&gt;", the placeholder ListProfiles adds for UI cultures not starting with
        /// "de".
        /// </summary>
        private string GetDefaultCompressProfile()
        {
            string defProfile = "<default>";
            if (cmbPDFCompressProfiles.Items != null && cmbPDFCompressProfiles.Items.Contains("SmallestPDF - JPEG2000 & JBIG"))
                defProfile = "SmallestPDF - JPEG2000 & JBIG";

            return defProfile;   
        }

        private void buttonCancel_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// Major.minor.build of the entry assembly; returns an empty string if there is no entry
		/// assembly or the version cannot be read.
		/// </summary>
		public static string GetVersion()
		{
			try
			{
				return System.Reflection.Assembly.GetEntryAssembly().GetName().Version.ToString(3);
			}
			catch
			{
				return "";
			}
		}
		/// <summary>
		/// Starts an external program from a MyUtils folder if the file exists; otherwise shows a
		/// message owned by the current foreground window.
		/// </summary>
		private void bActivate_Click(object sender, EventArgs e)
		{
			string prg = MyUtils.GetGalviVel() + @"\LicMan.exe";
			if(!File.Exists(prg))
			{
				string m = Resources.LicManMissing;
				MessageBoxEx.Show(new ForeWnd(), m);
				return;
			}

			System.Diagnostics.Process.Start(prg);

		}

		private void lkMay_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
		}

		private void lkAt_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
		}

		/// <summary>
		/// Runs on every close, Cancel included, so the current profile is saved whichever button
		/// closed the form.
		/// </summary>
		private void FConfig_FormClosing(object sender, FormClosingEventArgs e)
		{
			profilesControl1.SaveProfile(profilesControl1.GetCurrentProfile());
		}

		private void lblInfo_Click(object sender, EventArgs e)
		{
			Info info = new Info();
			info.ShowDialog();
		}

		private void toolStripBtnInfo_Click(object sender, EventArgs e)
		{
			Info info = new Info();
			info.ShowDialog();
		}

		private void btnPDFCompressorConfig_Click(object sender, EventArgs e)
        {
			//ボタンを押したときにライセンスを確認する
			PDFCompress.PDFCompressor.Unlock(false);

			// Remembers the chosen compressor profile and opens the compressor's own dialog on the
			// PDFCompressor subfolder. It then reloads the list, since .ppc files may have been
			// added or removed, and selects the name in the dialog's Profile property.
			string prof = cmbPDFCompressProfiles.Text;
            using (PDFCompress.PDFCompressorConfig dlg = new PDFCompress.PDFCompressorConfig(prof, Path.Combine(_profilesFolder, "PDFCompressor")))
            {
                dlg.ShowDialog();

                SetArrayToComboBox(GetPDFCompressorProfiles(), ref cmbPDFCompressProfiles, true, prof);
                cmbPDFCompressProfiles.Text = dlg.Profile;
            }
        }

		/// <summary>
		/// Only the "PDFCompressor" component is recognized, and any other returns false; names are
		/// compared exactly and case-sensitively.
		/// </summary>
		bool ProfileIsExist(string name, string baseComponent)
        {
            string[] items = null;

            if (baseComponent == "PDFCompressor")
            {
                items = GetPDFCompressorProfiles();
            }

            if (items != null)
            {
                foreach (var item in items)
                {
                    if (item == name)
                        return true;
                }
            }

            return false;
        }

        private string[] GetPDFCompressorProfiles()
        {
            //PDF圧縮のプロファイルはPDF圧縮の定義ファイルのみ参照するように
            return ListProfiles("PDFCompressor", ".ppc").ToArray();
        }

        /// <summary>
        /// Clearing the items also clears the selection; with saveValue true, the old value is
        /// reselected only if it is still in the new list.
        /// </summary>
        private static void SetArrayToComboBox(string[] array, ref ComboBox cb, bool saveValue = true, string oldValue = "")
        {
            cb.Items.Clear();
            foreach (string item in array)
            {
                cb.Items.Add(item);
            }

            if (saveValue)
            {
                if (cb.Items.Contains(oldValue))
                {
                    cb.Text = oldValue;
                }
            }
        }

        /// <summary>
        /// Lists file names without extension from the component's subfolder, not recursing; a
        /// missing folder gives an empty list. For .ppc it first adds a placeholder:
        /// "&lt;Standard&gt;" when the UI culture name starts with "de", "&lt;default&gt;"
        /// otherwise.
        /// </summary>
        List<string> ListProfiles(string component, string ext)
        {
            List<string> profiles = new List<string>();

            string subfolder = Path.Combine(_profilesFolder, component);
            if (Directory.Exists(subfolder))
            {
                string[] profileNames = Directory.GetFiles(subfolder, "*" + ext, SearchOption.TopDirectoryOnly);

                //typeはpsb psbはSplitBarocode専用に作られるので削除　ppcはPDF圧縮用の定義ファイル
                if (ext == ".ppc")
                {
                    //再圧縮モジュールのプロファイル名がカルチャ情報で気味悪いことになる# 69745
                    string culLanguage = System.Globalization.CultureInfo.CurrentUICulture.Name;
                    if (culLanguage.Substring(0, 2) == "de")
                    {
                        profiles.Add("<Standard>");
                    }
                    else
                    {
                        profiles.Add("<default>");
                    }
                }

                foreach (var file in profileNames)
                {
                    try
                    {
                        string profile = Path.GetFileNameWithoutExtension(file);
                        profiles.Add(profile);
                    }
                    catch
                    {
                    }
                }
            }

            return profiles;
        }

        private void toolTipMain_Popup(object sender, PopupEventArgs e)
        {

        }

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージリソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FConfig));
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.cbSelectProfile = new System.Windows.Forms.CheckBox();
            this.profilesControl1 = new SBCComponent.ProfilesControl();
            this.pnlPDFCompress = new System.Windows.Forms.Panel();
            this.btnPDFCompressorConfig = new System.Windows.Forms.Button();
            this.cmbPDFCompressProfiles = new System.Windows.Forms.ComboBox();
            this.label19 = new System.Windows.Forms.Label();
            this.chkCompress = new System.Windows.Forms.CheckBox();
            this.toolTipMain = new System.Windows.Forms.ToolTip(this.components);
            this.chkZipOutFiles = new System.Windows.Forms.CheckBox();
            this.pnlPDFCompress.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            this.buttonOK.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = false;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.BackColor = System.Drawing.Color.Transparent;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = false;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // cbSelectProfile
            // 
            resources.ApplyResources(this.cbSelectProfile, "cbSelectProfile");
            this.cbSelectProfile.BackColor = System.Drawing.Color.Transparent;
            this.cbSelectProfile.Name = "cbSelectProfile";
            this.cbSelectProfile.UseVisualStyleBackColor = false;
            // 
            // profilesControl1
            // 
            resources.ApplyResources(this.profilesControl1, "profilesControl1");
            this.profilesControl1.Name = "profilesControl1";
            // 
            // pnlPDFCompress
            // 
            this.pnlPDFCompress.Controls.Add(this.btnPDFCompressorConfig);
            this.pnlPDFCompress.Controls.Add(this.cmbPDFCompressProfiles);
            this.pnlPDFCompress.Controls.Add(this.label19);
            resources.ApplyResources(this.pnlPDFCompress, "pnlPDFCompress");
            this.pnlPDFCompress.Name = "pnlPDFCompress";
            // 
            // btnPDFCompressorConfig
            // 
            resources.ApplyResources(this.btnPDFCompressorConfig, "btnPDFCompressorConfig");
            this.btnPDFCompressorConfig.Name = "btnPDFCompressorConfig";
            this.toolTipMain.SetToolTip(this.btnPDFCompressorConfig, resources.GetString("btnPDFCompressorConfig.ToolTip"));
            this.btnPDFCompressorConfig.UseVisualStyleBackColor = true;
            this.btnPDFCompressorConfig.Click += new System.EventHandler(this.btnPDFCompressorConfig_Click);
            // 
            // cmbPDFCompressProfiles
            // 
            this.cmbPDFCompressProfiles.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPDFCompressProfiles.FormattingEnabled = true;
            resources.ApplyResources(this.cmbPDFCompressProfiles, "cmbPDFCompressProfiles");
            this.cmbPDFCompressProfiles.Name = "cmbPDFCompressProfiles";
            // 
            // label19
            // 
            resources.ApplyResources(this.label19, "label19");
            this.label19.Name = "label19";
            // 
            // chkCompress
            // 
            resources.ApplyResources(this.chkCompress, "chkCompress");
            this.chkCompress.Name = "chkCompress";
            this.chkCompress.UseVisualStyleBackColor = true;
            // 
            // toolTipMain
            // 
            this.toolTipMain.Popup += new System.Windows.Forms.PopupEventHandler(this.toolTipMain_Popup);
            // 
            // chkZipOutFiles
            // 
            this.chkZipOutFiles.BackColor = System.Drawing.Color.Transparent;
            resources.ApplyResources(this.chkZipOutFiles, "chkZipOutFiles");
            this.chkZipOutFiles.Name = "chkZipOutFiles";
            this.chkZipOutFiles.UseVisualStyleBackColor = false;
            // 
            // FConfig
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.chkZipOutFiles);
            this.Controls.Add(this.pnlPDFCompress);
            this.Controls.Add(this.chkCompress);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.profilesControl1);
            this.Controls.Add(this.cbSelectProfile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FConfig";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FConfig_FormClosing);
            this.Load += new System.EventHandler(this.FConfig_Load);
            this.pnlPDFCompress.ResumeLayout(false);
            this.pnlPDFCompress.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

	}  // class FConfig
}
