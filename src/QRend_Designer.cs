/*
 * Builds the QRend control's fixed layout and releases its component container on disposal.
 * InitializeComponent creates each control, sets its look, position and tab order inside
 * SuspendLayout/ResumeLayout, then adds them all to Controls. Three buttons get Click handlers
 * attached by name: renderOtherTemplate, configButton and autoRenderVE.
 */
namespace VEGASQuickRender
{
    partial class QRend
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on the disposing path, because during
            // finalization they may already have been finalized.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs on both paths so the base class can release its own resources.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            favTemplate1 = new System.Windows.Forms.Button();
            favTemplate2 = new System.Windows.Forms.Button();
            favTemplate3 = new System.Windows.Forms.Button();
            favTemplate4 = new System.Windows.Forms.Button();
            favTemplate5 = new System.Windows.Forms.Button();
            favTemplate6 = new System.Windows.Forms.Button();
            favTemplate7 = new System.Windows.Forms.Button();
            favTemplate8 = new System.Windows.Forms.Button();
            favTemplate12 = new System.Windows.Forms.Button();
            favTemplate11 = new System.Windows.Forms.Button();
            favTemplate10 = new System.Windows.Forms.Button();
            favTemplate9 = new System.Windows.Forms.Button();
            selectionBox = new System.Windows.Forms.CheckBox();
            regionsBox = new System.Windows.Forms.CheckBox();
            transcodeMedia = new System.Windows.Forms.CheckBox();
            overwriteBox = new System.Windows.Forms.CheckBox();
            otherTemplatesCombo = new System.Windows.Forms.ComboBox();
            videotracksBox = new System.Windows.Forms.CheckBox();
            audiotracksBox = new System.Windows.Forms.CheckBox();
            renderOtherTemplate = new System.Windows.Forms.Button();
            suffix = new System.Windows.Forms.TextBox();
            newFileName = new System.Windows.Forms.TextBox();
            configButton = new System.Windows.Forms.Button();
            renderSelEventsBox = new System.Windows.Forms.CheckBox();
            autoRenderVE = new System.Windows.Forms.Button();
            newLocation = new System.Windows.Forms.CheckBox();
            addTemplateNameBox = new System.Windows.Forms.CheckBox();
            overallProgressBar = new System.Windows.Forms.ProgressBar();
            SuspendLayout();
            // 
            // favTemplate1
            // 
            favTemplate1.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate1.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate1.Location = new System.Drawing.Point(12, 12);
            favTemplate1.Name = "favTemplate1";
            favTemplate1.Size = new System.Drawing.Size(270, 28);
            favTemplate1.TabIndex = 3;
            favTemplate1.Text = "1";
            favTemplate1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate1.UseVisualStyleBackColor = false;
            // 
            // favTemplate2
            // 
            favTemplate2.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate2.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate2.Location = new System.Drawing.Point(12, 45);
            favTemplate2.Name = "favTemplate2";
            favTemplate2.Size = new System.Drawing.Size(270, 28);
            favTemplate2.TabIndex = 4;
            favTemplate2.Text = "2";
            favTemplate2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate2.UseVisualStyleBackColor = false;
            // 
            // favTemplate3
            // 
            favTemplate3.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate3.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate3.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate3.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate3.Location = new System.Drawing.Point(12, 78);
            favTemplate3.Name = "favTemplate3";
            favTemplate3.Size = new System.Drawing.Size(270, 28);
            favTemplate3.TabIndex = 5;
            favTemplate3.Text = "3";
            favTemplate3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate3.UseVisualStyleBackColor = false;
            // 
            // favTemplate4
            // 
            favTemplate4.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate4.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate4.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate4.Location = new System.Drawing.Point(12, 111);
            favTemplate4.Name = "favTemplate4";
            favTemplate4.Size = new System.Drawing.Size(270, 28);
            favTemplate4.TabIndex = 6;
            favTemplate4.Text = "4";
            favTemplate4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate4.UseVisualStyleBackColor = false;
            // 
            // favTemplate5
            // 
            favTemplate5.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate5.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate5.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate5.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate5.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate5.Location = new System.Drawing.Point(12, 144);
            favTemplate5.Name = "favTemplate5";
            favTemplate5.Size = new System.Drawing.Size(270, 28);
            favTemplate5.TabIndex = 7;
            favTemplate5.Text = "5";
            favTemplate5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate5.UseVisualStyleBackColor = false;
            // 
            // favTemplate6
            // 
            favTemplate6.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate6.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate6.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate6.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate6.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate6.Location = new System.Drawing.Point(12, 177);
            favTemplate6.Name = "favTemplate6";
            favTemplate6.Size = new System.Drawing.Size(270, 28);
            favTemplate6.TabIndex = 8;
            favTemplate6.Text = "6";
            favTemplate6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate6.UseVisualStyleBackColor = false;
            // 
            // favTemplate7
            // 
            favTemplate7.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate7.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate7.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate7.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            favTemplate7.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate7.Location = new System.Drawing.Point(304, 12);
            favTemplate7.Name = "favTemplate7";
            favTemplate7.Size = new System.Drawing.Size(269, 28);
            favTemplate7.TabIndex = 9;
            favTemplate7.Text = "7";
            favTemplate7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            favTemplate7.UseVisualStyleBackColor = false;
            // 
            // favTemplate8
            // 
            favTemplate8.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate8.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate8.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate8.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate8.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate8.Location = new System.Drawing.Point(304, 45);
            favTemplate8.Name = "favTemplate8";
            favTemplate8.Size = new System.Drawing.Size(269, 28);
            favTemplate8.TabIndex = 10;
            favTemplate8.Text = "8";
            favTemplate8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            favTemplate8.UseVisualStyleBackColor = false;
            // 
            // favTemplate12
            // 
            favTemplate12.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate12.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate12.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate12.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate12.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate12.Location = new System.Drawing.Point(304, 177);
            favTemplate12.Name = "favTemplate12";
            favTemplate12.Size = new System.Drawing.Size(269, 28);
            favTemplate12.TabIndex = 14;
            favTemplate12.Text = "12";
            favTemplate12.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            favTemplate12.UseVisualStyleBackColor = false;
            // 
            // favTemplate11
            // 
            favTemplate11.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate11.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate11.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate11.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate11.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate11.Location = new System.Drawing.Point(304, 144);
            favTemplate11.Name = "favTemplate11";
            favTemplate11.Size = new System.Drawing.Size(269, 28);
            favTemplate11.TabIndex = 13;
            favTemplate11.Text = "11";
            favTemplate11.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            favTemplate11.UseVisualStyleBackColor = false;
            // 
            // favTemplate10
            // 
            favTemplate10.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate10.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate10.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate10.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            favTemplate10.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate10.Location = new System.Drawing.Point(304, 111);
            favTemplate10.Name = "favTemplate10";
            favTemplate10.Size = new System.Drawing.Size(269, 28);
            favTemplate10.TabIndex = 12;
            favTemplate10.Text = "10";
            favTemplate10.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            favTemplate10.UseVisualStyleBackColor = false;
            // 
            // favTemplate9
            // 
            favTemplate9.BackColor = System.Drawing.SystemColors.ScrollBar;
            favTemplate9.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            favTemplate9.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            favTemplate9.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            favTemplate9.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            favTemplate9.Location = new System.Drawing.Point(304, 78);
            favTemplate9.Name = "favTemplate9";
            favTemplate9.Size = new System.Drawing.Size(269, 28);
            favTemplate9.TabIndex = 11;
            favTemplate9.Text = "9";
            favTemplate9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            favTemplate9.UseVisualStyleBackColor = false;
            // 
            // selectionBox
            // 
            selectionBox.AutoSize = true;
            selectionBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            selectionBox.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            selectionBox.ForeColor = System.Drawing.Color.Black;
            selectionBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            selectionBox.Location = new System.Drawing.Point(12, 256);
            selectionBox.Name = "selectionBox";
            selectionBox.Size = new System.Drawing.Size(84, 18);
            selectionBox.TabIndex = 27;
            selectionBox.Text = "Selection";
            selectionBox.UseVisualStyleBackColor = true;
            // 
            // regionsBox
            // 
            regionsBox.AutoSize = true;
            regionsBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            regionsBox.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            regionsBox.ForeColor = System.Drawing.Color.Black;
            regionsBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            regionsBox.Location = new System.Drawing.Point(118, 256);
            regionsBox.Name = "regionsBox";
            regionsBox.Size = new System.Drawing.Size(75, 18);
            regionsBox.TabIndex = 27;
            regionsBox.Text = "Regions";
            regionsBox.UseVisualStyleBackColor = true;
            // 
            // transcodeMedia
            // 
            transcodeMedia.AutoSize = true;
            transcodeMedia.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            transcodeMedia.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            transcodeMedia.ForeColor = System.Drawing.Color.Black;
            transcodeMedia.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            transcodeMedia.Location = new System.Drawing.Point(304, 256);
            transcodeMedia.Name = "transcodeMedia";
            transcodeMedia.Size = new System.Drawing.Size(62, 18);
            transcodeMedia.TabIndex = 27;
            transcodeMedia.Text = "Media";
            transcodeMedia.UseVisualStyleBackColor = true;
            // 
            // overwriteBox
            // 
            overwriteBox.AutoSize = true;
            overwriteBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            overwriteBox.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            overwriteBox.ForeColor = System.Drawing.Color.Black;
            overwriteBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            overwriteBox.Location = new System.Drawing.Point(175, 289);
            overwriteBox.Name = "overwriteBox";
            overwriteBox.Size = new System.Drawing.Size(95, 18);
            overwriteBox.TabIndex = 27;
            overwriteBox.Text = "Overwrite ";
            overwriteBox.UseVisualStyleBackColor = true;
            // 
            // otherTemplatesCombo
            // 
            otherTemplatesCombo.BackColor = System.Drawing.SystemColors.ControlLight;
            otherTemplatesCombo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            otherTemplatesCombo.FormattingEnabled = true;
            otherTemplatesCombo.Location = new System.Drawing.Point(13, 219);
            otherTemplatesCombo.Name = "otherTemplatesCombo";
            otherTemplatesCombo.Size = new System.Drawing.Size(316, 21);
            otherTemplatesCombo.TabIndex = 28;
            // 
            // videotracksBox
            // 
            videotracksBox.AutoSize = true;
            videotracksBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            videotracksBox.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            videotracksBox.ForeColor = System.Drawing.Color.Black;
            videotracksBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            videotracksBox.Location = new System.Drawing.Point(392, 256);
            videotracksBox.Name = "videotracksBox";
            videotracksBox.Size = new System.Drawing.Size(82, 18);
            videotracksBox.TabIndex = 27;
            videotracksBox.Text = "V-Tracks";
            videotracksBox.UseVisualStyleBackColor = true;
            // 
            // audiotracksBox
            // 
            audiotracksBox.AutoSize = true;
            audiotracksBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            audiotracksBox.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            audiotracksBox.ForeColor = System.Drawing.Color.Black;
            audiotracksBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            audiotracksBox.Location = new System.Drawing.Point(496, 256);
            audiotracksBox.Name = "audiotracksBox";
            audiotracksBox.Size = new System.Drawing.Size(82, 18);
            audiotracksBox.TabIndex = 27;
            audiotracksBox.Text = "A-Tracks";
            audiotracksBox.UseVisualStyleBackColor = true;
            // 
            // renderOtherTemplate
            // 
            renderOtherTemplate.BackColor = System.Drawing.SystemColors.ControlLight;
            renderOtherTemplate.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            renderOtherTemplate.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            renderOtherTemplate.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            renderOtherTemplate.Location = new System.Drawing.Point(333, 217);
            renderOtherTemplate.Name = "renderOtherTemplate";
            renderOtherTemplate.Size = new System.Drawing.Size(240, 24);
            renderOtherTemplate.TabIndex = 25;
            renderOtherTemplate.Text = "Render Other Template";
            renderOtherTemplate.UseVisualStyleBackColor = false;
            renderOtherTemplate.Click += renderOtherTemplate_Click;
            // 
            // suffix
            // 
            suffix.BackColor = System.Drawing.SystemColors.ControlLight;
            suffix.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            suffix.Location = new System.Drawing.Point(507, 286);
            suffix.Name = "suffix";
            suffix.Size = new System.Drawing.Size(66, 20);
            suffix.TabIndex = 33;
            // 
            // newFileName
            // 
            newFileName.BackColor = System.Drawing.SystemColors.ControlLight;
            newFileName.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            newFileName.CausesValidation = false;
            newFileName.Location = new System.Drawing.Point(406, 286);
            newFileName.Name = "newFileName";
            newFileName.Size = new System.Drawing.Size(95, 20);
            newFileName.TabIndex = 33;
            // 
            // configButton
            // 
            configButton.BackColor = System.Drawing.SystemColors.WindowFrame;
            configButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            configButton.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold);
            configButton.ForeColor = System.Drawing.Color.Black;
            configButton.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            configButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            configButton.Location = new System.Drawing.Point(13, 318);
            configButton.Name = "configButton";
            configButton.Size = new System.Drawing.Size(117, 37);
            configButton.TabIndex = 25;
            configButton.Text = "Configuration";
            configButton.UseVisualStyleBackColor = false;
            configButton.Click += configButton_Click;
            // 
            // renderSelEventsBox
            // 
            renderSelEventsBox.AutoSize = true;
            renderSelEventsBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            renderSelEventsBox.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            renderSelEventsBox.ForeColor = System.Drawing.Color.Black;
            renderSelEventsBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            renderSelEventsBox.Location = new System.Drawing.Point(215, 256);
            renderSelEventsBox.Name = "renderSelEventsBox";
            renderSelEventsBox.Size = new System.Drawing.Size(67, 18);
            renderSelEventsBox.TabIndex = 27;
            renderSelEventsBox.Text = "Events";
            renderSelEventsBox.UseVisualStyleBackColor = true;
            // 
            // autoRenderVE
            // 
            autoRenderVE.BackColor = System.Drawing.SystemColors.InactiveCaption;
            autoRenderVE.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            autoRenderVE.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            autoRenderVE.Location = new System.Drawing.Point(136, 318);
            autoRenderVE.Name = "autoRenderVE";
            autoRenderVE.Size = new System.Drawing.Size(437, 37);
            autoRenderVE.TabIndex = 1;
            autoRenderVE.Text = "Auto Render (Vegas)";
            autoRenderVE.UseVisualStyleBackColor = false;
            autoRenderVE.Click += autoRenderVE_Click;
            // 
            // newLocation
            // 
            newLocation.AutoSize = true;
            newLocation.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            newLocation.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            newLocation.ForeColor = System.Drawing.Color.Black;
            newLocation.Location = new System.Drawing.Point(285, 288);
            newLocation.Name = "newLocation";
            newLocation.Size = new System.Drawing.Size(113, 18);
            newLocation.TabIndex = 38;
            newLocation.Text = "New Location";
            newLocation.UseVisualStyleBackColor = true;
            // 
            // addTemplateNameBox
            // 
            addTemplateNameBox.AutoSize = true;
            addTemplateNameBox.BackColor = System.Drawing.Color.Transparent;
            addTemplateNameBox.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            addTemplateNameBox.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold);
            addTemplateNameBox.ForeColor = System.Drawing.Color.Black;
            addTemplateNameBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            addTemplateNameBox.Location = new System.Drawing.Point(12, 289);
            addTemplateNameBox.Name = "addTemplateNameBox";
            addTemplateNameBox.Size = new System.Drawing.Size(155, 18);
            addTemplateNameBox.TabIndex = 27;
            addTemplateNameBox.Text = "Add Template Name";
            addTemplateNameBox.UseVisualStyleBackColor = false;
            // 
            // overallProgressBar
            // 
            overallProgressBar.Location = new System.Drawing.Point(13, 362);
            overallProgressBar.Name = "overallProgressBar";
            overallProgressBar.Size = new System.Drawing.Size(560, 15);
            overallProgressBar.TabIndex = 39;
            overallProgressBar.Visible = false;
            // 
            // QRend
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            BackColor = System.Drawing.SystemColors.ControlDark;
            CausesValidation = false;
            Controls.Add(newLocation);
            Controls.Add(autoRenderVE);
            Controls.Add(newFileName);
            Controls.Add(suffix);
            Controls.Add(otherTemplatesCombo);
            Controls.Add(transcodeMedia);
            Controls.Add(regionsBox);
            Controls.Add(audiotracksBox);
            Controls.Add(videotracksBox);
            Controls.Add(addTemplateNameBox);
            Controls.Add(overwriteBox);
            Controls.Add(renderSelEventsBox);
            Controls.Add(selectionBox);
            Controls.Add(configButton);
            Controls.Add(renderOtherTemplate);
            Controls.Add(favTemplate12);
            Controls.Add(favTemplate11);
            Controls.Add(favTemplate10);
            Controls.Add(favTemplate9);
            Controls.Add(favTemplate8);
            Controls.Add(favTemplate7);
            Controls.Add(favTemplate6);
            Controls.Add(favTemplate5);
            Controls.Add(favTemplate4);
            Controls.Add(favTemplate3);
            Controls.Add(favTemplate2);
            Controls.Add(favTemplate1);
            Controls.Add(overallProgressBar);
            ForeColor = System.Drawing.SystemColors.Desktop;
            Name = "QRend";
            Size = new System.Drawing.Size(584, 390);
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion

        /// <summary>
        /// The twelve favorite buttons sit in two columns of six, at x=12 and x=304, stepping 33
        /// pixels down; for example favTemplate4 is at 12 + 3 × 33 = 111.
        /// </summary>
        private System.Windows.Forms.Button favTemplate1;
        private System.Windows.Forms.Button favTemplate2;
        private System.Windows.Forms.Button favTemplate3;
        private System.Windows.Forms.Button favTemplate4;
        private System.Windows.Forms.Button favTemplate5;
        private System.Windows.Forms.Button favTemplate6;
        private System.Windows.Forms.Button favTemplate7;
        private System.Windows.Forms.Button favTemplate8;
        private System.Windows.Forms.Button favTemplate12;
        private System.Windows.Forms.Button favTemplate11;
        private System.Windows.Forms.Button favTemplate10;
        private System.Windows.Forms.Button favTemplate9;
        private System.Windows.Forms.CheckBox selectionBox;
        private System.Windows.Forms.CheckBox regionsBox;
        private System.Windows.Forms.CheckBox transcodeMedia;
        private System.Windows.Forms.CheckBox overwriteBox;
        private System.Windows.Forms.ComboBox otherTemplatesCombo;
        private System.Windows.Forms.CheckBox videotracksBox;
        private System.Windows.Forms.CheckBox audiotracksBox;
        private System.Windows.Forms.Button renderOtherTemplate;
        private System.Windows.Forms.TextBox suffix;
        private System.Windows.Forms.TextBox newFileName;
        private System.Windows.Forms.Button configButton;
        private System.Windows.Forms.CheckBox renderSelEventsBox;
        /// <summary>
        /// With TabIndex 1, the lowest in use, this button comes first in tab order.
        /// </summary>
        private System.Windows.Forms.Button autoRenderVE;
        private System.Windows.Forms.CheckBox newLocation;
        private System.Windows.Forms.CheckBox addTemplateNameBox;
        /// <summary>
        /// Starts hidden, spanning the full 560-pixel width below the two bottom buttons.
        /// </summary>
        private System.Windows.Forms.ProgressBar overallProgressBar;
    }
}
