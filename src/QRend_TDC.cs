/*
 * Renders the open VEGAS project through a render template in one of six modes: the loop
 * selection, regions, each video track, each audio track, each selected event, or each distinct
 * media file used by the selected events. Output names are built from the name, suffix and tag
 * fields. Twelve favorite buttons get their templates from saved settings, or from category
 * searches over all renderers. The favorite buttons and the auto-match dialog pass through
 * RenderSuitableTemplate to the mode chosen by the checkboxes; the combo's button always renders
 * the loop selection. Before each render the project is saved and backed up. Per-track and
 * per-event modes snapshot every track's solo and mute flags, change them, and restore them
 * afterwards.
 */
using ScriptPortal.Vegas;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using Region = ScriptPortal.Vegas.Region;

namespace VEGASQuickRender
{
    public partial class QRend : UserControl
    {
        // Core variables
        private Vegas vegas;
        /// <summary>
        /// Keys are "favTemplate1" to "favTemplate12", the same strings used as settings keys, so
        /// the preference and configuration code can find a button directly from a setting name.
        /// </summary>
        private Dictionary<string, Button> buttonMap;

        // State variables
        private Dictionary<Track, TrackState> trackStates = new Dictionary<Track, TrackState>();
        private List<string> lastRenderedFilePaths = new List<string>();
        /// <summary>
        /// Detected in GetOutputFileName by both the exact text and the gray color, so a typed name
        /// is never mistaken for the placeholder.
        /// </summary>
        private string newFilePlaceholder = "New File Name..";
        private string suffixPlaceholder = "Add Suffix..";
        /// <summary>
        /// Stays null until the region dialog returns OK. RenderRegions later keeps only the
        /// entries that are still present in the project.
        /// </summary>
        private List<Region> selectedRegionsForRender = null;
        /// <summary>
        /// Set together with selectedRegionsForRender by the region dialog; when true, each region
        /// file name is prefixed with the project file name.
        /// </summary>
        private bool useProjectPrefixForRender = false;
        /// <summary>
        /// Null means "use the default Renders folder". Set only by a folder browser that returned
        /// OK, and cleared when newLocation is unchecked or its dialog is cancelled.
        /// </summary>
        private string customRenderFolder = null;
        /// <summary>
        /// Re-entrancy guard so that unchecking newLocation in code, after a cancelled folder
        /// browser, does not run its handler again.
        /// </summary>
        private bool isUpdatingNewLocation = false;
        /// <summary>
        /// Re-entrancy guard for the mutually exclusive mode checkboxes. While it is true,
        /// CheckBox_CheckedChanged returns at once, so setting Checked in code does not cascade.
        /// </summary>
        private bool isUpdatingCheckboxes = false;

        /// <summary>
        /// Snapshot of one track's solo and mute flags, taken by StoreAllTrackStates and written
        /// back by RestoreAllTrackStates.
        /// </summary>
        private class TrackState
        {
            public bool soloState;
            public bool muteState;
            public TrackState(bool solo, bool mute)
            {
                soloState = solo;
                muteState = mute;
            }
        }

        /// <summary>
        /// Fills the template combo once at construction; OnLoad fills it again after theming and
        /// keeps whatever item was selected.
        /// </summary>
        public QRend(Vegas vegas)
        {
            this.vegas = vegas;
            InitializeComponent();
            FillTemplates(otherTemplatesCombo);
        }

        /// <summary>
        /// The order matters here. ResetCheckboxesToDefault runs before any CheckedChanged handler
        /// is attached, so setting the defaults opens neither the region dialog nor the folder
        /// browser. The button map is built before preferences are loaded because
        /// LoadUserPreferences looks buttons up in it.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                this.BackColor = ThemeHelper.DarkBackground;
                this.ForeColor = ThemeHelper.ForeColor;
                ThemeHelper.ApplyThemeToControls(this.Controls);

                // Must precede LoadUserPreferences, which indexes buttonMap and would otherwise
                // hit a null dictionary.
                InitializeButtonMap();
                LoadUserPreferences();

                // Sync selections
                FillTemplates(otherTemplatesCombo);
                FindBestBitrateTemplate();
                ResetCheckboxesToDefault();
                // Mirrors the panel's own Enabled state. UpdateControlsState later recomputes it
                // from the selected events when the project has events.
                renderSelEventsBox.Enabled = this.Enabled;

                // Placeholder texts
                newFileName.Text = newFilePlaceholder;
                // Gray is part of the placeholder check in GetOutputFileName, so it must be set
                // together with the placeholder text.
                newFileName.ForeColor = Color.Gray;
                newFileName.Enter += newFileName_Enter;
                newFileName.Leave += newFileName_Leave;
                suffix.Text = suffixPlaceholder;
                suffix.ForeColor = Color.Gray;
                suffix.Enter += suffix_Enter;
                suffix.Leave += suffix_Leave;

                // Mode checkboxes
                selectionBox.CheckedChanged += CheckBox_CheckedChanged;
                regionsBox.CheckedChanged += CheckBox_CheckedChanged;
                videotracksBox.CheckedChanged += CheckBox_CheckedChanged;
                audiotracksBox.CheckedChanged += CheckBox_CheckedChanged;
                transcodeMedia.CheckedChanged += CheckBox_CheckedChanged;
                renderSelEventsBox.CheckedChanged += CheckBox_CheckedChanged;
                // newLocation is outside the mutually exclusive mode group; its handler only opens
                // a folder browser.
                newLocation.CheckedChanged += NewLocation_CheckedChanged;

                // Favorite template buttons
                foreach (Button btn in buttonMap.Values)
                {
                    // All twelve buttons share one handler; the template to use comes from each
                    // button's Tag, which holds a template name.
                    btn.Click += FavTemplateButton_Click;
                }

                // Subscribe to Vegas project events
                if (this.vegas != null)
                {
                    // Lets the panel enable itself and refresh its choices when events are added
                    // or removed; the subscription is removed in OnHandleDestroyed.
                    this.vegas.TrackEventCountChanged += OnProjectEventsChanged;
                }

                // Initial state setup based on whether the project has events
                UpdateControlsState();
            }
            catch (Exception ex)
            {
                // Any failure during setup is reported here; controls set up before the failure
                // keep their state.
                MessageBox.Show("An unexpected error occurred during form load: " + ex.Message + "\n\nStack Trace:\n" + ex.StackTrace,
                    "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Rebuilds the combo from every valid template of every renderer and tries to keep the
        /// previous selection by reference. Example: if the old item is no longer listed, IndexOf
        /// returns -1, Math.Max turns it into 0, and the first template is selected. Does nothing
        /// when the box or the Vegas handle is null.
        /// </summary>
        private void FillTemplates(ComboBox box) {
            if (box == null || vegas == null) return;
            object previousTemplate = box.SelectedItem;
            box.Items.Clear();
            
            List<RenderTemplate> validTemplates = new List<RenderTemplate>();
            
            // The try is per renderer, so a renderer whose template enumeration throws only loses
            // its own remaining templates and the loop moves on to the next renderer.
            foreach (Renderer renderer in vegas.Renderers) {
                try {
                    foreach (RenderTemplate template in renderer.Templates) {
                        //Cull any invalid or unauthorized templates
                        if (template.IsValid()) {
                            box.Items.Add(template);
                        }
                    }
                } catch {
                    // Suppress unauthorized template exceptions
                }
            }

            // The combo holds RenderTemplate objects and shows their Name; SelectedItem is later
            // cast back to RenderTemplate.
            box.DisplayMember = "Name";
            
            // Keep the chosen template, else select the first template if available
            if (box.Items.Count > 0) {
                // Example: the previous item is found at index 5, so 5 is kept; no previous item,
                // so index 0 is used.
                box.SelectedIndex = previousTemplate != null ? Math.Max(0, box.Items.IndexOf(previousTemplate)) : 0;
            }
        }

        /// <summary>
        /// Runs before every render. An unsaved project, judged only by an empty file path, is
        /// either saved in place or saved to a temporary project file, depending on the answer.
        /// Afterwards a timestamped copy of the .veg file on disk is written whenever a path
        /// exists.
        /// </summary>
        private void CheckProjectStatus(Vegas vegas)
        {
            try
            {
                if (!IsProjectSaved(vegas))
                {
                    DialogResult result = MessageBox.Show("Do you want to save your project?", "Save Project", MessageBoxButtons.YesNo);
                    if (result == DialogResult.Yes)
                    {
                        vegas.SaveProject();
                        vegas.UpdateUI();
                    }
                    else if (result == DialogResult.No)
                    {
                        SaveTemporaryProject(vegas);
                        vegas.UpdateUI();
                    }
                }

                // The backup runs on every call, including right after the project was just saved,
                // because the path is read again here.
                if (!string.IsNullOrEmpty(vegas.Project.FilePath))
                {
                    CreateProjectBackup(vegas.Project.FilePath);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("An unexpected error occurred: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// The track-event notification may arrive off the UI thread, so the refresh is marshalled
        /// with Invoke before any control is touched.
        /// </summary>
        private void OnProjectEventsChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new MethodInvoker(UpdateControlsState));
            }
            else
            {
                UpdateControlsState();
            }
        }

        /// <summary>
        /// Disables the whole panel when no track holds an event. Checkbox availability and
        /// templates are refreshed only when events exist.
        /// </summary>
        private void UpdateControlsState()
        {
            bool hasEvents = false;
            foreach (Track track in vegas.Project.Tracks)
            {
                if (track.Events.Count > 0)
                {
                    hasEvents = true;
                    break;
                }
            }
            this.Enabled = hasEvents;
            if (hasEvents)
            {
                UpdateCheckboxEnabledStates();
                FillTemplates(otherTemplatesCombo);
                FindBestBitrateTemplate();
            }
        }

        /// <summary>
        /// Detaches from the Vegas event before the handle goes away, so later notifications no
        /// longer call into this control.
        /// </summary>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            if (this.vegas != null)
            {
                this.vegas.TrackEventCountChanged -= OnProjectEventsChanged;
            }
            base.OnHandleDestroyed(e);
        }

        /// <summary>
        /// Copies the project file into a Backups folder beside it. The name pattern is
        /// name_Render_Backup_yyyyMMdd_HHmmss_n.veg, with n starting at 1. Example: two backups in
        /// the same second give endings _1 and _2. Failures only show a message and never stop the
        /// render.
        /// </summary>
        private void CreateProjectBackup(string projectFilePath)
        {
            try
            {
                string directory = Path.GetDirectoryName(projectFilePath);
                string fileName = Path.GetFileNameWithoutExtension(projectFilePath);
                string backupDirectory = Path.Combine(directory, "Backups");
                Directory.CreateDirectory(backupDirectory);
                // Second resolution, so the counter loop below handles repeated renders within the
                // same second.
                string timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
                int counter = 1;
                string backupFileName = $"{fileName}_Render_Backup_{timestamp}_{counter}";
                // Raises the counter until the name is free, so an earlier backup is never
                // replaced.
                while (File.Exists(Path.Combine(backupDirectory, backupFileName + ".veg")))
                {
                    counter++;
                    backupFileName = $"{fileName}_Render_Backup_{timestamp}_{counter}";
                }
                string backupFilePath = Path.Combine(backupDirectory, backupFileName + ".veg");
                // The loop has already found a free name; overwrite only matters if a file with
                // that name appears between the check and the copy.
                File.Copy(projectFilePath, backupFilePath, overwrite: true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Failed to create project backup: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Judges only whether the project has a file path, not whether it has unsaved changes.
        /// </summary>
        private bool IsProjectSaved(Vegas vegas)
        {
            return !string.IsNullOrEmpty(vegas.Project.FilePath);
        }

        /// <summary>
        /// Saves an unsaved project as Quick_Render.veg in a "Temporary Projects" folder on the
        /// Desktop. Example: if Quick_Render.veg exists it tries Quick_Render_1.veg, then
        /// Quick_Render_2.veg, and so on.
        /// </summary>
        private void SaveTemporaryProject(Vegas vegas)
        {
            string tempProjectDir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "Temporary Projects");
            string tempProjectFileName = "Quick_Render";
            Directory.CreateDirectory(tempProjectDir);
            string tempProjectFilePath = Path.Combine(tempProjectDir, tempProjectFileName + ".veg");
            int counter = 1;
            while (File.Exists(tempProjectFilePath))
            {
                tempProjectFilePath = Path.Combine(tempProjectDir, $"{tempProjectFileName}_{counter}.veg");
                counter++;
            }
            // Saving through Project.SaveProject with an explicit path gives the project a
            // location, which the following backup and the default Renders folder rely on.
            vegas.Project.SaveProject(tempProjectFilePath);
        }

        /// <summary>
        /// Clears the field only when it still shows the placeholder, so text the user typed is
        /// kept when focus returns.
        /// </summary>
        private void newFileName_Enter(object sender, EventArgs e)
        {
            if (newFileName.Text == newFilePlaceholder)
            {
                newFileName.Text = "";
                newFileName.ForeColor = Color.White;
            }
        }

        /// <summary>
        /// Whitespace-only input counts as empty and brings back the gray placeholder, which
        /// GetOutputFileName then ignores.
        /// </summary>
        private void newFileName_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(newFileName.Text))
            {
                newFileName.Text = newFilePlaceholder;
                newFileName.ForeColor = Color.Gray;
            }
        }

        private void suffix_Enter(object sender, EventArgs e)
        {
            if (suffix.Text == suffixPlaceholder)
            {
                suffix.Text = "";
                suffix.ForeColor = Color.White;
            }
        }

        private void suffix_Leave(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(suffix.Text))
            {
                suffix.Text = suffixPlaceholder;
                suffix.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// Clears and then records solo and mute for every current track, keyed by Track reference.
        /// Must run before a mode changes these flags, because RestoreAllTrackStates replays
        /// exactly this dictionary.
        /// </summary>
        private void StoreAllTrackStates()
        {
            trackStates.Clear();
            foreach (Track track in vegas.Project.Tracks)
            {
                trackStates[track] = new TrackState(track.Solo, track.Mute);
            }
        }

        /// <summary>
        /// Writes the recorded flags back to each track, then refreshes the UI and saves the
        /// project so the restored state is stored. Tracks added after the snapshot are not in the
        /// dictionary and are not touched.
        /// </summary>
        private void RestoreAllTrackStates()
        {
            foreach (var kvp in trackStates)
            {
                Track track = kvp.Key;
                TrackState state = kvp.Value;
                track.Solo = state.soloState;
                track.Mute = state.muteState;
            }
            vegas.UpdateUI();
            vegas.SaveProject();
        }

        /// <summary>
        /// True only when an audio track holds at least one audio event; an empty audio track does
        /// not count. Drives whether the audio-track mode is available.
        /// </summary>
        private bool ProjectContainsAudio()
        {
            foreach (Track track in vegas.Project.Tracks)
            {
                if (track.IsAudio())
                {
                    foreach (TrackEvent evt in track.Events)
                    {
                        if (evt.IsAudio()) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Counterpart of ProjectContainsAudio: a non-audio track must hold a non-audio event.
        /// Drives whether the video-track mode is available.
        /// </summary>
        private bool ProjectContainsVideo()
        {
            foreach (Track track in vegas.Project.Tracks)
            {
                if (!track.IsAudio())
                {
                    foreach (TrackEvent evt in track.Events)
                    {
                        if (!evt.IsAudio()) return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// With overwrite the path is returned unchanged. Otherwise numbered names are tried from
        /// the original base name. Example: if clip.mp4 exists it tries clip_1.mp4, then
        /// clip_2.mp4, never clip_1_1.mp4.
        /// </summary>
        private string GetUniqueFileName(string filePath, bool overwrite)
        {
            if (overwrite) return filePath;
            string directory = Path.GetDirectoryName(filePath);
            string fileNameWithoutExt = Path.GetFileNameWithoutExtension(filePath);
            string extension = Path.GetExtension(filePath);
            int counter = 1;
            string uniquePath = filePath;
            while (File.Exists(uniquePath))
            {
                string newFileName = $"{fileNameWithoutExt}_{counter}{extension}";
                uniquePath = Path.Combine(directory, newFileName);
                counter++;
            }
            return uniquePath;
        }

        /// <summary>
        /// Collects selected events in track order, then event order within each track; the
        /// event-render mode processes them in this order.
        /// </summary>
        private List<TrackEvent> GetSelectedEvents(Vegas vegas)
        {
            List<TrackEvent> selectedEvents = new List<TrackEvent>();
            foreach (Track track in vegas.Project.Tracks)
            {
                foreach (TrackEvent evt in track.Events)
                {
                    if (evt.Selected)
                    {
                        selectedEvents.Add(evt);
                    }
                }
            }
            return selectedEvents;
        }

        /// <summary>
        /// Uses the chosen folder, or a Renders folder next to the project file, and creates the
        /// folder if needed. Returns null after a message on error. A null path later makes
        /// RenderProject throw an ArgumentException, which the render loops catch and report.
        /// </summary>
        private string GetOutputFilePath(string outputFileName, bool overwrite, string selectedFolder)
        {
            try
            {
                string projectFilePath = vegas.Project.FilePath;
                string projectFolder = Path.GetDirectoryName(projectFilePath);
                string renderFolderPath = !string.IsNullOrEmpty(selectedFolder) ? selectedFolder : Path.Combine(projectFolder, "Renders");
                if (!Directory.Exists(renderFolderPath))
                {
                    Directory.CreateDirectory(renderFolderPath);
                }
                string outputFilePath = Path.Combine(renderFolderPath, outputFileName);
                return GetUniqueFileName(outputFilePath, overwrite);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Error generating file path: " + ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
        }

        /// <summary>
        /// Prefers the track's own name. Otherwise it uses the 1-based position among all tracks,
        /// not among video tracks. Example: an unnamed video track at index 2 becomes "Video Track
        /// 3".
        /// </summary>
        private string GetTrackNameForV(Track track)
        {
            if (!string.IsNullOrEmpty(track.Name)) return track.Name;
            int index = GetTrackIndex(track);
            return "Video Track " + (index + 1);
        }

        /// <summary>
        /// Same rule as GetTrackNameForV with an audio label. Example: an unnamed audio track at
        /// index 0 becomes "Audio Track 1".
        /// </summary>
        private string GetTrackNameForA(Track track)
        {
            if (!string.IsNullOrEmpty(track.Name)) return track.Name;
            int index = GetTrackIndex(track);
            return "Audio Track " + (index + 1);
        }

        /// <summary>
        /// Linear search by reference over the project's tracks; returns -1 when the track is
        /// absent, which the name helpers turn into "Track 0".
        /// </summary>
        private int GetTrackIndex(Track track)
        {
            for (int i = 0; i < vegas.Project.Tracks.Count; i++)
            {
                if (vegas.Project.Tracks[i] == track)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Builds the key-to-button table that both preference loading and the configuration dialog
        /// use; the keys must match the settings names exactly.
        /// </summary>
        private void InitializeButtonMap()
        {
            buttonMap = new Dictionary<string, Button>();
            buttonMap.Add("favTemplate1", favTemplate1);
            buttonMap.Add("favTemplate2", favTemplate2);
            buttonMap.Add("favTemplate3", favTemplate3);
            buttonMap.Add("favTemplate4", favTemplate4);
            buttonMap.Add("favTemplate5", favTemplate5);
            buttonMap.Add("favTemplate6", favTemplate6);
            buttonMap.Add("favTemplate7", favTemplate7);
            buttonMap.Add("favTemplate8", favTemplate8);
            buttonMap.Add("favTemplate9", favTemplate9);
            buttonMap.Add("favTemplate10", favTemplate10);
            buttonMap.Add("favTemplate11", favTemplate11);
            buttonMap.Add("favTemplate12", favTemplate12);
        }

        /// <summary>
        /// Reads the template name from the button's Tag and resolves it again across all renderers
        /// at click time. Passing false for both flags makes RenderSuitableTemplate use exactly
        /// this template. A disabled button has a null Tag.
        /// </summary>
        private void FavTemplateButton_Click(object sender, EventArgs e)
        {
            Button btn = sender as Button;
            if (btn != null)
            {
                string templateName = btn.Tag as string;
                if (templateName != null)
                {
                    RenderTemplate renderTemplate = FindRenderTemplateByName(templateName);
                    if (renderTemplate != null)
                    {
                        RenderSuitableTemplate(renderTemplate, false, false);
                    }
                    else
                    {
                        MessageBox.Show("Render template not found!");
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first template whose Name matches exactly (case-sensitive), in renderer
        /// order, so with duplicate names the earliest renderer wins. Unlike FillTemplates it does
        /// not check IsValid and does not catch enumeration errors.
        /// </summary>
        private RenderTemplate FindRenderTemplateByName(string templateName)
        {
            foreach (Renderer renderer in vegas.Renderers)
            {
                foreach (RenderTemplate template in renderer.Templates)
                {
                    if (template.Name == templateName)
                    {
                        return template;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// For each slot 1 to 12, uses the saved template name if it still resolves. Otherwise it
        /// searches the slot's category with FindFallbackTemplate and stores the name it finds. A
        /// slot with no template shows its "(Not Found)" label and is disabled. Settings are saved
        /// only when at least one fallback was assigned.
        /// </summary>
        private void LoadUserPreferences()
        {
            bool renamed = false;
            for (int i = 1; i <= 12; i++)
            {
                string prefKey = "favTemplate" + i;
                // The settings indexer needs a setting named favTemplate1 to favTemplate12; the
                // value is read as a string and treated as empty if missing.
                string savedName = VEGASQuickRender.Properties.Settings.Default[prefKey] as string;
                RenderTemplate template = null;
                if (!string.IsNullOrEmpty(savedName))
                {
                    template = FindRenderTemplateByName(savedName);
                }

                if (template == null)
                {
                    // Automatically assign matching defaults
                    template = FindFallbackTemplate(i);
                    if (template != null)
                    {
                        VEGASQuickRender.Properties.Settings.Default[prefKey] = template.Name;
                        renamed = true;
                    }
                }

                // Only keys present in the button map update a button; the settings value is still
                // stored for the slot.
                if (buttonMap.ContainsKey(prefKey))
                {
                    Button btn = buttonMap[prefKey];
                    if (template != null)
                    {
                        btn.Text = template.Name;
                        btn.Tag = template.Name;
                    }
                    else
                    {
                        btn.Text = GetDefaultCategoryLabel(i);
                        btn.Tag = null;
                        // A slot disabled here is enabled again only when the configuration dialog
                        // assigns it a template.
                        btn.Enabled = false;
                    }
                }
            }

            if (renamed)
            {
                VEGASQuickRender.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Changes from the configuration form are applied only when it closes with OK; cancelling
        /// leaves the buttons and settings unchanged.
        /// </summary>
        private void configButton_Click(object sender, EventArgs e)
        {
            using (ConfigurationForm form = new ConfigurationForm(vegas))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    UpdateButtonsFromConfigurationForm(form);
                }
            }
        }

        /// <summary>
        /// Reads one combo per slot from the form's ComboBoxMap (keys 1 to 12). Slots without a
        /// combo or without a selected RenderTemplate keep their current button. The settings are
        /// saved once at the end, even if nothing changed.
        /// </summary>
        private void UpdateButtonsFromConfigurationForm(ConfigurationForm form)
        {
            for (int i = 1; i <= 12; i++)
            {
                ComboBox combo = form.ComboBoxMap.ContainsKey(i) ? form.ComboBoxMap[i] : null;
                if (combo != null)
                {
                    RenderTemplate selectedTemplate = combo.SelectedItem as RenderTemplate;
                    if (selectedTemplate != null)
                    {
                        string prefKey = "favTemplate" + i;
                        if (buttonMap.ContainsKey(prefKey))
                        {
                            Button btn = buttonMap[prefKey];
                            btn.Text = selectedTemplate.Name;
                            btn.Tag = selectedTemplate.Name;
                            // A slot disabled because no template was found at load becomes usable
                            // again here.
                            btn.Enabled = true;
                            VEGASQuickRender.Properties.Settings.Default[prefKey] = selectedTemplate.Name;
                        }
                    }
                }
            }
            VEGASQuickRender.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Makes the six mode checkboxes behave like radio buttons. Checking one unchecks the
        /// others, and unchecking the last one checks selectionBox again. Example: with
        /// selectionBox checked, the user checks regionsBox; selectionBox is unchecked, its handler
        /// returns at once because of the guard, and then the region dialog opens.
        /// </summary>
        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (isUpdatingCheckboxes) return;
            CheckBox cb = sender as CheckBox;
            if (cb == null) return;

            List<CheckBox> allCheckBoxes = new List<CheckBox> {
                selectionBox, regionsBox, renderSelEventsBox, transcodeMedia, videotracksBox, audiotracksBox
            };

            // Only the six mode boxes take part; any other CheckBox wired to this handler is
            // ignored.
            if (!allCheckBoxes.Contains(cb)) return;

            // The guard is set before changing siblings, because each Checked assignment raises
            // this handler again.
            isUpdatingCheckboxes = true;
            try
            {
                if (cb.Checked)
                {
                    foreach (CheckBox target in allCheckBoxes)
                    {
                        if (target != cb) target.Checked = false;
                    }
                }
                else
                {
                    bool anyChecked = false;
                    foreach (CheckBox target in allCheckBoxes)
                    {
                        if (target.Checked) { anyChecked = true; break; }
                    }
                    if (!anyChecked)
                    {
                        selectionBox.Checked = true;
                    }
                }
            }
            finally
            {
                isUpdatingCheckboxes = false;
            }

            // The dialog opens after the guard is cleared, because its cancel path sets the guard
            // itself while switching back to selection mode.
            if (cb == regionsBox && regionsBox.Checked)
            {
                ShowRegionSelectionDialog();
            }
        }

        /// <summary>
        /// On OK, stores the chosen regions and the project-prefix flag for RenderRegions. On
        /// cancel, switches back to selection mode under the guard so the exclusivity handler does
        /// not fire.
        /// </summary>
        private void ShowRegionSelectionDialog()
        {
            using (RegionSelectionForm rsForm = new RegionSelectionForm(vegas))
            {
                DialogResult result = rsForm.ShowDialog();
                if (result == DialogResult.OK)
                {
                    selectedRegionsForRender = rsForm.SelectedRegions;
                    useProjectPrefixForRender = rsForm.UseProjectNamePrefix;
                }
                else
                {
                    isUpdatingCheckboxes = true;
                    try
                    {
                        regionsBox.Checked = false;
                        selectionBox.Checked = true;
                    }
                    finally
                    {
                        isUpdatingCheckboxes = false;
                    }
                }
            }
        }

        /// <summary>
        /// Sets selection mode and clears every option with no handlers attached yet, then applies
        /// the project-based enabled states.
        /// </summary>
        private void ResetCheckboxesToDefault()
        {
            selectionBox.Checked = true;
            regionsBox.Checked = false;
            videotracksBox.Checked = false;
            audiotracksBox.Checked = false;
            renderSelEventsBox.Checked = false;
            transcodeMedia.Checked = false;
            overwriteBox.Checked = false;
            addTemplateNameBox.Checked = false;
            newLocation.Checked = false;
            UpdateCheckboxEnabledStates();
        }

        /// <summary>
        /// Enables each mode according to project content: regions need at least one region, track
        /// modes need matching events, and both event modes need a selection. If the checked mode
        /// is now disabled, or none is checked, everything is reset to selection mode. Example:
        /// regionsBox is checked and every region is deleted, so selectionBox becomes checked.
        /// </summary>
        private void UpdateCheckboxEnabledStates()
        {
            bool hasAudio = ProjectContainsAudio();
            bool hasVideo = ProjectContainsVideo();
            // Guards against a null project before reading Regions; the helpers called just above
            // read vegas.Project.Tracks without such a check.
            bool hasRegions = vegas.Project != null && vegas.Project.Regions.Count > 0;
            List<TrackEvent> selectedEvents = GetSelectedEvents(vegas);

            selectionBox.Enabled = true; 
            regionsBox.Enabled = hasRegions;
            videotracksBox.Enabled = hasVideo;
            audiotracksBox.Enabled = hasAudio;
            // The event-render and transcode modes both work from the current selection, so both
            // depend on the same count.
            renderSelEventsBox.Enabled = selectedEvents.Count > 0;
            transcodeMedia.Enabled = selectedEvents.Count > 0;
            overwriteBox.Enabled = true;
            addTemplateNameBox.Enabled = true;
            newLocation.Enabled = true; 

            List<CheckBox> allCheckBoxes = new List<CheckBox> {
                selectionBox, regionsBox, renderSelEventsBox, transcodeMedia, videotracksBox, audiotracksBox
            };
            CheckBox checkedCB = null;
            foreach (CheckBox cb in allCheckBoxes)
            {
                if (cb.Checked) { checkedCB = cb; break; }
            }

            if (checkedCB == null || !checkedCB.Enabled)
            {
                isUpdatingCheckboxes = true;
                try
                {
                    foreach (CheckBox cb in allCheckBoxes) cb.Checked = false;
                    selectionBox.Checked = true;
                }
                finally
                {
                    isUpdatingCheckboxes = false;
                }
            }
        }

        // Custom Path and Location Selection Handlers
        private string GetDefaultProjectFolder()
        {
            // The folder browser starts in the project's folder when that folder exists. Otherwise
            // it falls back to the user's My Videos folder; errors from the path parsing are
            // ignored.
            if (vegas != null && vegas.Project != null && !string.IsNullOrEmpty(vegas.Project.FilePath))
            {
                try
                {
                    string folder = Path.GetDirectoryName(vegas.Project.FilePath);
                    if (Directory.Exists(folder)) return folder;
                }
                catch { }
            }
            return Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
        }

        /// <summary>
        /// Checking opens a folder browser. OK stores the folder and writes it to LastUsedFolder;
        /// cancel unchecks the box under a guard and clears the folder. Unchecking by the user also
        /// clears the folder, so renders go back to the default Renders folder.
        /// </summary>
        private void NewLocation_CheckedChanged(object sender, EventArgs e)
        {
            if (isUpdatingNewLocation) return;

            if (newLocation.Checked)
            {
                using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                {
                    fbd.Description = "Select output folder for rendered files";
                    fbd.SelectedPath = GetDefaultProjectFolder();

                    if (fbd.ShowDialog() == DialogResult.OK)
                    {
                        customRenderFolder = fbd.SelectedPath;
                        VEGASQuickRender.Properties.Settings.Default.LastUsedFolder = customRenderFolder;
                        VEGASQuickRender.Properties.Settings.Default.Save();
                    }
                    else
                    {
                        isUpdatingNewLocation = true;
                        try
                        {
                            newLocation.Checked = false;
                        }
                        finally
                        {
                            isUpdatingNewLocation = false;
                        }
                        customRenderFolder = null;
                    }
                }
            }
            else
            {
                customRenderFolder = null;
            }
        }

        /// <summary>
        /// Returns null for the default location, the chosen folder, or the sentinel string
        /// "CANCELLED", which every render mode checks for before it starts. The browser opens
        /// again only when newLocation is checked but no folder is stored.
        /// </summary>
        private string GetOrSelectRenderFolder()
        {
            if (newLocation.Checked)
            {
                if (string.IsNullOrEmpty(customRenderFolder))
                {
                    using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                    {
                        fbd.Description = "Select output folder for rendered files";
                        fbd.SelectedPath = GetDefaultProjectFolder();

                        if (fbd.ShowDialog() == DialogResult.OK)
                        {
                            customRenderFolder = fbd.SelectedPath;
                            VEGASQuickRender.Properties.Settings.Default.LastUsedFolder = customRenderFolder;
                            VEGASQuickRender.Properties.Settings.Default.Save();
                        }
                        else
                        {
                            return "CANCELLED";
                        }
                    }
                }
                return customRenderFolder;
            }
            return null;
        }

        /// <summary>
        /// Saves and backs up the project first, then picks the template. The combo item wins if
        /// the first flag is set, the best-bitrate search if the second is set, and otherwise the
        /// template passed in. The checked mode then decides which render routine runs.
        /// </summary>
        private void RenderSuitableTemplate(RenderTemplate renderTemplate, bool isRenderOtherTemplatesClicked, bool isAutoRenderVEClicked)
        {
            CheckProjectStatus(vegas);
            RenderTemplate selectedTemplate = null;

            if (isRenderOtherTemplatesClicked)
            {
                selectedTemplate = otherTemplatesCombo.SelectedItem as RenderTemplate;
            }
            else if (isAutoRenderVEClicked)
            {
                selectedTemplate = FindBestBitrateTemplate();
            }
            else
            {
                selectedTemplate = renderTemplate;
            }

            if (selectedTemplate == null)
            {
                MessageBox.Show("No render template selected!", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            // Turns the first extension pattern into a dot extension. Example: "*.mp4" minus its
            // first character becomes ".mp4", which GetOutputFileName appends to the name.
            string fileExtension = selectedTemplate.FileExtensions[0].Substring(1);

            // Transcode is tested first. Because the mode boxes are mutually exclusive, normally
            // only one branch can match; if none is checked, nothing renders.
            if (transcodeMedia.Checked)
                TranscodeMedia(selectedTemplate, fileExtension);
            else if (selectionBox.Checked)
                RenderSelection(selectedTemplate, fileExtension);
            else if (regionsBox.Checked)
                RenderRegions(selectedTemplate, fileExtension);
            else if (videotracksBox.Checked)
                RenderVideoTracks(selectedTemplate, fileExtension);
            else if (audiotracksBox.Checked)
                RenderAudioTracks(selectedTemplate, fileExtension);
            else if (renderSelEventsBox.Checked)
                RenderSelectedEvents(selectedTemplate, fileExtension);
        }

        // ========== RENDER FUNCTIONS ==========

        private void RenderSelection(RenderTemplate renderTemplate, string fileExtension)
        {
            // The render range is the transport's loop region, whether or not looping is switched
            // on in the UI.
            Timecode loopStart = vegas.Transport.LoopRegionStart;
            Timecode loopLength = vegas.Transport.LoopRegionLength;

            if (loopStart == null || loopLength == null)
            {
                MessageBox.Show("No loop region found.", "Information");
                return;
            }

            string renderFolder = GetOrSelectRenderFolder();
            // A cancelled folder browser aborts before any file name is built.
            if (renderFolder == "CANCELLED") return;

            string fileName = GetOutputFileName(renderTemplate, fileExtension);
            // With overwrite off, this returns a numbered name if the file already exists, so an
            // earlier render is kept.
            string filePath = GetOutputFilePath(fileName, overwriteBox.Checked, renderFolder);
            List<string> rendered = new List<string>();

            RenderArgs args = new RenderArgs
            {
                OutputFile = filePath,
                RenderTemplate = renderTemplate,
                Start = loopStart,
                Length = loopLength
            };

            // A single-step bar: 0 before the render, 1 after it.
            overallProgressBar.Minimum = 0;
            overallProgressBar.Maximum = 1;
            overallProgressBar.Value = 0;
            overallProgressBar.Visible = true;
            overallProgressBar.Update();

            try
            {
                RenderProject(args);
                rendered.Add(filePath);

                overallProgressBar.Value = 1;
                overallProgressBar.Update();

                // PNG output triggers an extra notice before the after-render dialog.
                if (Path.GetExtension(filePath).Equals(".png", StringComparison.OrdinalIgnoreCase))
                {
                    MessageBox.Show("PNG File / PNG Sequence Rendered.", "Success");
                }

                // The after-render dialog appears only if the expected output file exists on disk
                // after the render.
                if (File.Exists(filePath))
                {
                    using (AfterRenderActions action = new AfterRenderActions(rendered, vegas, this.FindForm()))
                        action.ShowDialog();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("Rendering failed: " + ex.Message);
            }
            finally
            {
                overallProgressBar.Visible = false;
            }
        }

        private void RenderRegions(RenderTemplate renderTemplate, string fileExtension)
        {
            // With no regions the mode stops at once, before any dialog or folder prompt.
            if (vegas.Project.Regions.Count == 0)
            {
                MessageBox.Show("No regions found.", "Info", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            List<Region> regionsToRender = new List<Region>();
            // Keeps only previously chosen regions that are still in the project, compared by
            // reference. Regions deleted since the dialog closed are dropped.
            if (selectedRegionsForRender != null)
            {
                foreach (Region r in selectedRegionsForRender)
                {
                    bool found = false;
                    foreach (Region cur in vegas.Project.Regions)
                    {
                        if (cur == r) { found = true; break; }
                    }
                    if (found) regionsToRender.Add(r);
                }
            }

            // If nothing usable remains, the region dialog opens again, and cancelling it ends the
            // render with no output.
            if (regionsToRender.Count == 0)
            {
                using (RegionSelectionForm rsForm = new RegionSelectionForm(vegas))
                {
                    DialogResult result = rsForm.ShowDialog();
                    if (result != DialogResult.OK) return;
                    selectedRegionsForRender = rsForm.SelectedRegions;
                    useProjectPrefixForRender = rsForm.UseProjectNamePrefix;
                    regionsToRender = selectedRegionsForRender;
                }
            }

            string renderFolder = GetOrSelectRenderFolder();
            if (renderFolder == "CANCELLED") return;

            int counter = 1;
            List<string> rendered = new List<string>();
            bool cancelAll = false;

            int totalRegions = regionsToRender.Count;
            overallProgressBar.Minimum = 0;
            overallProgressBar.Maximum = totalRegions;
            overallProgressBar.Value = 0;
            overallProgressBar.Visible = true;
            overallProgressBar.Update();

            try
            {
                int regionsDone = 0;
                foreach (Region region in regionsToRender)
                {
                    if (cancelAll) break;

                    // Unlabeled regions are named by their 1-based position in the render list,
                    // not by their index in the project. Example: the third unlabeled region gives
                    // "Region_3".
                    string label = !string.IsNullOrEmpty(region.Label) ? region.Label : ("Region_" + counter);
                    string regionName = "";
                    // Example: project "Show.veg" and label "Intro" give the identifier
                    // "Show_Intro" before the template name and suffix are added.
                    if (useProjectPrefixForRender)
                    {
                        string projectName = Path.GetFileNameWithoutExtension(vegas.Project.FilePath);
                        regionName = GetOutputFileName(renderTemplate, fileExtension, projectName + "_" + label, counter);
                    }
                    else
                    {
                        regionName = GetOutputFileName(renderTemplate, fileExtension, label, counter);
                    }

                    string filePath = GetOutputFilePath(regionName, overwriteBox.Checked, renderFolder);
                    RenderArgs args = new RenderArgs
                    {
                        OutputFile = filePath,
                        RenderTemplate = renderTemplate,
                        Start = region.Position,
                        Length = region.Length
                    };

                    // A thrown error and a missing output file lead to the same question: Yes
                    // stops the remaining regions, No skips this one and continues.
                    try
                    {
                        RenderProject(args);
                        if (File.Exists(filePath))
                        {
                            rendered.Add(filePath);
                        }
                        else
                        {
                            // Thrown on purpose so that a render that returned without writing a
                            // file uses the same interruption prompt.
                            throw new Exception("Output file was not created.");
                        }
                    }
                    catch (Exception)
                    {
                        DialogResult choice = MessageBox.Show(
                            "Rendering of '" + label + "' was stopped or failed.\n\nDo you want to CANCEL all remaining regions?\nYes = Stop Everything\nNo  = Skip this and Render Next",
                            "Render Interrupted",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question);

                        if (choice == DialogResult.Yes)
                        {
                            cancelAll = true;
                        }
                    }

                    // The counter also advances for failed regions, so later unlabeled names and
                    // [Counter] values still match list positions.
                    counter++;
                    regionsDone++;
                    overallProgressBar.Value = regionsDone;
                    overallProgressBar.Update();
                }

                // The after-render dialog gets only the files that exist. The cancellation message
                // appears only when nothing was rendered.
                if (rendered.Count > 0)
                {
                    using (AfterRenderActions action = new AfterRenderActions(rendered, vegas, this.FindForm()))
                        action.ShowDialog();
                }
                else if (cancelAll)
                {
                    MessageBox.Show("Rendering was cancelled.", "Cancelled");
                }
            }
            finally
            {
                overallProgressBar.Visible = false;
            }
        }

        /// <summary>
        /// Renders each audio track on its own over the range that RenderArgs uses by default, by
        /// soloing it and muting every other track. The original flags are snapshotted first and
        /// restored and saved at the end. Returns silently when there are no audio tracks.
        /// </summary>
        private void RenderAudioTracks(RenderTemplate renderTemplate, string fileExtension)
        {
            int totalAudioTracks = 0;
            foreach (Track t in vegas.Project.Tracks)
                if (t.IsAudio()) totalAudioTracks++;

            if (totalAudioTracks == 0) return;

            string renderFolder = GetOrSelectRenderFolder();
            if (renderFolder == "CANCELLED") return;

            // The snapshot must come after the early returns and before any flag changes, so that
            // RestoreAllTrackStates can put every track back.
            StoreAllTrackStates();
            List<string> rendered = new List<string>();

            overallProgressBar.Minimum = 0;
            overallProgressBar.Maximum = totalAudioTracks;
            overallProgressBar.Value = 0;
            overallProgressBar.Visible = true;
            overallProgressBar.Update();

            try
            {
                int counter = 1;
                int done = 0;
                foreach (Track t in vegas.Project.Tracks)
                {
                    if (t.IsAudio())
                    {
                        string name = GetTrackNameForA(t);
                        // The counter advances once per audio track. Example: the second audio
                        // track, unnamed at project index 3, becomes "Audio Track 4" with
                        // [Counter] 2.
                        string fn = GetOutputFileName(renderTemplate, fileExtension, name, counter++);
                        string path = GetOutputFilePath(fn, overwriteBox.Checked, renderFolder);
                        RenderArgs args = new RenderArgs { OutputFile = path, RenderTemplate = renderTemplate };

                        // Solo plus muting every other track isolates the target.
                        // MuteOtherTracksForA also unmutes the target itself.
                        SoloAudioTrack(t);
                        MuteOtherTracksForA(t);

                        try
                        {
                            RenderProject(args);
                            if (File.Exists(path)) rendered.Add(path);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Error rendering audio track: " + ex.Message);
                        }
                        finally
                        {
                            // Only the solo flag is undone per track. The mute flags are rewritten
                            // on the next iteration and restored from the snapshot after the loop.
                            UnsoloAudioTrack(t);
                        }

                        done++;
                        overallProgressBar.Value = done;
                        overallProgressBar.Update();
                    }
                }
            }
            finally
            {
                overallProgressBar.Visible = false;
            }

            // Restores the flags and saves once after all tracks. The success message depends only
            // on at least one output file existing.
            RestoreAllTrackStates();
            if (rendered.Count > 0)
                MessageBox.Show("Audio Tracks Rendered Successfully");
        }

        /// <summary>
        /// Same flow as RenderAudioTracks, selecting tracks with IsVideo and naming unnamed ones
        /// "Video Track n".
        /// </summary>
        private void RenderVideoTracks(RenderTemplate renderTemplate, string fileExtension)
        {
            int totalVideoTracks = 0;
            foreach (Track t in vegas.Project.Tracks)
                if (t.IsVideo()) totalVideoTracks++;

            // Returns silently when there are no video tracks.
            if (totalVideoTracks == 0) return;

            string renderFolder = GetOrSelectRenderFolder();
            if (renderFolder == "CANCELLED") return;

            StoreAllTrackStates();
            List<string> rendered = new List<string>();

            overallProgressBar.Minimum = 0;
            overallProgressBar.Maximum = totalVideoTracks;
            overallProgressBar.Value = 0;
            overallProgressBar.Visible = true;
            overallProgressBar.Update();

            try
            {
                int counter = 1;
                int done = 0;
                foreach (Track t in vegas.Project.Tracks)
                {
                    if (t.IsVideo())
                    {
                        string name = GetTrackNameForV(t);
                        string fn = GetOutputFileName(renderTemplate, fileExtension, name, counter++);
                        string path = GetOutputFilePath(fn, overwriteBox.Checked, renderFolder);
                        RenderArgs args = new RenderArgs { OutputFile = path, RenderTemplate = renderTemplate };

                        // Isolates the target video track for this render; the finally block below
                        // removes only its solo flag.
                        SoloVideoTrack(t);
                        MuteOtherTracksForV(t);

                        try
                        {
                            RenderProject(args);
                            if (File.Exists(path)) rendered.Add(path);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("Error rendering video track: " + ex.Message);
                        }
                        finally
                        {
                            UnsoloVideoTrack(t);
                        }

                        done++;
                        overallProgressBar.Value = done;
                        overallProgressBar.Update();
                    }
                }
            }
            finally
            {
                overallProgressBar.Visible = false;
            }

            RestoreAllTrackStates();
            if (rendered.Count > 0)
                MessageBox.Show("Video Tracks Rendered Successfully");
        }

        /// <summary>
        /// Renders each selected event by rebuilding it on temporary tracks. Its media is placed at
        /// time zero with the event's take offset and length, while all existing tracks are muted.
        /// Each render covers zero to the event's length, and the temporary tracks are removed
        /// after every event.
        /// </summary>
        private void RenderSelectedEvents(RenderTemplate renderTemplate, string fileExtension)
        {
            List<TrackEvent> selectedEvents = GetSelectedEvents(vegas);
            if (selectedEvents.Count == 0) return;

            string renderFolder = GetOrSelectRenderFolder();
            if (renderFolder == "CANCELLED") return;

            // Without a custom folder, output goes to "Transcoded Events" beside the project file,
            // not to the Renders folder used by other modes.
            string outputFolder = renderFolder;
            if (string.IsNullOrEmpty(outputFolder))
            {
                outputFolder = Path.Combine(Path.GetDirectoryName(vegas.Project.FilePath), "Transcoded Events");
            }
            if (!Directory.Exists(outputFolder)) Directory.CreateDirectory(outputFolder);

            StoreAllTrackStates();
            // Mutes and unsolos every existing track so that only the temporary tracks added below
            // are heard or seen.
            foreach (Track t in vegas.Project.Tracks) { t.Mute = true; t.Solo = false; }

            int totalEvents = selectedEvents.Count;
            overallProgressBar.Minimum = 0;
            overallProgressBar.Maximum = totalEvents;
            overallProgressBar.Value = 0;
            overallProgressBar.Visible = true;
            overallProgressBar.Update();

            try
            {
                int counter = 1;
                int done = 0;
                foreach (TrackEvent evt in selectedEvents)
                {
                    // Events with no active take or media are skipped but still counted, so the
                    // progress bar still reaches its maximum.
                    if (evt.ActiveTake == null || evt.ActiveTake.Media == null)
                    {
                        done++;
                        overallProgressBar.Value = done;
                        overallProgressBar.Update();
                        continue;
                    }

                    Media media = evt.ActiveTake.Media;
                    string baseName = Path.GetFileNameWithoutExtension(media.FilePath);
                    // Example: an event at Index 3 whose media file is interview.mp4 gives
                    // "interview_Event_4"; the index is one-based in the name.
                    string eventName = baseName + "_Event_" + (evt.Index + 1);
                    string outputFileName = GetOutputFileName(renderTemplate, fileExtension, eventName, counter++);
                    // Builds the path directly with GetUniqueFileName instead of
                    // GetOutputFilePath, so the Renders default does not apply here.
                    string outputPath = GetUniqueFileName(Path.Combine(outputFolder, outputFileName), overwriteBox.Checked);

                    VideoTrack vt = null;
                    AudioTrack at = null;

                    try
                    {
                        if (media.HasVideo())
                        {
                            // Added at the end of the track list (index = current count), so
                            // existing track positions and the snapshot keys stay as they were.
                            vt = new VideoTrack(vegas.Project.Tracks.Count, "TranscodeVideo");
                            vegas.Project.Tracks.Add(vt);
                            TrackEvent tEvent = vt.AddVideoEvent(Timecode.FromSeconds(0), evt.Length);
                            // Copies the original take offset, so the rendered clip starts at the
                            // same point in the media as the event. Only the first video stream is
                            // used.
                            tEvent.AddTake(media.GetVideoStreamByIndex(0)).Offset = evt.ActiveTake.Offset;
                            // Set explicitly so the temporary track is audible or visible while
                            // every original track stays muted.
                            vt.Mute = false;
                        }
                        if (media.HasAudio())
                        {
                            at = new AudioTrack(vegas.Project.Tracks.Count, "TranscodeAudio");
                            vegas.Project.Tracks.Add(at);
                            TrackEvent tEvent = at.AddAudioEvent(Timecode.FromSeconds(0), evt.Length);
                            // Same as the video branch, using the first audio stream and the
                            // original take offset.
                            tEvent.AddTake(media.GetAudioStreamByIndex(0)).Offset = evt.ActiveTake.Offset;
                            at.Mute = false;
                        }

                        RenderArgs args = new RenderArgs
                        {
                            OutputFile = outputPath,
                            RenderTemplate = renderTemplate,
                            Start = Timecode.FromSeconds(0),
                            Length = evt.Length
                        };
                        RenderProject(args);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Error rendering event: " + ex.Message);
                    }
                    finally
                    {
                        // Runs even when the render throws, so temporary tracks never stay in the
                        // project; they were added after the snapshot and are not part of the
                        // restore.
                        if (vt != null) vegas.Project.Tracks.Remove(vt);
                        if (at != null) vegas.Project.Tracks.Remove(at);
                    }

                    done++;
                    overallProgressBar.Value = done;
                    overallProgressBar.Update();
                }
            }
            finally
            {
                overallProgressBar.Visible = false;
            }

            RestoreAllTrackStates();
            // This message appears after the loop whether or not any individual render succeeded.
            MessageBox.Show("Selected Events Rendered.");
        }

        /// <summary>
        /// Renders every distinct media file used by any take of the selected events, not only the
        /// active take. Each file is rendered in full on temporary tracks. Afterwards the user can
        /// replace the originals in the project with the new files.
        /// </summary>
        private void TranscodeMedia(RenderTemplate renderTemplate, string fileExtension)
        {
            List<TrackEvent> selectedEvents = GetSelectedEvents(vegas);
            if (selectedEvents.Count == 0) return;

            // Duplicates are removed by Media reference. Example: three events cut from the same
            // clip produce one transcode.
            HashSet<Media> uniqueMedia = new HashSet<Media>();
            foreach (TrackEvent evt in selectedEvents)
            {
                foreach (Take take in evt.Takes)
                    if (take.Media != null) uniqueMedia.Add(take.Media);
            }

            if (uniqueMedia.Count == 0)
            {
                MessageBox.Show("No media found in selected events.", "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            string renderFolder = GetOrSelectRenderFolder();
            if (renderFolder == "CANCELLED") return;

            string outputFolder = renderFolder;
            if (string.IsNullOrEmpty(outputFolder))
            {
                // Without a custom folder, output goes to "Transcoded Media" beside the project
                // file.
                outputFolder = Path.Combine(Path.GetDirectoryName(vegas.Project.FilePath), "Transcoded Media");
            }
            if (!Directory.Exists(outputFolder)) Directory.CreateDirectory(outputFolder);

            StoreAllTrackStates();
            foreach (Track t in vegas.Project.Tracks) { t.Mute = true; t.Solo = false; }

            List<string> rendered = new List<string>();
            // mediaOrdered and transcodedPaths stay index-aligned and hold only successful
            // transcodes, so entry i of one belongs with entry i of the other in the replace loop.
            List<Media> mediaOrdered = new List<Media>();
            List<string> transcodedPaths = new List<string>();

            int totalMedia = uniqueMedia.Count;
            overallProgressBar.Minimum = 0;
            overallProgressBar.Maximum = totalMedia;
            overallProgressBar.Value = 0;
            overallProgressBar.Visible = true;
            overallProgressBar.Update();

            try
            {
                int counter = 1;
                int done = 0;
                foreach (Media media in uniqueMedia)
                {
                    string baseName = Path.GetFileNameWithoutExtension(media.FilePath);
                    // Example: media clip.mov gives the identifier "clip_Transcoded".
                    string outputFileName = GetOutputFileName(renderTemplate, fileExtension, baseName + "_Transcoded", counter++);
                    string outputPath = GetUniqueFileName(Path.Combine(outputFolder, outputFileName), overwriteBox.Checked);

                    VideoTrack vt = null;
                    AudioTrack at = null;

                    try
                    {
                        if (media.HasVideo())
                        {
                            vt = new VideoTrack(vegas.Project.Tracks.Count, "TranscodeMediaVideo");
                            vegas.Project.Tracks.Add(vt);
                            // The event spans the full media length, so the whole file is
                            // transcoded rather than a trimmed part.
                            TrackEvent tEvent = vt.AddVideoEvent(Timecode.FromSeconds(0), media.Length);
                            tEvent.AddTake(media.GetVideoStreamByIndex(0));
                            vt.Mute = false;
                        }
                        if (media.HasAudio())
                        {
                            at = new AudioTrack(vegas.Project.Tracks.Count, "TranscodeMediaAudio");
                            vegas.Project.Tracks.Add(at);
                            TrackEvent tEvent = at.AddAudioEvent(Timecode.FromSeconds(0), media.Length);
                            tEvent.AddTake(media.GetAudioStreamByIndex(0));
                            at.Mute = false;
                        }

                        RenderArgs args = new RenderArgs
                        {
                            OutputFile = outputPath,
                            RenderTemplate = renderTemplate,
                            Start = Timecode.FromSeconds(0),
                            Length = media.Length
                        };

                        RenderProject(args);

                        // Only files that actually exist are recorded, which keeps failed media
                        // out of the replace step.
                        if (File.Exists(outputPath))
                        {
                            rendered.Add(outputPath);
                            mediaOrdered.Add(media);
                            transcodedPaths.Add(outputPath);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure here reports the media name and moves on to the next file.
                        MessageBox.Show("Error transcoding media '" + baseName + "': " + ex.Message);
                    }
                    finally
                    {
                        if (vt != null) vegas.Project.Tracks.Remove(vt);
                        if (at != null) vegas.Project.Tracks.Remove(at);
                    }

                    done++;
                    overallProgressBar.Value = done;
                    overallProgressBar.Update();
                }
            }
            finally
            {
                overallProgressBar.Visible = false;
            }

            // Flags are restored before the replace question, so the project is back in its user
            // state before any media swap.
            RestoreAllTrackStates();

            if (rendered.Count > 0)
            {
                DialogResult replaceChoice = MessageBox.Show(
                    "Transcoding complete. Do you want to replace the original media in your project with the transcoded files?", 
                    "Replace Media", 
                    MessageBoxButtons.YesNo, 
                    MessageBoxIcon.Question);

                if (replaceChoice == DialogResult.Yes)
                {
                    // All replacements are grouped into one undo step, so a single undo reverts
                    // every swap.
                    using (UndoBlock undo = new UndoBlock(vegas.Project, "Replace Transcoded Media"))
                    {
                        for (int i = 0; i < mediaOrdered.Count; i++)
                        {
                            try 
                            {
                                Media originalMedia = mediaOrdered[i];
                                string newPath = transcodedPaths[i];
                                // The transcoded file is added to the media pool, and then the
                                // original media is replaced by it.
                                Media newMedia = vegas.Project.MediaPool.AddMedia(newPath);
                                originalMedia.ReplaceWith(newMedia);
                            }
                            catch (Exception ex) 
                            {
                                // A failed replacement for one media file is reported, and the
                                // loop continues with the rest.
                                MessageBox.Show("Failed to replace media: " + ex.Message);
                            }
                        }
                        vegas.UpdateUI();
                        vegas.SaveProject();
                    }
                }

                // The after-render dialog receives every file that was transcoded, whether or not
                // the user chose to replace media.
                using (AfterRenderActions action = new AfterRenderActions(rendered, vegas, this.FindForm()))
                    action.ShowDialog();
            }
        }

        /// <summary>
        /// Replaces each character that Windows forbids in file names, plus '*', with '_', then
        /// trims. Null, empty or whitespace-only input becomes "Untitled". Example: "Intro: Part/2"
        /// becomes "Intro_ Part_2".
        /// </summary>
        private static string SanitizeForFileName(string input)
        {
            if (string.IsNullOrWhiteSpace(input))
                return "Untitled";

            char[] invalidChars = Path.GetInvalidFileNameChars();
            StringBuilder sb = new StringBuilder();
            foreach (char c in input)
            {
                if (Array.IndexOf(invalidChars, c) >= 0 || c == '*')
                    sb.Append('_');
                else
                    sb.Append(c);
            }
            return sb.ToString().Trim();
        }

        /// <summary>
        /// Replaces both [Tag] and {Tag} forms, ignoring case. The tag is regex-escaped so it is
        /// matched literally. Example: "[project]" and "{PROJECT}" are both replaced by the project
        /// name.
        /// </summary>
        private string ReplaceTag(string text, string tag, string replacement)
        {
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\[" + System.Text.RegularExpressions.Regex.Escape(tag) + @"\]", replacement, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            text = System.Text.RegularExpressions.Regex.Replace(text, @"\{" + System.Text.RegularExpressions.Regex.Escape(tag) + @"\}", replacement, System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            return text;
        }

        /// <summary>
        /// Builds the output name in stages. Step one is the custom name with tags filled in or
        /// "_identifier" appended, or else the identifier, project name or "Untitled". Then the
        /// optional template name and the suffix are appended, and the result is sanitized and
        /// given the extension. Example: name "[Project]_[Counter]", project Show, counter 2,
        /// suffix v1 and template box off give "Show_2_v1.mp4".
        /// </summary>
        private string GetOutputFileName(RenderTemplate selectedTemplate, string fileExtension, string identifier = null, int counterValue = -1)
        {
            string baseName = newFileName.Text.Trim();
            string userSuffix = suffix.Text.Trim();

            // A custom name counts only if it is not empty, not the placeholder text and not gray,
            // so the untouched placeholder never becomes a file name.
            bool hasCustomName = !string.IsNullOrEmpty(baseName) && baseName != newFilePlaceholder && newFileName.ForeColor != Color.Gray;
            bool hasCustomSuffix = !string.IsNullOrEmpty(userSuffix) && userSuffix != suffixPlaceholder && suffix.ForeColor != Color.Gray;

            string outputFileName = "";

            if (hasCustomName)
            {
                outputFileName = baseName;

                // A bracket or brace switches on tag mode. Then the identifier appears only where
                // [Identifier] is written, instead of being appended.
                if (outputFileName.IndexOf('[') >= 0 || outputFileName.IndexOf('{') >= 0)
                {
                    string projectName = vegas != null && vegas.Project != null && !string.IsNullOrEmpty(vegas.Project.FilePath)
                        ? Path.GetFileNameWithoutExtension(vegas.Project.FilePath)
                        : "Untitled";
                    // The date uses yyyy-MM-dd and the time HHmmss, so both are already free of
                    // characters that are invalid in file names.
                    string dateStr = DateTime.Now.ToString("yyyy-MM-dd");
                    string timeStr = DateTime.Now.ToString("HHmmss");
                    string resStr = "";
                    string fpsStr = "";
                    if (vegas != null && vegas.Project != null && vegas.Project.Video != null)
                    {
                        resStr = vegas.Project.Video.Width + "x" + vegas.Project.Video.Height;
                        // Example: a 1920x1080 project at 25 fps gives "1920x1080" and "25.00fps".
                        fpsStr = vegas.Project.Video.FrameRate.ToString("F2") + "fps";
                    }
                    // The default -1 (used by the loop-selection render) makes [Counter] expand to
                    // an empty string.
                    string counterStr = counterValue >= 0 ? counterValue.ToString() : "";

                    outputFileName = ReplaceTag(outputFileName, "Project", projectName);
                    outputFileName = ReplaceTag(outputFileName, "Template", selectedTemplate != null ? selectedTemplate.Name : "");
                    outputFileName = ReplaceTag(outputFileName, "Date", dateStr);
                    outputFileName = ReplaceTag(outputFileName, "Time", timeStr);
                    outputFileName = ReplaceTag(outputFileName, "Resolution", resStr);
                    outputFileName = ReplaceTag(outputFileName, "FPS", fpsStr);
                    outputFileName = ReplaceTag(outputFileName, "Counter", counterStr);
                    outputFileName = ReplaceTag(outputFileName, "Identifier", !string.IsNullOrEmpty(identifier) ? identifier : "");
                }
                else
                {
                    if (!string.IsNullOrEmpty(identifier))
                    {
                        // Example: custom name "Final" and identifier "Intro" give "Final_Intro".
                        outputFileName = outputFileName + "_" + identifier;
                    }
                }
            }
            else
            {
                if (!string.IsNullOrEmpty(identifier))
                {
                    outputFileName = identifier;
                }
                else
                {
                    outputFileName = vegas != null && vegas.Project != null && !string.IsNullOrEmpty(vegas.Project.FilePath)
                        ? Path.GetFileNameWithoutExtension(vegas.Project.FilePath)
                        : "Untitled";
                }
            }

            // Append the current selected render template name if checked
            if (addTemplateNameBox.Checked && selectedTemplate != null)
            {
                // The case-sensitive Contains check keeps the template name from being added twice
                // when [Template] already inserted it.
                if (!outputFileName.Contains(selectedTemplate.Name))
                {
                    outputFileName = outputFileName + "_" + selectedTemplate.Name;
                }
            }

            if (hasCustomSuffix)
            {
                outputFileName = outputFileName + "_" + userSuffix;
            }

            // Sanitizing happens after every part has been added, so tags, identifiers and
            // suffixes are all cleaned before the extension is appended.
            return SanitizeForFileName(outputFileName) + fileExtension;
        }

        /// <summary>
        /// Checks the arguments, then saves before and after the render, so the project on disk
        /// reflects the current solo, mute and temporary-track state at both points. A null or
        /// empty output path throws, and callers catch it as a render failure.
        /// </summary>
        private void RenderProject(RenderArgs renderArgs)
        {
            if (renderArgs == null)
                throw new ArgumentNullException(nameof(renderArgs));

            if (string.IsNullOrEmpty(renderArgs.OutputFile))
                throw new ArgumentException("Output file path is not specified.");

            vegas.SaveProject();
            vegas.Render(renderArgs);
            vegas.UpdateUI();
            vegas.SaveProject();
        }

        /// <summary>
        /// Finds the AVC/H.264 render template with the highest video bitrate
        /// that matches the resolution and frame rate of the current project's video properties.
        /// </summary>
        public RenderTemplate FindBestBitrateTemplate()
        {
            // Only the renderer whose ClassID equals this fixed Guid is searched; renderer names
            // play no part here.
            Guid avcClassId = new Guid("4c184f1e-4d99-4353-9de0-e49da388cb63");
            Renderer avcRenderer = null;

            foreach (Renderer r in vegas.Renderers)
            {
                if (r.ClassID == avcClassId)
                {
                    avcRenderer = r;
                    break;
                }
            }

            if (avcRenderer == null || vegas.Project == null)
                return null;

            ProjectVideoProperties projectVideoProperties = vegas.Project.Video;
            RenderTemplate bestTemplate = null;
            // Starting at 0 with a strict greater-than means a template with bitrate 0 is never
            // chosen, and the first of several equal top bitrates wins.
            long maxBitrate = 0;

            foreach (RenderTemplate template in avcRenderer.Templates)
            {
                // Skip any invalid or unauthorized templates
                if (!template.IsValid()) continue;

                if (template.VideoStreamCount == 0)
                    continue;

                if (template.VideoWidth != projectVideoProperties.Width)
                    continue;

                if (template.VideoHeight != projectVideoProperties.Height)
                    continue;

                // The frame rate must be within 0.01 of the project's. Example: 29.97 passes for a
                // 29.97 project, but 30 does not.
                if (Math.Abs(template.VideoFrameRate - projectVideoProperties.FrameRate) > 0.01)
                    continue;

                if (template.VideoBitrate > maxBitrate)
                {
                    maxBitrate = template.VideoBitrate;
                    bestTemplate = template;
                }
            }

            return bestTemplate;
        }

        /// <summary>
        /// Finds the 3 nearest GPU accelerated templates with the current project's resolution,
        /// ranked by the lowest framerate difference (nearest wins).
        /// </summary>
        private List<RenderTemplate> FindNearestGpuTemplatesSameResolution(int maxCount = 3)
        {
            // Uses the same fixed ClassID lookup as FindBestBitrateTemplate and returns an empty
            // list if that renderer or the project is missing.
            Guid avcClassId = new Guid("4c184f1e-4d99-4353-9de0-e49da388cb63");
            Renderer avcRenderer = null;
            foreach (Renderer r in vegas.Renderers)
            {
                if (r.ClassID == avcClassId)
                {
                    avcRenderer = r;
                    break;
                }
            }

            List<RenderTemplate> result = new List<RenderTemplate>();
            if (avcRenderer == null || vegas.Project == null) return result;

            ProjectVideoProperties v = vegas.Project.Video;
            List<TemplateScore> scores = new List<TemplateScore>();

            foreach (RenderTemplate t in avcRenderer.Templates)
            {
                if (!t.IsValid()) continue;
                if (t.VideoStreamCount == 0) continue;
                if (t.VideoWidth != v.Width) continue;
                if (t.VideoHeight != v.Height) continue;

                string n = t.Name.ToUpperInvariant();
                // A template counts as hardware-accelerated only if its upper-cased name contains
                // AMD, NVIDIA or INTEL.
                bool isGpu = n.Contains("AMD") || n.Contains("NVIDIA") || n.Contains("INTEL");
                if (!isGpu) continue;

                // The score is the absolute frame-rate gap, so lower is better and an exact match
                // scores 0.
                double fpsDiff = Math.Abs(t.VideoFrameRate - v.FrameRate);
                scores.Add(new TemplateScore { Template = t, Score = fpsDiff });
            }

            // Sorts by frame-rate gap, with higher bitrate first on ties. Example: for a 25 fps
            // project, templates at 25 fps/20M, 25 fps/40M and 50 fps/60M are ordered 40M, 20M,
            // 60M.
            scores.Sort((a, b) => 
            {
                int cmp = a.Score.CompareTo(b.Score);
                if (cmp != 0) return cmp;
                return b.Template.VideoBitrate.CompareTo(a.Template.VideoBitrate);
            });

            // Takes at most maxCount entries from the front of the sorted list; fewer are returned
            // if fewer qualify.
            for (int i = 0; i < scores.Count && i < maxCount; i++)
                result.Add(scores[i].Template);

            return result;
        }

        /// <summary>
        /// Pairs a template with its frame-rate gap so that the list can be sorted by gap and then
        /// by bitrate.
        /// </summary>
        private class TemplateScore
        {
            public RenderTemplate Template;
            public double Score;
        }

        /// <summary>
        /// Creates a smaller programmatic dialog with template selection buttons.
        /// </summary>
        private RenderTemplate ShowTemplateSelectionForm(List<RenderTemplate> templates)
        {
            // Builds a modal chooser in code with one button per template. Returns the clicked
            // template, or null if the user cancels or closes the window.
            Form selectForm = new Form();
            selectForm.Text = "Select Render Template";
            selectForm.FormBorderStyle = FormBorderStyle.FixedDialog;
            selectForm.StartPosition = FormStartPosition.CenterScreen;
            selectForm.MaximizeBox = false;
            selectForm.MinimizeBox = false;
            
            int padding = 20;
            int buttonHeight = 35;
            int spacing = 8;

            // Label: "Matching Templates (WxH fps):"
            Label headerLabel = new Label();
            // The header shows the project's resolution and frame rate with two decimals, for
            // example "1920x1080 @ 25.00 fps".
            headerLabel.Text = $"Matching Templates ({vegas.Project.Video.Width}x{vegas.Project.Video.Height} @ {vegas.Project.Video.FrameRate:F2} fps):";
            headerLabel.Location = new Point(padding, padding);
            headerLabel.Size = new Size(400, 20);
            selectForm.Controls.Add(headerLabel);

            // Create the panel for the buttons
            int buttonWidth = 350;
            // Measures each name in bold 9-point Segoe UI so that the button width fits the
            // longest name; the width never drops below 350 before the 40-pixel margin is added.
            using (Graphics g = selectForm.CreateGraphics())
            using (System.Drawing.Font measureFont = new System.Drawing.Font("Segoe UI", 9f, FontStyle.Bold))
            {
                foreach (RenderTemplate t in templates)
                {
                    Size textSize = TextRenderer.MeasureText(g, t.Name, measureFont);
                    if (textSize.Width > buttonWidth)
                        buttonWidth = textSize.Width;
                }
            }
            buttonWidth += 40; // Add symmetrical padding

            Panel panel = new Panel();
            panel.Location = new Point(padding, headerLabel.Bottom + spacing);
            // The extra 25 pixels leave room for the panel's vertical scrollbar, so it does not
            // cover the buttons.
            panel.Width = buttonWidth + 25; // buttons + scrollbar width
            
            int totalHeight = templates.Count * (buttonHeight + spacing);
            int maxHeight = 350;
            // Each button takes 43 pixels including spacing. Example: 5 templates need 215 pixels;
            // 10 need 430, which is capped at 350, and AutoScroll handles the rest.
            panel.Height = Math.Min(totalHeight, maxHeight);
            panel.AutoScroll = true;
            selectForm.Controls.Add(panel);

            RenderTemplate selected = null;
            int top = 0;
            foreach (RenderTemplate tmpl in templates)
            {
                Button btn = new Button();
                btn.Text = tmpl.Name;
                btn.Size = new Size(buttonWidth, buttonHeight);
                btn.Location = new Point(0, top);
                // Each lambda captures its own loop variable tmpl, so every button returns the
                // template it shows.
                btn.Click += (s, e) => {
                    selected = tmpl;
                    selectForm.DialogResult = DialogResult.OK;
                    selectForm.Close();
                };
                panel.Controls.Add(btn);
                top += buttonHeight + spacing;
            }

            // Cancel button centered below the panel
            Button cancelBtn = new Button();
            cancelBtn.Text = "Cancel";
            cancelBtn.Size = new Size(120, 32);
            // Centers the Cancel button horizontally under the panel, 15 pixels below it.
            cancelBtn.Location = new Point(panel.Left + (panel.Width - cancelBtn.Width) / 2, panel.Bottom + 15);
            cancelBtn.Click += (s, e) => {
                selectForm.DialogResult = DialogResult.Cancel;
                selectForm.Close();
            };
            selectForm.Controls.Add(cancelBtn);

            // Resize form to tightly fit all elements
            selectForm.ClientSize = new Size(panel.Width + padding * 2, cancelBtn.Bottom + padding);
            // Theming is applied after every control has been added, so all of them pick up the
            // theme.
            ThemeHelper.ApplyTheme(selectForm);

            // Align label width with panel width (accounting for left padding)
            headerLabel.Width = panel.Width;

            // Disposing the form after ShowDialog does not affect the result, because the chosen
            // template is held in the captured local variable.
            using (selectForm)
                selectForm.ShowDialog();
            return selected;
        }

        /// <summary>
        /// Checks if the project has at least one event on any track.
        /// </summary>
        private bool ProjectHasAnyEvents()
        {
            // Same test as UpdateControlsState, but it also returns false when there is no
            // project.
            if (vegas.Project == null) return false;
            foreach (Track t in vegas.Project.Tracks)
            {
                if (t.Events.Count > 0) return true;
            }
            return false;
        }

        /// <summary>
        /// Renders the combo's template straight over the loop selection, ignoring the mode
        /// checkboxes. It still saves and backs up the project first.
        /// </summary>
        private void renderOtherTemplate_Click(object sender, EventArgs e)
        {
            RenderTemplate template = otherTemplatesCombo.SelectedItem as RenderTemplate;
            if (template != null)
            {
                CheckProjectStatus(vegas);
                // Removing "*" gives the same dot extension as RenderSuitableTemplate. Example:
                // "*.mov" becomes ".mov".
                RenderSelection(template, template.FileExtensions[0].Replace("*", ""));
            }
            else
            {
                MessageBox.Show("Please select a template from the list first.");
            }
        }

        /// <summary>
        /// Requires timeline events, then offers every AVC-named template that matches the
        /// project's resolution and frame rate. The chosen template is rendered through the mode
        /// picked with the checkboxes. Any exception along the way ends in one error dialog.
        /// </summary>
        private void autoRenderVE_Click(object sender, EventArgs e)
        {
            try
            {
                // Verify events
                if (!ProjectHasAnyEvents())
                {
                    MessageBox.Show("Please add at least one event to the timeline before rendering.", "No Events Found", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                // Collect matches
                List<RenderTemplate> matches = FindMatchingTemplatesResAndFps();
                if (matches.Count == 0)
                {
                    MessageBox.Show("No matching templates found for project's Resolution (" + vegas.Project.Video.Width + "x" + vegas.Project.Video.Height + ") and Frame Rate (" + vegas.Project.Video.FrameRate.ToString("F2") + " fps).", "No Matching Templates", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }

                // Open the compact selection form
                RenderTemplate selected = ShowTemplateSelectionForm(matches);
                if (selected == null)
                {
                    return; // User cancelled
                }

                // Both flags are false, so the template chosen in the dialog is used as given.
                RenderSuitableTemplate(selected, false, false);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                    "An error occurred while rendering:\n" + ex.Message,
                    "Render Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
        }

        // Helper Methods
        private bool IsAvcRenderer(Renderer renderer)
        {
            // A null renderer is rejected. HEVC names are tested first, so a renderer whose name
            // mentions both HEVC and MP4 is still excluded.
            if (renderer == null) return false;
            string name = renderer.Name.ToUpperInvariant();
            
            bool isHevc = name.Contains("HEVC") || name.Contains("H265") || name.Contains("H.265");
            if (isHevc) return false;

            return name.Contains("AVC") || name.Contains("H264") || name.Contains("H.264") || name.Contains("MP4") || name.Contains("MC AVC");
        }

        private bool IsForbiddenTemplate(RenderTemplate t)
        {
            // A null template counts as forbidden, so the callers skip it.
            if (t == null) return true;
            // The upper-cased name is matched against fixed keywords. The regex also rejects any
            // digit run followed by I. Example: "1080I" matches, while "1080P" does not.
            string name = t.Name.ToUpperInvariant();
            
            // Exclude HDR, HLG, BluRay, XAVC-Intra, and Intra
            return name.Contains("HDR") ||
                   name.Contains("HLG") ||
                   name.Contains("BLURAY") ||
                   name.Contains("BLU-RAY") ||
                   name.Contains("BLUE-RAY") ||
                   name.Contains("XAVC") ||
                   name.Contains("INTRA") ||
                   System.Text.RegularExpressions.Regex.IsMatch(name, @"\d+I");
        }

        private bool IsDefaultTemplate(RenderTemplate t)
        {
            // Matches "Default" exactly, or names that start with "Default " or "Default_",
            // ignoring case; "Defaults" does not match.
            if (t == null) return false;
            string name = t.Name.Trim();
            return name.Equals("Default", StringComparison.OrdinalIgnoreCase) ||
                   name.StartsWith("Default ", StringComparison.OrdinalIgnoreCase) ||
                   name.StartsWith("Default_", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Ranks internet templates: 0 = starts with "Internet", 1 = contains "Internet", 2 = other
        /// </summary>
        private int GetInternetRank(RenderTemplate t)
        {
            // A null template ranks 99, so it sorts after every real template.
            if (t == null) return 99;
            string name = t.Name.Trim();
            if (name.StartsWith("Internet", StringComparison.OrdinalIgnoreCase)) 
                return 0;
            if (name.IndexOf("Internet", StringComparison.OrdinalIgnoreCase) >= 0) 
                return 1;
            return 2;
        }

        /// <summary>
        /// Collects templates from AVC-named renderers that match the project's width and height
        /// exactly and its frame rate within 0.05, excluding forbidden and Default templates.
        /// Hardware-named ones come first, and each group is sorted by name. If nothing matches,
        /// the search is repeated for Default templates only.
        /// </summary>
        private List<RenderTemplate> FindMatchingTemplatesResAndFps()
        {
            List<RenderTemplate> matching = new List<RenderTemplate>();
            if (vegas == null || vegas.Project == null) return matching;

            ProjectVideoProperties projVideo = vegas.Project.Video;
            double projFps = projVideo.FrameRate;
            int projW = projVideo.Width;
            int projH = projVideo.Height;

            List<RenderTemplate> hardwareCompatible = new List<RenderTemplate>();
            List<RenderTemplate> genericOther = new List<RenderTemplate>();

            foreach (Renderer renderer in vegas.Renderers)
            {
                if (!IsAvcRenderer(renderer)) continue;
                // Per-renderer try: a renderer that throws while its templates are listed is
                // skipped, and the search continues.
                try
                {
                    foreach (RenderTemplate t in renderer.Templates)
                    {
                        // Cull any invalid or unauthorized templates
                        if (!t.IsValid()) continue;

                        if (t.VideoStreamCount == 0) continue;
                        if (IsForbiddenTemplate(t)) continue;
                        if (IsDefaultTemplate(t)) continue;

                        if (t.VideoWidth != projW) continue;
                        if (t.VideoHeight != projH) continue;
                        // The 0.05 tolerance is looser than FindBestBitrateTemplate's 0.01.
                        // Example: 29.97 against a 30 fps project differs by 0.03 and is accepted.
                        if (Math.Abs(t.VideoFrameRate - projFps) > 0.05) continue;

                        string name = t.Name.ToUpperInvariant();
                        // Hardware detection is by name only, using vendor or encoder keywords in
                        // the upper-cased name.
                        bool isHardware = name.Contains("NVIDIA") || name.Contains("NVENC") ||
                                          name.Contains("AMD") || name.Contains("VCE") ||
                                          name.Contains("INTEL") || name.Contains("QSV");
                        if (isHardware)
                            hardwareCompatible.Add(t);
                        else
                            genericOther.Add(t);
                    }
                }
                catch { }
            }

            // Sorting by name ignoring case, separately for each group, keeps the hardware
            // templates ahead of all others in the final list.
            hardwareCompatible.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
            genericOther.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
            matching.AddRange(hardwareCompatible);
            matching.AddRange(genericOther);

            // Fallback: if no matches found for Auto Render, search for Default templates
            if (matching.Count == 0)
            {
                // The fallback pass keeps every other filter and only flips the Default test, so
                // it lists only Default templates that match the project.
                foreach (Renderer renderer in vegas.Renderers)
                {
                    if (!IsAvcRenderer(renderer)) continue;
                    try
                    {
                        foreach (RenderTemplate t in renderer.Templates)
                        {
                            if (!t.IsValid()) continue;
                            if (t.VideoStreamCount == 0) continue;
                            if (IsForbiddenTemplate(t)) continue;
                            if (!IsDefaultTemplate(t)) continue;
                            if (t.VideoWidth != projW) continue;
                            if (t.VideoHeight != projH) continue;
                            if (Math.Abs(t.VideoFrameRate - projFps) > 0.05) continue;
                            matching.Add(t);
                        }
                    }
                    catch { }
                }
                matching.Sort((a, b) => string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
            }

            return matching;
        }

        /// <summary>
        /// Finds a template for favorite slot 1 to 12 in three passes. First a strict category
        /// match, then looser rules for slots 3, 4, 7, 11 and 12, and finally Default templates
        /// only. The first non-empty pass is sorted by Internet rank, then by name, and its first
        /// entry is returned.
        /// </summary>
        private RenderTemplate FindFallbackTemplate(int buttonIndex)
        {
            // Slots 1 to 6, 11 and 12 search only AVC-named renderers; slots 7 to 10 (MOV, MP3,
            // WAVE, PNG) search every renderer.
            bool avcOnly = buttonIndex == 1 || buttonIndex == 2 || buttonIndex == 3 || buttonIndex == 4 ||
                           buttonIndex == 5 || buttonIndex == 6 || buttonIndex == 11 || buttonIndex == 12;

            List<RenderTemplate> potentialMatches = new List<RenderTemplate>();

            foreach (Renderer renderer in vegas.Renderers)
            {
                if (avcOnly && !IsAvcRenderer(renderer)) continue;
                try
                {
                    foreach (RenderTemplate t in renderer.Templates)
                    {
                        if (!t.IsValid()) continue;
                        if (IsForbiddenTemplate(t)) continue;
                        if (IsDefaultTemplate(t)) continue;

                        // The first extension pattern is lower-cased for substring checks, and an
                        // empty string is used when a template lists no extensions.
                        string ext = t.FileExtensions.Length > 0 ? t.FileExtensions[0].ToLower() : "";
                        string name = t.Name.ToLower();
                        bool matches = false;

                        switch (buttonIndex)
                        {
                            case 1: // 4K @ 50fps
                                matches = t.VideoStreamCount > 0 &&
                                          (t.VideoWidth == 3840 && t.VideoHeight == 2160 || t.VideoWidth == 4096 && t.VideoHeight == 2160) &&
                                          Math.Abs(t.VideoFrameRate - 50.0) < 0.1;
                                break;
                            case 2: // 4K @ 25fps
                                matches = t.VideoStreamCount > 0 &&
                                          (t.VideoWidth == 3840 && t.VideoHeight == 2160 || t.VideoWidth == 4096 && t.VideoHeight == 2160) &&
                                          Math.Abs(t.VideoFrameRate - 25.0) < 0.1;
                                break;
                            case 3: // FHD @ 50fps
                                matches = t.VideoStreamCount > 0 &&
                                          t.VideoWidth == 1920 && t.VideoHeight == 1080 &&
                                          Math.Abs(t.VideoFrameRate - 50.0) < 0.1 &&
                                          t.AudioStreamCount > 0;
                                break;
                            case 4: // FHD @ 25fps
                                matches = t.VideoStreamCount > 0 &&
                                          t.VideoWidth == 1920 && t.VideoHeight == 1080 &&
                                          Math.Abs(t.VideoFrameRate - 25.0) < 0.1 &&
                                          t.AudioStreamCount > 0;
                                break;
                            case 5: // Portrait FHD @ 25fps
                                matches = t.VideoStreamCount > 0 &&
                                          t.VideoWidth == 1080 && t.VideoHeight == 1920 &&
                                          Math.Abs(t.VideoFrameRate - 25.0) < 0.1;
                                break;
                            case 6: // Square FHD @ 25fps
                                matches = t.VideoStreamCount > 0 &&
                                          (t.VideoWidth == 1080 && t.VideoHeight == 1080 || t.VideoWidth == 1920 && t.VideoHeight == 1920) &&
                                          Math.Abs(t.VideoFrameRate - 25.0) < 0.1;
                                break;
                            case 7: // MOV with Alpha
                                matches = ext.Contains("mov") &&
                                          (name.Contains("alpha") || name.Contains("transparent") || name.Contains("uncompressed") || name.Contains("4444") || name.Contains("png") || name.Contains("rgba"));
                                break;
                            case 8: // MP3
                                // Either the extension or the name mentioning mp3 is enough.
                                matches = ext.Contains("mp3") || name.Contains("mp3");
                                break;
                            case 9: // WAVE
                                matches = ext.Contains("wav") || name.Contains("wav") || name.Contains("wave");
                                break;
                            case 10: // PNG Seq
                                matches = ext.Contains("png") || name.Contains("png");
                                break;
                            case 11: // No Audio FHD @ 50fps
                                matches = t.VideoStreamCount > 0 &&
                                          t.VideoWidth == 1920 && t.VideoHeight == 1080 &&
                                          Math.Abs(t.VideoFrameRate - 50.0) < 0.1 &&
                                          t.AudioStreamCount == 0;
                                break;
                            case 12: // No Audio FHD @ 25fps
                                matches = t.VideoStreamCount > 0 &&
                                          t.VideoWidth == 1920 && t.VideoHeight == 1080 &&
                                          Math.Abs(t.VideoFrameRate - 25.0) < 0.1 &&
                                          t.AudioStreamCount == 0;
                                break;
                        }

                        if (matches)
                        {
                            potentialMatches.Add(t);
                        }
                    }
                }
                catch { }
            }

            // Relaxed fallback: if no potential matches were found, search again with looser criteria
            if (potentialMatches.Count == 0)
            {
                foreach (Renderer renderer in vegas.Renderers)
                {
                    if (avcOnly && !IsAvcRenderer(renderer)) continue;
                    try
                    {
                        foreach (RenderTemplate t in renderer.Templates)
                        {
                            if (!t.IsValid()) continue;
                            if (IsForbiddenTemplate(t)) continue;
                            if (IsDefaultTemplate(t)) continue;

                            string ext = t.FileExtensions.Length > 0 ? t.FileExtensions[0].ToLower() : "";
                            string name = t.Name.ToLower();
                            bool matches = false;

                            switch (buttonIndex)
                            {
                                case 3: // FHD @ 50fps
                                    // The relaxed pass drops the audio requirement for FHD 50 fps.
                                    matches = t.VideoStreamCount > 0 && t.VideoWidth == 1920 && t.VideoHeight == 1080 && Math.Abs(t.VideoFrameRate - 50.0) < 0.1;
                                    break;
                                case 4: // FHD @ 25fps
                                    matches = t.VideoStreamCount > 0 && t.VideoWidth == 1920 && t.VideoHeight == 1080 && Math.Abs(t.VideoFrameRate - 25.0) < 0.1;
                                    break;
                                case 7: // MOV with Alpha
                                    // The relaxed pass accepts any template with a MOV extension,
                                    // regardless of its name.
                                    matches = ext.Contains("mov");
                                    break;
                                case 11: // No Audio FHD @ 50fps
                                    // The relaxed pass for slots 11 and 12 stops checking
                                    // AudioStreamCount and relies on name hints such as "no audio"
                                    // or "video only" instead.
                                    matches = t.VideoStreamCount > 0 && t.VideoWidth == 1920 && t.VideoHeight == 1080 && Math.Abs(t.VideoFrameRate - 50.0) < 0.1 && 
                                              (name.Contains("no audio") || name.Contains("video only") || name.Contains("noaudio"));
                                    break;
                                case 12: // No Audio FHD @ 25fps
                                    matches = t.VideoStreamCount > 0 && t.VideoWidth == 1920 && t.VideoHeight == 1080 && Math.Abs(t.VideoFrameRate - 25.0) < 0.1 &&
                                              (name.Contains("no audio") || name.Contains("video only") || name.Contains("noaudio"));
                                    break;
                            }

                            if (matches)
                            {
                                potentialMatches.Add(t);
                            }
                        }
                    }
                    catch { }
                }
            }

            if (potentialMatches.Count > 0)
            {
                // Ranks templates whose names start with Internet first, then those that merely
                // contain it, then the rest, alphabetically within each rank. Example: "Internet
                // HD", then "My Internet", then "Custom".
                potentialMatches.Sort((a, b) => {
                    int rankA = GetInternetRank(a);
                    int rankB = GetInternetRank(b);
                    if (rankA != rankB) return rankA.CompareTo(rankB);
                    return string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
                });
                // The first sorted entry becomes the slot's template; the later passes run only
                // when this list stays empty.
                return potentialMatches[0];
            }

            // Last fallback: accept Default templates for the category
            foreach (Renderer renderer in vegas.Renderers)
            {
                // The last pass reuses the same renderer restriction but accepts only Default
                // templates, with category rules close to the strict pass.
                if (avcOnly && !IsAvcRenderer(renderer)) continue;
                try
                {
                    foreach (RenderTemplate t in renderer.Templates)
                    {
                        if (!t.IsValid()) continue;
                        if (IsForbiddenTemplate(t)) continue;
                        if (!IsDefaultTemplate(t)) continue;

                        string ext = t.FileExtensions.Length > 0 ? t.FileExtensions[0].ToLower() : "";
                        string name = t.Name.ToLower();
                        bool matches = false;

                        switch (buttonIndex)
                        {
                            case 1: // 4K @ 50fps
                                matches = t.VideoStreamCount > 0 &&
                                          (t.VideoWidth == 3840 && t.VideoHeight == 2160 || t.VideoWidth == 4096 && t.VideoHeight == 2160) &&
                                          Math.Abs(t.VideoFrameRate - 50.0) < 0.1;
                                break;
                            case 2: // 4K @ 25fps
                                matches = t.VideoStreamCount > 0 &&
                                          (t.VideoWidth == 3840 && t.VideoHeight == 2160 || t.VideoWidth == 4096 && t.VideoHeight == 2160) &&
                                          Math.Abs(t.VideoFrameRate - 25.0) < 0.1;
                                break;
                            case 3: // FHD @ 50fps
                                // Unlike the strict pass, FHD slots here ignore audio streams.
                                // Slots 11 and 12 below use the same rules as 3 and 4.
                                matches = t.VideoStreamCount > 0 && t.VideoWidth == 1920 && t.VideoHeight == 1080 && Math.Abs(t.VideoFrameRate - 50.0) < 0.1;
                                break;
                            case 4: // FHD @ 25fps
                                matches = t.VideoStreamCount > 0 && t.VideoWidth == 1920 && t.VideoHeight == 1080 && Math.Abs(t.VideoFrameRate - 25.0) < 0.1;
                                break;
                            case 5: // Portrait FHD @ 25fps
                                matches = t.VideoStreamCount > 0 && t.VideoWidth == 1080 && t.VideoHeight == 1920 && Math.Abs(t.VideoFrameRate - 25.0) < 0.1;
                                break;
                            case 6: // Square FHD @ 25fps
                                matches = t.VideoStreamCount > 0 &&
                                          (t.VideoWidth == 1080 && t.VideoHeight == 1080 || t.VideoWidth == 1920 && t.VideoHeight == 1920) &&
                                          Math.Abs(t.VideoFrameRate - 25.0) < 0.1;
                                break;
                            case 7: // MOV
                                matches = ext.Contains("mov");
                                break;
                            case 8: // MP3
                                matches = ext.Contains("mp3") || name.Contains("mp3");
                                break;
                            case 9: // WAVE
                                matches = ext.Contains("wav") || name.Contains("wav") || name.Contains("wave");
                                break;
                            case 10: // PNG Seq
                                matches = ext.Contains("png") || name.Contains("png");
                                break;
                            case 11: // FHD @ 50fps
                                matches = t.VideoStreamCount > 0 && t.VideoWidth == 1920 && t.VideoHeight == 1080 && Math.Abs(t.VideoFrameRate - 50.0) < 0.1;
                                break;
                            case 12: // FHD @ 25fps
                                matches = t.VideoStreamCount > 0 && t.VideoWidth == 1920 && t.VideoHeight == 1080 && Math.Abs(t.VideoFrameRate - 25.0) < 0.1;
                                break;
                        }

                        if (matches)
                        {
                            potentialMatches.Add(t);
                        }
                    }
                }
                catch { }
            }

            if (potentialMatches.Count > 0)
            {
                potentialMatches.Sort((a, b) => {
                    int rankA = GetInternetRank(a);
                    int rankB = GetInternetRank(b);
                    if (rankA != rankB) return rankA.CompareTo(rankB);
                    return string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
                });
                // The same Internet-rank and name ordering decides among the Default candidates.
                return potentialMatches[0];
            }

            // Null makes LoadUserPreferences show the slot's "(Not Found)" label and disable the
            // button.
            return null;
        }

        /// <summary>
        /// Maps slot numbers 1 to 12 to labels in the same order as FindFallbackTemplate's cases.
        /// Example: 8 gives "MP3 (Not Found)". An index outside 1 to 12 throws
        /// IndexOutOfRangeException.
        /// </summary>
        private string GetDefaultCategoryLabel(int index)
        {
            string[] labels = {
                "4K @ 50fps (Not Found)",
                "4K @ 25fps (Not Found)",
                "FHD @ 50fps (Not Found)",
                "FHD @ 25fps (Not Found)",
                "Portrait FHD @ 25fps (Not Found)",
                "Square FHD @ 25fps (Not Found)",
                "MOV with Alpha (Not Found)",
                "MP3 (Not Found)",
                "WAVE (Not Found)",
                "PNG Sequence (Not Found)",
                "No Audio FHD @ 50fps (Not Found)",
                "No Audio FHD @ 25fps (Not Found)"
            };
            return labels[index - 1];
        }

        // Track solo/mute helpers
        private void SoloVideoTrack(Track t) { t.Solo = true; }
        /// <summary>
        /// Undoes only the solo flag; mute flags are handled by the next MuteOtherTracksForV call
        /// and by the final restore.
        /// </summary>
        private void UnsoloVideoTrack(Track t) { t.Solo = false; }
        /// <summary>
        /// Reassigns the mute flag on every track, setting false only for the target. Example:
        /// tracks A, B and C with target B leave A and C muted and B unmuted.
        /// </summary>
        private void MuteOtherTracksForV(Track target)
        {
            foreach (Track t in vegas.Project.Tracks)
                t.Mute = t != target;
        }

        private void SoloAudioTrack(Track t) { t.Solo = true; }
        /// <summary>
        /// Same as UnsoloVideoTrack; the audio render loop calls it in its finally block.
        /// </summary>
        private void UnsoloAudioTrack(Track t) { t.Solo = false; }
        /// <summary>
        /// Same rule as MuteOtherTracksForV: every track is muted except the target, which is
        /// explicitly unmuted.
        /// </summary>
        private void MuteOtherTracksForA(Track target)
        {
            foreach (Track t in vegas.Project.Tracks)
                t.Mute = t != target;
        }
    }
}
