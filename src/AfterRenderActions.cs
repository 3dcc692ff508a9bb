/*
 * A WinForms dialog shown after a render that acts on the list of rendered file paths passed to
 * it. It can open the last file or its folder, import the files into a media bin, lay them onto
 * new tracks, or copy them to the clipboard. It can also collect every project media file into a
 * folder beside the project. Collecting runs in a fixed order: ask the user, back up the .veg,
 * optionally drop unused media, save, copy each file while recording Media-to-destination pairs in
 * collectedFilePaths, swap media through that map, save again, then report nested .veg media.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using ScriptPortal.Vegas;

namespace VEGASQuickRender
{
    /// <summary>
    /// Modeless-style tool window whose button handlers all read the same path list. Handlers that
    /// use a single path always take the last entry as the output.
    /// </summary>
    public class AfterRenderActions : Form
    {
        private Vegas vegas;
        /// <summary>
        /// Paths already placed on tracks by the Add To New Track button. This set lives as long as
        /// the form, so a second click skips files it already added instead of duplicating tracks.
        /// </summary>
        private HashSet<string> processedFilePaths = new HashSet<string>();
        /// <summary>
        /// Never null after the constructor, so every handler can test Count without a null check.
        /// </summary>
        private List<string> lastRenderedFilePaths = new List<string>();
        /// <summary>
        /// Filled by collectMediaBtn_Click and read by ReplaceWithCollectMedia, which finds each
        /// media's new location through it. It is cleared at the start of each collect run so
        /// entries from an earlier run cannot cause replacements.
        /// </summary>
        private Dictionary<Media, string> collectedFilePaths = new Dictionary<Media, string>();
        
        private Form parentForm;

        private System.Windows.Forms.Button openOutputFileButton;
        private System.Windows.Forms.Button openOutputFolderButton;
        private System.Windows.Forms.Button importOutputFileButton;
        private System.Windows.Forms.Button addToNewTrackButton;
        private System.Windows.Forms.Button closeButton;
        private System.Windows.Forms.Button copyToClipboardButton;
        private System.Windows.Forms.Label afterRenderLbl;
        private System.Windows.Forms.Button collectMediaBtn;

        public AfterRenderActions(List<string> lastRenderedFilePaths, Vegas vegas, Form parentForm)
        {
            InitializeComponent();
            this.vegas = vegas;
            this.parentForm = parentForm;
            // A null list becomes empty, so the label reads "0 Files Rendered" and the handlers do
            // nothing.
            this.lastRenderedFilePaths = lastRenderedFilePaths ?? new List<string>();
            afterRenderLbl.Text = this.lastRenderedFilePaths.Count.ToString() + " Files Rendered";
            ThemeHelper.ApplyTheme(this);
            
        }

        private void openOutputFileButton_Click(object sender, EventArgs e)
        {
            if (lastRenderedFilePaths.Count > 0)
            {
                // Only the final path is opened. If that file no longer exists, the click silently
                // does nothing.
                string lastFilePath = lastRenderedFilePaths[lastRenderedFilePaths.Count - 1];

                if (File.Exists(lastFilePath))
                    System.Diagnostics.Process.Start(lastFilePath);
            }
        }

        private void openOutputFolderButton_Click(object sender, EventArgs e)
        {
            if (lastRenderedFilePaths.Count > 0)
            {
                string lastFilePath = lastRenderedFilePaths[lastRenderedFilePaths.Count - 1];
                // The folder of the last rendered file is taken as the output folder for the whole
                // batch.
                string outputFolder = Path.GetDirectoryName(lastFilePath);

                if (Directory.Exists(outputFolder))
                    System.Diagnostics.Process.Start(outputFolder);
            }
        }

        private void importOutputFileButton_Click(object sender, EventArgs e)
        {
            if (lastRenderedFilePaths.Count == 0) return;

            string lastFilePath = lastRenderedFilePaths[lastRenderedFilePaths.Count - 1];
            string fileName = Path.GetFileName(lastFilePath);
            // If the project has never been saved its FilePath yields null, and ?? turns that into
            // an empty base name. The region pattern then becomes "^_Region_\d+_". Example:
            // project "Trip.veg" gives "^Trip_Region_\d+_", which matches "Trip_Region_3_x.mp4".
            string projectBaseName = Path.GetFileNameWithoutExtension(vegas.Project.FilePath) ?? "";
            string regionPattern = "^" + Regex.Escape(projectBaseName) + "_Region_\\d+_";

            
            // Requires "_Transcoded" to be followed by a dot or the end of the name. So
            // "a_Transcoded.mp4" matches here, but "a_Transcoded_Event.mp4" does not, because "_"
            // follows; that name falls to the next test.
            bool isTranscodedMedia = Regex.IsMatch(fileName, @"_Transcoded(\.|$)", RegexOptions.IgnoreCase);
            bool isTranscodedEvent = Regex.IsMatch(fileName, @"_Transcoded_Event(\.|$)", RegexOptions.IgnoreCase);
            bool isRegionFile = Regex.IsMatch(fileName, regionPattern, RegexOptions.IgnoreCase);

           
            // The bin is chosen from the last file's name alone, yet every path in the list is
            // imported into it.
            string binName = "Last Render Imported";
            if (isTranscodedMedia)
                binName = "Transcoded Media";
            else if (isTranscodedEvent)
                binName = "Transcoded Events";
            else if (isRegionFile)
                binName = "Rendered Regions";

            MediaBin targetBin = GetOrCreateBin(binName);
            ImportFilesToBin(targetBin, lastRenderedFilePaths);
        }

        /// <summary>
        /// Only direct children of the root bin are searched, with names compared
        /// case-insensitively. When no bin matches, a new one is created and appended at the root.
        /// </summary>
        private MediaBin GetOrCreateBin(string binName)
        {
            
            foreach (IMediaBinNode node in vegas.Project.MediaPool.RootMediaBin)
            {
                if (node is MediaBin && ((MediaBin)node).Name.Equals(binName, StringComparison.OrdinalIgnoreCase))
                    return (MediaBin)node;
            }

            
            MediaBin newBin = new MediaBin(vegas.Project, binName);
            vegas.Project.MediaPool.RootMediaBin.Add(newBin);
            return newBin;
        }

        /// <summary>
        /// Paths whose files are missing are skipped. Each remaining file is added to the pool and
        /// then placed in the given bin.
        /// </summary>
        private void ImportFilesToBin(MediaBin bin, List<string> files)
        {
            if (bin == null) return;

            foreach (string file in files)
            {
                if (File.Exists(file))
                    bin.Add(vegas.Project.MediaPool.AddMedia(file));
            }
        }


        private void addToNewTrackButton_Click(object sender, EventArgs e)
        {
            // One undo block wraps the loop, so all tracks added by a single click undo as one
            // step.
            using (new UndoBlock(vegas.Project, "Add Rendered Files"))
            {
                foreach (string path in lastRenderedFilePaths)
                {
                    if (processedFilePaths.Contains(path) || !File.Exists(path)) continue;

                    Media newMedia = vegas.Project.MediaPool.AddMedia(path);
                    if (newMedia != null)
                    {
                        if (newMedia.HasVideo())
                        {
                            // Using Tracks.Count as the index appends the track at the bottom,
                            // named after the file. A file holding both video and audio gets two
                            // tracks. Each event starts at time 0, spans the media's full length
                            // and uses stream index 0.
                            VideoTrack newVideoTrack = new VideoTrack(vegas.Project.Tracks.Count, Path.GetFileNameWithoutExtension(path));
                            vegas.Project.Tracks.Add(newVideoTrack);
                            TrackEvent newVideoEvent = newVideoTrack.AddVideoEvent(new Timecode(0), newMedia.Length);
                            newVideoEvent.AddTake(newMedia.GetVideoStreamByIndex(0));
                        }
                        if (newMedia.HasAudio())
                        {
                            AudioTrack newAudioTrack = new AudioTrack(vegas.Project.Tracks.Count, Path.GetFileNameWithoutExtension(path));
                            vegas.Project.Tracks.Add(newAudioTrack);
                            TrackEvent newAudioEvent = newAudioTrack.AddAudioEvent(new Timecode(0), newMedia.Length);
                            newAudioEvent.AddTake(newMedia.GetAudioStreamByIndex(0));
                        }
                        // A path is marked done whenever AddMedia returned media, even if that
                        // media had neither video nor audio and no track was created.
                        processedFilePaths.Add(path);
                    }
                }
                vegas.UpdateUI();
            }
        }

        private void collectMediaBtn_Click(object sender, EventArgs e)
        {
            using (new UndoBlock(vegas.Project, "Collect Project Media"))
            {
                try
                {
                    // Yes keeps unused media in the collection, No removes it first, and Cancel
                    // aborts. Closing the box also returns Cancel.
                    DialogResult collectChoice = MessageBox.Show("Collect Project Media Including UNUSED?", "Warning", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Exclamation);
                    if (collectChoice == DialogResult.Cancel) return;

                    // The backup is taken before anything in the project changes. If it fails, the
                    // whole collect stops.
                    bool backupSuccessful = SaveProjectAsBackup(vegas);
                    if (!backupSuccessful)
                    {
                        MessageBox.Show("Failed to create a backup of the project. Please check the backup process.",
                            "Backup Failed", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        return;
                    }

                    Project project = vegas.Project;
                    
                    if (collectChoice == DialogResult.No)
                    {
                        try
                        {
                            // Removing unused media before the copy loop means only media in use
                            // get copied.
                            project.MediaPool.RemoveUnusedMedia();
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Failed to remove unused media from the media pool: " + ex.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return;
                        }
                    }

                    // An unsaved project has no directory. The exception here lands in the outer
                    // catch and ends the collect with a message.
                    string projectDirectory = Path.GetDirectoryName(project.FilePath);
                    if (string.IsNullOrEmpty(projectDirectory))
                        throw new InvalidOperationException("Project file path is invalid or could not be determined.");

                    string projectFileName = Path.GetFileNameWithoutExtension(project.FilePath);
                    // For "Trip.veg" the destination is "Used Media [ Trip ]" beside the project
                    // file.
                    string mediaFolderPath = Path.Combine(
                        projectDirectory,
                        "Used Media [ " + projectFileName + " ]");

                    if (!Directory.Exists(mediaFolderPath))
                        Directory.CreateDirectory(mediaFolderPath);

                    // This resolves to the project's own path, so the project is saved in place
                    // before copying starts.
                    string newProjectFileName = Path.GetFileName(project.FilePath);
                    project.SaveProject(Path.Combine(projectDirectory, newProjectFileName));

                    collectedFilePaths.Clear();
                    foreach (Media media in project.MediaPool)
                    {
                        string originalFilePath = media.FilePath;
                        // Media with no path, or whose source file is missing, are skipped and
                        // keep their current references.
                        if (string.IsNullOrEmpty(originalFilePath) || !File.Exists(originalFilePath))
                            continue;

                        try
                        {
                            string destinationFilePath = Path.Combine(
                                mediaFolderPath,
                                GetModifiedFileName(Path.GetFileName(originalFilePath)));
                            // This avoids two media in this run claiming one destination. Two
                            // different "clip.mp4" sources become "clip.mp4" and "clip_1.mp4". The
                            // check looks only at this run's map, not at files already on disk.
                            for (int n = 1; collectedFilePaths.ContainsValue(destinationFilePath); n++)
                                destinationFilePath = Path.Combine(mediaFolderPath, GetModifiedFileName(
                                    Path.GetFileNameWithoutExtension(originalFilePath) + "_" + n + Path.GetExtension(originalFilePath)));

                            // Yeniden kopyalamayı önlemek için kontrol ekliyoruz
                            if (!File.Exists(destinationFilePath))
                                File.Copy(originalFilePath, destinationFilePath);
                            // A destination that already exists is reused without copying, so a
                            // rerun after a partial collect does not copy again. The mapping is
                            // recorded either way.
                            collectedFilePaths[media] = destinationFilePath;
                        }
                        catch (Exception copyEx)
                        {
                            // A failed copy is reported and the loop moves on. That media has no
                            // map entry, so it stays on its original file.
                            MessageBox.Show(
                                "Failed to copy media file '" + originalFilePath + "': " + copyEx.Message,
                                "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }

                    // Replacement and its save happen before the UI refresh and before the
                    // nested-project report.
                    ReplaceWithCollectMedia(vegas);
                    
                    vegas.UpdateUI();
                    FindNestedProjects(vegas);
                    afterRenderLbl.Text = "Project Media Collected";
                }

                catch (Exception ex)
                {
                    MessageBox.Show("An unexpected error occurred: " + ex.Message, "Error",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            
        }

        /// <summary>
        /// Counts pool media whose path ends in .veg, grouped by file name without extension.
        /// Same-named projects in different folders are therefore merged into one count. A message
        /// appears only if at least one is found.
        /// </summary>
        private void FindNestedProjects(Vegas vegas)
        {
            try
            {
                Dictionary<string, int> nestedProjectsCount = new Dictionary<string, int>();
                

                foreach (Media media in vegas.Project.MediaPool)
                {
                    if (media == null || string.IsNullOrEmpty(media.FilePath))
                        continue;

                    string filePath = media.FilePath;
                    if (filePath.EndsWith(".veg", StringComparison.OrdinalIgnoreCase))
                    {
                        string fileName = Path.GetFileNameWithoutExtension(filePath);
                        if (nestedProjectsCount.ContainsKey(fileName))
                            nestedProjectsCount[fileName]++;
                        else
                            nestedProjectsCount[fileName] = 1;
                    }
                }

                if (nestedProjectsCount.Count > 0)
                {
                    var sb = new System.Text.StringBuilder();
                    sb.Append("Nested projects found:\n\n");
                    foreach (var nested in nestedProjectsCount)
                    {
                        sb.AppendFormat("- {0} ({1} occurrences)\n", nested.Key, nested.Value);
                    }
                    sb.Append("\nOpen Nested Timelines And Run This Script Again On Them Separately.");
                    MessageBox.Show(sb.ToString(), "Nested Projects", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An unexpected error occurred: " + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Returns false without a message when the project file is not on disk. Because the
        /// on-disk file is copied, edits not yet saved are missing from the backup. Names count
        /// upward until one is free: "Trip_Collect Media_BAK_1.veg", then "_2", and so on.
        /// </summary>
        private bool SaveProjectAsBackup(Vegas vegas)
        {
            try
            {
                string projectFilePath = vegas.Project.FilePath;
                if (!File.Exists(projectFilePath))
                    return false;

                string projectDirectory = Path.GetDirectoryName(projectFilePath);
                string projectFileName = Path.GetFileNameWithoutExtension(projectFilePath);

                // "Other Backups" klasörünün yolunu oluşturuyoruz.
                string backupDirectory = Path.Combine(projectDirectory, "Other Backups");

                // Yedekleme klasörü yoksa oluşturuyoruz.
                if (!Directory.Exists(backupDirectory))
                    Directory.CreateDirectory(backupDirectory);

                int backupNumber = 1;
                string tempBackupFileName = projectFileName + "_Collect Media_BAK_" + backupNumber + ".veg";
                string tempBackupFilePath = Path.Combine(backupDirectory, tempBackupFileName);

                while (File.Exists(tempBackupFilePath))
                {
                    backupNumber++;
                    tempBackupFileName = projectFileName + "_Collect Media_BAK_" + backupNumber + ".veg";
                    tempBackupFilePath = Path.Combine(backupDirectory, tempBackupFileName);
                }

                // The loop above already found a free name, so the overwrite flag only matters if
                // that file appears in between.
                File.Copy(projectFilePath, tempBackupFilePath, true);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Backup failed: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }




        /// <summary>
        /// Rebuilds the same folder path as collectMediaBtn_Click. For each file in that folder it
        /// finds the media whose mapped destination equals the file's full path, using an exact,
        /// case-sensitive string compare. Files left in the folder from earlier runs match no entry
        /// and are ignored.
        /// </summary>
        private void ReplaceWithCollectMedia(Vegas vegas)
        {
            try
            {
                string projectDirectory = Path.GetDirectoryName(vegas.Project.FilePath);
                string projectFileName = Path.GetFileNameWithoutExtension(vegas.Project.FilePath);
                string mediaFolderPath = Path.Combine(
                    projectDirectory,
                    

                    "Used Media [ " + projectFileName + " ]");

                if (!Directory.Exists(mediaFolderPath)) return;

                string[] mediaFiles = Directory.GetFiles(mediaFolderPath);
                foreach (string mediaFilePath in mediaFiles)
                {
                    foreach (Media media in vegas.Project.MediaPool)
                    {
                        string collectedFilePath;
                        if (collectedFilePaths.TryGetValue(media, out collectedFilePath) && collectedFilePath == mediaFilePath)
                        {
                            try
                            {
                                // The break right after the swap leaves the pool enumeration as
                                // soon as the pool has been changed. Since map values are unique,
                                // each file replaces at most one media.
                                Media newMedia = vegas.Project.MediaPool.AddMedia(mediaFilePath);
                                media.ReplaceWith(newMedia);
                                break;
                            }
                            catch (Exception replaceEx)
                            {
                                MessageBox.Show("Failed to replace media '" + media.FilePath + "': " + replaceEx.Message,
                                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }

                // The project is saved again so the replaced references are kept on disk.
                vegas.SaveProject();
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error replacing media: " + ex.Message, "Error",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Names over 100 characters become their first 30 characters, "...", and their last 8,
        /// giving 41 characters. For example, a 120-character "....mp4" keeps its ".mp4" along with
        /// 4 characters before it. A "_1" collision suffix also survives in those last 8. Null or
        /// empty input returns "".
        /// </summary>
        private string GetModifiedFileName(string originalFileName)
        {
            if (string.IsNullOrEmpty(originalFileName)) return "";
            if (originalFileName.Length > 100)
            {
                string beginning = originalFileName.Substring(0, Math.Min(30, originalFileName.Length));
                string ending =
                    originalFileName.Substring(originalFileName.Length - Math.Min(8, originalFileName.Length));
                return beginning + "..." + ending;
            }

            return originalFileName;
        }

        private void copyToClipboardButton_Click(object sender, EventArgs e)
        {
            // Only files that still exist are put on the clipboard as a file-drop list, so pasting
            // in a file manager copies the files themselves.
            StringCollection filePathsCollection = new StringCollection();

            foreach (string filePath in lastRenderedFilePaths)
                if (File.Exists(filePath))
                    filePathsCollection.Add(filePath);

            // With no existing files, the clipboard and the label are left unchanged.
            if (filePathsCollection.Count > 0)
            {
                Clipboard.SetFileDropList(filePathsCollection);
                afterRenderLbl.Text = filePathsCollection.Count.ToString() + " Files Copied";
            }
        }
        

        private void closeButton_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Standard designer disposal: the component container is released only when disposing
        /// managed resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout code. The buttons are stacked in a 179-pixel-wide column at 33-pixel
        /// steps, with the status label below the Close button. The form is fixed-size, centered on
        /// screen, and hidden from the taskbar.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(AfterRenderActions));
            this.openOutputFileButton = new System.Windows.Forms.Button();
            this.openOutputFolderButton = new System.Windows.Forms.Button();
            this.importOutputFileButton = new System.Windows.Forms.Button();
            this.addToNewTrackButton = new System.Windows.Forms.Button();
            this.closeButton = new System.Windows.Forms.Button();
            this.copyToClipboardButton = new System.Windows.Forms.Button();
            this.afterRenderLbl = new System.Windows.Forms.Label();
            this.collectMediaBtn = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // openOutputFileButton
            // 
            this.openOutputFileButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.openOutputFileButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.openOutputFileButton.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.openOutputFileButton.Location = new System.Drawing.Point(8, 7);
            this.openOutputFileButton.Name = "openOutputFileButton";
            this.openOutputFileButton.Size = new System.Drawing.Size(179, 33);
            this.openOutputFileButton.TabIndex = 0;
            this.openOutputFileButton.Text = "Open Output FILE";
            this.openOutputFileButton.UseVisualStyleBackColor = false;
            this.openOutputFileButton.Click += new System.EventHandler(this.openOutputFileButton_Click);
            // 
            // openOutputFolderButton
            // 
            this.openOutputFolderButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.openOutputFolderButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.openOutputFolderButton.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.openOutputFolderButton.Location = new System.Drawing.Point(8, 40);
            this.openOutputFolderButton.Name = "openOutputFolderButton";
            this.openOutputFolderButton.Size = new System.Drawing.Size(179, 33);
            this.openOutputFolderButton.TabIndex = 0;
            this.openOutputFolderButton.Text = "Open Output FOLDER";
            this.openOutputFolderButton.UseVisualStyleBackColor = false;
            this.openOutputFolderButton.Click += new System.EventHandler(this.openOutputFolderButton_Click);
            // 
            // importOutputFileButton
            // 
            this.importOutputFileButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.importOutputFileButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.importOutputFileButton.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.importOutputFileButton.Location = new System.Drawing.Point(8, 73);
            this.importOutputFileButton.Name = "importOutputFileButton";
            this.importOutputFileButton.Size = new System.Drawing.Size(179, 33);
            this.importOutputFileButton.TabIndex = 0;
            this.importOutputFileButton.Text = "Import Output File";
            this.importOutputFileButton.UseVisualStyleBackColor = false;
            this.importOutputFileButton.Click += new System.EventHandler(this.importOutputFileButton_Click);
            // 
            // addToNewTrackButton
            // 
            this.addToNewTrackButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.addToNewTrackButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.addToNewTrackButton.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.addToNewTrackButton.Location = new System.Drawing.Point(8, 106);
            this.addToNewTrackButton.Name = "addToNewTrackButton";
            this.addToNewTrackButton.Size = new System.Drawing.Size(179, 33);
            this.addToNewTrackButton.TabIndex = 0;
            this.addToNewTrackButton.Text = "Add To New Track";
            this.addToNewTrackButton.UseVisualStyleBackColor = false;
            this.addToNewTrackButton.Click += new System.EventHandler(this.addToNewTrackButton_Click);
            // 
            // closeButton
            // 
            this.closeButton.BackColor = System.Drawing.Color.Black;
            this.closeButton.Font = new System.Drawing.Font("Verdana", 12F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.closeButton.ForeColor = System.Drawing.SystemColors.Window;
            this.closeButton.Location = new System.Drawing.Point(8, 208);
            this.closeButton.Name = "closeButton";
            this.closeButton.Size = new System.Drawing.Size(179, 33);
            this.closeButton.TabIndex = 0;
            this.closeButton.Text = "Close";
            this.closeButton.UseVisualStyleBackColor = false;
            this.closeButton.Click += new System.EventHandler(this.closeButton_Click);
            // 
            // copyToClipboardButton
            // 
            this.copyToClipboardButton.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.copyToClipboardButton.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.copyToClipboardButton.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.copyToClipboardButton.Location = new System.Drawing.Point(8, 139);
            this.copyToClipboardButton.Name = "copyToClipboardButton";
            this.copyToClipboardButton.Size = new System.Drawing.Size(179, 33);
            this.copyToClipboardButton.TabIndex = 0;
            this.copyToClipboardButton.Text = "Copy File To Clipboard";
            this.copyToClipboardButton.UseVisualStyleBackColor = false;
            this.copyToClipboardButton.Click += new System.EventHandler(this.copyToClipboardButton_Click);
            // 
            // afterRenderLbl
            // 
            this.afterRenderLbl.AutoSize = true;
            this.afterRenderLbl.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.afterRenderLbl.ForeColor = System.Drawing.SystemColors.WindowFrame;
            this.afterRenderLbl.Location = new System.Drawing.Point(12, 250);
            this.afterRenderLbl.Name = "afterRenderLbl";
            this.afterRenderLbl.Size = new System.Drawing.Size(129, 13);
            this.afterRenderLbl.TabIndex = 1;
            this.afterRenderLbl.Text = "Choose Any Option";
            // 
            // collectMediaBtn
            // 
            this.collectMediaBtn.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.collectMediaBtn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.collectMediaBtn.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold,
                System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.collectMediaBtn.Location = new System.Drawing.Point(8, 173);
            this.collectMediaBtn.Name = "collectMediaBtn";
            this.collectMediaBtn.Size = new System.Drawing.Size(179, 33);
            this.collectMediaBtn.TabIndex = 0;
            this.collectMediaBtn.Text = "Collect Project Media";
            this.collectMediaBtn.UseVisualStyleBackColor = false;
            this.collectMediaBtn.Click += new System.EventHandler(this.collectMediaBtn_Click);
            // 
            // AfterRenderActions
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.ClientSize = new System.Drawing.Size(195, 273);
            this.Controls.Add(this.afterRenderLbl);
            this.Controls.Add(this.closeButton);
            this.Controls.Add(this.collectMediaBtn);
            this.Controls.Add(this.copyToClipboardButton);
            this.Controls.Add(this.addToNewTrackButton);
            this.Controls.Add(this.importOutputFileButton);
            this.Controls.Add(this.openOutputFolderButton);
            this.Controls.Add(this.openOutputFileButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AfterRenderActions";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Rendering Completed";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
