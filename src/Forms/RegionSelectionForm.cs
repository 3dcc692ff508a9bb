/*
 * Shows a modal dialog that lists every region of the current VEGAS project as a checkbox row with
 * an editable name, and returns the checked regions plus a project-name-prefix flag. The
 * constructor builds the fixed controls, then LoadRegionsAndResize adds one row per region and
 * sizes the window to fit, and only then is the theme applied. The regionRows list is shared by
 * the Select All/None handlers and RenderBtn_Click. On Render, the checked regions are collected,
 * edited names are written back to the project inside one undo block, and the caller reads
 * SelectedRegions and UseProjectNamePrefix once the dialog closes.
 */
using System;
using System.Collections.Generic;

namespace VEGASQuickRender
{
    public class RegionSelectionForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Panel regionListPanel;
        private System.Windows.Forms.Button selectAllBtn;
        private System.Windows.Forms.Button selectNoneBtn;
        private System.Windows.Forms.CheckBox useProjectNamePrefixBox;
        private System.Windows.Forms.Button renderBtn;
        private System.Windows.Forms.Button cancelBtn;
        private ScriptPortal.Vegas.Vegas vegas;
        /// <summary>
        /// One entry per project region, in the order vegas.Project.Regions enumerates them; it is
        /// filled once by LoadRegionsAndResize and later read by the select buttons and
        /// RenderBtn_Click.
        /// </summary>
        private System.Collections.Generic.List<RegionRow> regionRows;

        /// <summary>
        /// Remains null until Render is clicked with at least one box checked, so a cancelled
        /// dialog leaves it null.
        /// </summary>
        public System.Collections.Generic.List<ScriptPortal.Vegas.Region> SelectedRegions { get; private set; }
        /// <summary>
        /// Assigned only at the end of RenderBtn_Click; it stays false on Cancel.
        /// </summary>
        public bool UseProjectNamePrefix { get; private set; }

        public RegionSelectionForm(ScriptPortal.Vegas.Vegas vegas)
        {
            this.vegas = vegas;
            this.Text = "Select Regions to Render";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            // Order matters: LoadRegionsAndResize positions the buttons created here, and the
            // theme runs last so that it also reaches the region rows added to the panel.
            InitializeCustomComponents();
            LoadRegionsAndResize();
            ThemeHelper.ApplyTheme(this);
        }

        private void InitializeCustomComponents()
        {
            regionListPanel = new System.Windows.Forms.Panel();
            regionListPanel.Location = new System.Drawing.Point(12, 12);
            regionListPanel.AutoScroll = true;
            regionListPanel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(regionListPanel);

            selectAllBtn = new System.Windows.Forms.Button();
            selectAllBtn.Text = "Select All";
            selectAllBtn.Size = new System.Drawing.Size(80, 25);
            selectAllBtn.Click += new System.EventHandler(SelectAllBtn_Click);
            this.Controls.Add(selectAllBtn);

            selectNoneBtn = new System.Windows.Forms.Button();
            selectNoneBtn.Text = "Select None";
            selectNoneBtn.Size = new System.Drawing.Size(80, 25);
            selectNoneBtn.Click += new System.EventHandler(SelectNoneBtn_Click);
            this.Controls.Add(selectNoneBtn);

            useProjectNamePrefixBox = new System.Windows.Forms.CheckBox();
            useProjectNamePrefixBox.Text = "Add Project Name as Prefix";
            useProjectNamePrefixBox.Size = new System.Drawing.Size(300, 20);
            useProjectNamePrefixBox.Checked = false;
            this.Controls.Add(useProjectNamePrefixBox);

            renderBtn = new System.Windows.Forms.Button();
            renderBtn.Text = "Render";
            // Because of this DialogResult, the dialog closes with OK after RenderBtn_Click
            // returns, unless the handler resets it to None.
            renderBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            renderBtn.Size = new System.Drawing.Size(75, 30);
            renderBtn.Click += new System.EventHandler(RenderBtn_Click);
            this.Controls.Add(renderBtn);

            cancelBtn = new System.Windows.Forms.Button();
            cancelBtn.Text = "Cancel";
            cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelBtn.Size = new System.Drawing.Size(75, 30);
            this.Controls.Add(cancelBtn);

            this.AcceptButton = renderBtn;
            this.CancelButton = cancelBtn;
        }

        private void LoadRegionsAndResize()
        {
            regionRows = new System.Collections.Generic.List<RegionRow>();
            // Each row is 30 px tall, starting 5 px into the panel; the checkbox, label and text
            // box are offset by 4, 6 and 3 px to line them up vertically.
            int rowHeight = 30;
            int yPos = 5;
            int rowCounter = 1;

            foreach (ScriptPortal.Vegas.Region region in vegas.Project.Regions)
            {
                System.Windows.Forms.CheckBox cb = new System.Windows.Forms.CheckBox();
                cb.Checked = true;
                cb.Location = new System.Drawing.Point(8, yPos + 4);
                cb.Size = new System.Drawing.Size(20, 20);

                System.Windows.Forms.Label lbl = new System.Windows.Forms.Label();
                // The row number is 1-based and is always shown, whatever the region's own label
                // is.
                lbl.Text = "Region " + rowCounter + ":";
                lbl.Location = new System.Drawing.Point(32, yPos + 6);
                lbl.Size = new System.Drawing.Size(70, 20);

                System.Windows.Forms.TextBox txt = new System.Windows.Forms.TextBox();
                // A region with a null or empty label is prefilled as "Region N", so that name is
                // written back on Render.
                txt.Text = string.IsNullOrEmpty(region.Label) ? "Region " + rowCounter : region.Label;
                txt.Location = new System.Drawing.Point(105, yPos + 3);
                txt.Size = new System.Drawing.Size(210, 22);

                regionListPanel.Controls.Add(cb);
                regionListPanel.Controls.Add(lbl);
                regionListPanel.Controls.Add(txt);

                regionRows.Add(new RegionRow(region, cb, txt, lbl));

                yPos += rowHeight;
                rowCounter++;
            }

            int desiredWidth = 390;
            // For example, 3 regions give 3*30+10 = 100 px, which is then raised to the 150 px
            // minimum; 20 regions give 610 px, which is capped at prefHeight.
            int calculatedListHeight = regionRows.Count * rowHeight + 10;

            int minDialogHeight = 150;
            int prefHeight = 450;
            int maxDialogHeight = (int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height * 0.7);
            // prefHeight is 450 unless 70% of the primary screen's working area is smaller; a 600
            // px working area, for instance, gives a max of 420, so prefHeight becomes 270.
            if (prefHeight > maxDialogHeight) prefHeight = maxDialogHeight - 150;

            int listHeight = calculatedListHeight;
            if (listHeight < minDialogHeight) listHeight = minDialogHeight;
            if (listHeight > prefHeight) listHeight = prefHeight;

            regionListPanel.Size = new System.Drawing.Size(desiredWidth - 24, listHeight);

            int bottomMargin = 10;
            // Bottom is 12 plus listHeight, so a 150 px list gives cbTop 172, btnSelectTop 207,
            // finalBtnTop 247 and a client height of 287.
            int cbTop = regionListPanel.Bottom + bottomMargin;
            int btnSelectTop = cbTop + 25 + bottomMargin;
            int finalBtnTop = btnSelectTop + 20 + (bottomMargin * 2);

            selectAllBtn.Location = new System.Drawing.Point(12, cbTop);
            selectNoneBtn.Location = new System.Drawing.Point(12 + 88, cbTop);

            useProjectNamePrefixBox.Location = new System.Drawing.Point(12, btnSelectTop);

            // Cancel is right-aligned at 390-12-75 = 303, and Render sits 10 px to its left at
            // 218.
            cancelBtn.Location = new System.Drawing.Point(desiredWidth - 12 - cancelBtn.Width, finalBtnTop);
            renderBtn.Location = new System.Drawing.Point(cancelBtn.Left - renderBtn.Width - bottomMargin, finalBtnTop);

            this.ClientSize = new System.Drawing.Size(desiredWidth, finalBtnTop + 40);
        }

        private void SelectAllBtn_Click(object sender, System.EventArgs e)
        {
            SetAllChecks(true);
        }

        private void SelectNoneBtn_Click(object sender, System.EventArgs e)
        {
            SetAllChecks(false);
        }

        private void SetAllChecks(bool state)
        {
            foreach (RegionRow row in regionRows)
            {
                row.CheckBoxCtrl.Checked = state;
            }
        }

        private void RenderBtn_Click(object sender, System.EventArgs e)
        {
            // A new list is built on every click, so a rejected attempt followed by another click
            // starts empty.
            SelectedRegions = new System.Collections.Generic.List<ScriptPortal.Vegas.Region>();

            foreach (RegionRow row in regionRows)
            {
                if (row.CheckBoxCtrl.Checked)
                {
                    SelectedRegions.Add(row.RegionObj);
                }
            }

            if (SelectedRegions.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Please select at least one region.",
                    "Information",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Information);
                // Resetting to None cancels the OK that renderBtn would otherwise return, which
                // keeps the dialog open for another try.
                this.DialogResult = System.Windows.Forms.DialogResult.None;
                return;
            }

            // Apply renames in a single undo block
            try
            {
                using (ScriptPortal.Vegas.UndoBlock undo = new ScriptPortal.Vegas.UndoBlock(vegas.Project, "Rename Regions"))
                {
                    // Every row is renamed, checked or not, using the trimmed text; a blank box
                    // sets an empty label.
                    foreach (var row in regionRows)
                    {
                        string newName = row.TextBoxCtrl.Text.Trim();
                        // Only changed labels are assigned, so unchanged regions are not touched
                        // inside the undo block.
                        if (row.RegionObj.Label != newName)
                        {
                            row.RegionObj.Label = newName;
                        }
                    }
                    vegas.UpdateUI();
                }
            }
            catch (Exception ex)
            {
                // A rename failure is only reported; the dialog still closes with OK, and the
                // selection and prefix flag are still returned.
                System.Windows.Forms.MessageBox.Show("Failed to rename regions: " + ex.Message,
                    "Error",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Error);
            }

            UseProjectNamePrefix = useProjectNamePrefixBox.Checked;
        }

        /// <summary>
        /// Ties a project region to the controls created for it, so the handlers can read its
        /// checkbox and text box.
        /// </summary>
        private class RegionRow
        {
            public ScriptPortal.Vegas.Region RegionObj { get; }
            public System.Windows.Forms.CheckBox CheckBoxCtrl { get; }
            public System.Windows.Forms.TextBox TextBoxCtrl { get; }
            public System.Windows.Forms.Label LabelCtrl { get; }

            public RegionRow(ScriptPortal.Vegas.Region region, System.Windows.Forms.CheckBox checkBox, System.Windows.Forms.TextBox textBox, System.Windows.Forms.Label label)
            {
                this.RegionObj = region;
                this.CheckBoxCtrl = checkBox;
                this.TextBoxCtrl = textBox;
                this.LabelCtrl = label;
            }
        }
    }
}
