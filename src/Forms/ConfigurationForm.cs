/*
 * Builds a fixed-size modal dialog with twelve drop-down lists, each offering every valid render
 * template from all of the host's renderers. Each list is preselected from the saved setting
 * "favTemplate" plus its row number. The form never writes settings itself. It exposes the lists
 * through ComboBoxMap, keyed 1 to 12, so the chosen templates can be read once the dialog closes
 * with OK.
 */
using System;
using System.Collections.Generic;

namespace VEGASQuickRender
{
    public class ConfigurationForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.Button okBtn;
        private System.Windows.Forms.Button cancelBtn;

        public System.Collections.Generic.Dictionary<int, System.Windows.Forms.ComboBox> ComboBoxMap { get; private set; }

        public ConfigurationForm(ScriptPortal.Vegas.Vegas vegas)
        {
            this.Text = "Configuration";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;

            System.Collections.Generic.List<ScriptPortal.Vegas.RenderTemplate> templates = new System.Collections.Generic.List<ScriptPortal.Vegas.RenderTemplate>();
            foreach (ScriptPortal.Vegas.Renderer renderer in vegas.Renderers)
            {
                // A renderer whose template enumeration throws is skipped from that point on, but
                // any templates already added from it stay in the list.
                try
                {
                    foreach (ScriptPortal.Vegas.RenderTemplate template in renderer.Templates)
                    {
                        if (template.IsValid()) templates.Add(template);
                    }
                }
                catch
                {
                    // Suppress unauthorized template exceptions
                }
            }

            ComboBoxMap = new System.Collections.Generic.Dictionary<int, System.Windows.Forms.ComboBox>();
            int rowHeight = 30;
            for (int i = 1; i <= 12; i++)
            {
                // Rows are 30 pixels apart starting at 12, so row 1 sits at y 12 and row 12 at y
                // 342.
                int yPos = 12 + (i - 1) * rowHeight;

                System.Windows.Forms.Label lbl = new System.Windows.Forms.Label();
                lbl.Text = "Button " + i + ":";
                lbl.Location = new System.Drawing.Point(12, yPos + 3);
                lbl.Size = new System.Drawing.Size(70, 20);
                this.Controls.Add(lbl);

                System.Windows.Forms.ComboBox combo = new System.Windows.Forms.ComboBox();
                combo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
                combo.Location = new System.Drawing.Point(85, yPos);
                combo.Size = new System.Drawing.Size(320, 21);
                // All twelve lists hold the same template objects, and DisplayMember makes each
                // one show its Name.
                combo.Items.AddRange(templates.ToArray());
                combo.DisplayMember = "Name";
                string savedName = VEGASQuickRender.Properties.Settings.Default["favTemplate" + i] as string;
                // The setting read via "as string" is null when it is not a string; then, or when
                // no template has that name, Find gives null and the list starts with no
                // selection. If two templates share a name, the first one found is chosen.
                combo.SelectedItem = templates.Find(t => t.Name == savedName);
                this.Controls.Add(combo);
                ComboBoxMap.Add(i, combo);
            }

            // 12 + 12 * 30 + 10 = 382 puts the buttons 19 pixels below the last list, which ends
            // at 342 + 21 = 363.
            int buttonTop = 12 + 12 * rowHeight + 10;

            cancelBtn = new System.Windows.Forms.Button();
            cancelBtn.Text = "Cancel";
            cancelBtn.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelBtn.Size = new System.Drawing.Size(75, 30);
            // The right edge of Cancel lines up with the lists' right edge at 85 + 320 = 405, so
            // Cancel's left edge is at 330 and OK's at 330 - 75 - 10 = 245.
            cancelBtn.Location = new System.Drawing.Point(405 - cancelBtn.Width, buttonTop);
            this.Controls.Add(cancelBtn);

            okBtn = new System.Windows.Forms.Button();
            okBtn.Text = "OK";
            okBtn.DialogResult = System.Windows.Forms.DialogResult.OK;
            okBtn.Size = new System.Drawing.Size(75, 30);
            okBtn.Location = new System.Drawing.Point(cancelBtn.Left - okBtn.Width - 10, buttonTop);
            this.Controls.Add(okBtn);

            // Through these settings and the buttons' DialogResult values, Enter closes the dialog
            // as OK and Esc closes it as Cancel.
            this.AcceptButton = okBtn;
            this.CancelButton = cancelBtn;
            // Width 417 leaves a 12-pixel right margin past x 405, and height 382 + 42 = 424
            // leaves 12 pixels below the 30-pixel buttons.
            this.ClientSize = new System.Drawing.Size(417, buttonTop + 42);
            ThemeHelper.ApplyTheme(this);
        }
    }
}
