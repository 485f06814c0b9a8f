/*
 * Collects files for import into a project's data folder. Browse adds chosen files to lstFiles
 * without duplicates, Remove drops the selected ones, and Import copies them through RemoteControl
 * into the folder picked in treeFolders, then closes with OK. The tree is created empty and is
 * reached only through AssetsTree, and ProjectFile and ProjectDataFolder are write-only inputs
 * that Import uses.
 */
namespace TorqueXBuilder3D
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.IO;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;

    public class FormImportAsset : Office2007Form
    {
        private TreeView treeFolders;
        private ListBox lstFiles;
        private LabelX lblTarget;
        private ButtonX btnBrowse;
        private ButtonX btnRemove;
        private ButtonX btnImport;
        private ButtonX btnCancel;
        private OpenFileDialog openFileDialog;
        private string _projectFile;
        private string _projectDataFolder;

        public FormImportAsset()
        {
            this.InitializeComponent();
        }

        public TreeView AssetsTree
        {
            get { return this.treeFolders; }
        }

        public string ProjectFile
        {
            set { this._projectFile = value; }
        }

        public string ProjectDataFolder
        {
            set { this._projectDataFolder = value; }
        }

        // Copies the files into destFolder without showing the form (missing sources are passed
        // over, existing targets overwritten) and adds them to the content project. Never throws.
        public void RemoteControl(ArrayList files, string destFolder, string projectFile)
        {
            try
            {
                Directory.CreateDirectory(destFolder);
                foreach (string file in files)
                {
                    // Takes the name after the last slash or backslash; with neither,
                    // LastIndexOfAny gives -1 and the whole string is kept, so C:\art\rock.dts
                    // becomes destFolder\rock.dts.
                    string target = destFolder + "\\" + file.Substring(file.LastIndexOfAny(new char[] { '\\', '/' }) + 1);
                    // Each file has its own try, so one failure is logged and the rest still copy.
                    try
                    {
                        // Full paths are compared case-insensitively so a file already in the
                        // destination is not copied onto itself.
                        if (File.Exists(file) && string.Compare(Path.GetFullPath(file.Replace('\\', '/')), Path.GetFullPath(target.Replace('\\', '/')), true) != 0)
                        {
                            File.Copy(file, target, true);
                        }
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine("Unable to import " + file + ": " + ex.Message);
                    }
                }
                // Runs even when some copies failed or the list was empty.
                new ProjectUpdater().Update(projectFile);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Unable to import assets: " + ex.Message);
            }
        }

        // The folder under the data folder that the selected node stands for: the folder nodes
        // on its path below one of the three roots (models, images, sounds).
        private string TargetFolder
        {
            // Walks from the selected node up to its root, prepending the text of each untagged
            // node. A root named NodeRootModels adds models, NodeSounds adds sounds, any other
            // root adds nothing, and no selection gives an empty string. An untagged trees node
            // under NodeRootModels with a tagged pine.dts below it yields models\trees whichever
            // of the two is selected.
            get
            {
                string folder = "";
                for (TreeNode node = this.treeFolders.SelectedNode; node != null; node = node.Parent)
                {
                    if (node.Parent == null)
                    {
                        string root = node.Name == "NodeRootModels" ? "models" : node.Name == "NodeSounds" ? "sounds" : "";
                        folder = root.Length == 0 ? folder : folder.Length == 0 ? root : root + "\\" + folder;
                    }
                    else if (node.Tag == null)
                    {
                        folder = folder.Length == 0 ? node.Text : node.Text + "\\" + folder;
                    }
                }
                return folder;
            }
        }

        private void treeFolders_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.lblTarget.Text = "Import into: data\\" + this.TargetFolder;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            if (this.openFileDialog.ShowDialog(this) == DialogResult.OK)
            {
                foreach (string file in this.openFileDialog.FileNames)
                {
                    if (!this.lstFiles.Items.Contains(file))
                    {
                        this.lstFiles.Items.Add(file);
                    }
                }
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            // Removes the first selected item until none is left, since removing shifts the
            // selection and enumerating it while removing would fail.
            while (this.lstFiles.SelectedItems.Count > 0)
            {
                this.lstFiles.Items.Remove(this.lstFiles.SelectedItems[0]);
            }
        }

        private void btnImport_Click(object sender, EventArgs e)
        {
            if (this.lstFiles.Items.Count == 0)
            {
                MessageBoxEx.Show(this, "Choose the files to import first.", "Import Assets");
                return;
            }
            string folder = this.TargetFolder;
            // An empty target folder sends the files straight into the data folder.
            this.RemoteControl(new ArrayList(this.lstFiles.Items), folder.Length == 0 ? this._projectDataFolder : this._projectDataFolder + "\\" + folder, this._projectFile);
            base.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.treeFolders = new TreeView();
            this.lstFiles = new ListBox();
            this.lblTarget = new LabelX();
            this.btnBrowse = new ButtonX();
            this.btnRemove = new ButtonX();
            this.btnImport = new ButtonX();
            this.btnCancel = new ButtonX();
            this.openFileDialog = new OpenFileDialog();
            base.SuspendLayout();
            this.treeFolders.HideSelection = false;
            this.treeFolders.Location = new System.Drawing.Point(12, 12);
            this.treeFolders.Name = "treeFolders";
            this.treeFolders.Size = new System.Drawing.Size(200, 280);
            this.treeFolders.TabIndex = 0;
            this.treeFolders.AfterSelect += new TreeViewEventHandler(this.treeFolders_AfterSelect);
            this.lstFiles.HorizontalScrollbar = true;
            this.lstFiles.Location = new System.Drawing.Point(218, 41);
            this.lstFiles.Name = "lstFiles";
            this.lstFiles.SelectionMode = SelectionMode.MultiExtended;
            this.lstFiles.Size = new System.Drawing.Size(330, 251);
            this.lstFiles.TabIndex = 2;
            this.lblTarget.Location = new System.Drawing.Point(218, 12);
            this.lblTarget.Name = "lblTarget";
            this.lblTarget.Size = new System.Drawing.Size(330, 23);
            this.lblTarget.TabIndex = 1;
            this.lblTarget.Text = "Import into: data\\";
            this.btnBrowse.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnBrowse.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnBrowse.Location = new System.Drawing.Point(12, 304);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(75, 23);
            this.btnBrowse.TabIndex = 3;
            this.btnBrowse.Text = "Browse...";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.btnRemove.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnRemove.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnRemove.Location = new System.Drawing.Point(93, 304);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 4;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new EventHandler(this.btnRemove_Click);
            this.btnImport.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnImport.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnImport.Location = new System.Drawing.Point(392, 304);
            this.btnImport.Name = "btnImport";
            this.btnImport.Size = new System.Drawing.Size(75, 23);
            this.btnImport.TabIndex = 5;
            this.btnImport.Text = "Import";
            this.btnImport.Click += new EventHandler(this.btnImport_Click);
            this.btnCancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnCancel.ColorTable = eButtonColor.OrangeWithBackground;
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(473, 304);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            this.openFileDialog.Filter = "Art assets (*.dts;*.x;*.fbx;*.xsi;*.png;*.jpg;*.wav)|*.dts;*.x;*.fbx;*.xsi;*.png;*.jpg;*.wav|All files (*.*)|*.*";
            this.openFileDialog.Multiselect = true;
            this.openFileDialog.Title = "Import Assets";
            base.AcceptButton = this.btnImport;
            base.CancelButton = this.btnCancel;
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new System.Drawing.Size(560, 339);
            base.Controls.Add(this.btnCancel);
            base.Controls.Add(this.btnImport);
            base.Controls.Add(this.btnRemove);
            base.Controls.Add(this.btnBrowse);
            base.Controls.Add(this.lblTarget);
            base.Controls.Add(this.lstFiles);
            base.Controls.Add(this.treeFolders);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormImportAsset";
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Assets";
            base.ResumeLayout(false);
        }
    }
}
