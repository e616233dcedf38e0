namespace allaVio.net
{
    partial class DocumentForm
    {
        private System.ComponentModel.IContainer components;
        private Amyuni.PDFCreator.PDFCreator pdfCreator1;
        private System.Windows.Forms.ContextMenuStrip contextMenu1;
        private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem alignToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem leftToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem centreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem formatToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem boldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem italicToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem underlineToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem rightJustifyToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparatorAnnexure;
        private System.Windows.Forms.ToolStripMenuItem annexuresToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertFieldToAnnexureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem convertAnnexureBackToFieldToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem strikethroughToolStripMenuItem;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Label lblProgress;
        private System.Windows.Forms.ToolStripMenuItem editAnnexureToolStrip;
        private System.Windows.Forms.ContextMenuStrip contextMenuAnnex;
        private System.Windows.Forms.ToolStripMenuItem editAnnexureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deleteAnnexureToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fontToolStripMenuItem;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pdfCreator1 = new Amyuni.PDFCreator.PDFCreator();
            this.contextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.fontToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.formatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.boldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.italicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.underlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.strikethroughToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.alignToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.leftToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.centreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.rightJustifyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorAnnexure = new System.Windows.Forms.ToolStripSeparator();
            this.annexuresToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.convertFieldToAnnexureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editAnnexureToolStrip = new System.Windows.Forms.ToolStripMenuItem();
            this.convertAnnexureBackToFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.lblProgress = new System.Windows.Forms.Label();
            this.contextMenuAnnex = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.editAnnexureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deleteAnnexureToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenu1.SuspendLayout();
            this.contextMenuAnnex.SuspendLayout();
            this.SuspendLayout();
            // 
            // pdfCreator1
            // 
            this.pdfCreator1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pdfCreator1.Location = new System.Drawing.Point(0, 0);
            this.pdfCreator1.MeasurementUnit = 0;
            this.pdfCreator1.Name = "pdfCreator1";
            this.pdfCreator1.Size = new System.Drawing.Size(1239, 648);
            this.pdfCreator1.StatusBar = false;
            this.pdfCreator1.TabIndex = 0;
            this.pdfCreator1.TooltipText = "";
            // 
            // contextMenu1
            // 
            this.contextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator1,
            this.fontToolStripMenuItem,
            this.formatToolStripMenuItem,
            this.alignToolStripMenuItem,
            this.toolStripSeparatorAnnexure,
            this.annexuresToolStripMenuItem});
            this.contextMenu1.Name = "contextMenu1";
            this.contextMenu1.Size = new System.Drawing.Size(153, 192);
            this.contextMenu1.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenu1_Opening);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Image = global::allaVio.net.Properties.Resources.cut_clipboard_32;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Image = global::allaVio.net.Properties.Resources.copy_clipboard_32;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Image = global::allaVio.net.Properties.Resources.paste_clipboard_32;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(149, 6);
            // 
            // fontToolStripMenuItem
            // 
            this.fontToolStripMenuItem.Name = "fontToolStripMenuItem";
            this.fontToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.fontToolStripMenuItem.Text = "Font";
            this.fontToolStripMenuItem.Click += new System.EventHandler(this.fontToolStripMenuItem_Click);
            // 
            // formatToolStripMenuItem
            // 
            this.formatToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.boldToolStripMenuItem,
            this.italicToolStripMenuItem,
            this.underlineToolStripMenuItem,
            this.strikethroughToolStripMenuItem});
            this.formatToolStripMenuItem.Name = "formatToolStripMenuItem";
            this.formatToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.formatToolStripMenuItem.Text = "Format";
            this.formatToolStripMenuItem.DropDownOpened += new System.EventHandler(this.formatToolStripMenuItem_DropDownOpened);
            // 
            // boldToolStripMenuItem
            // 
            this.boldToolStripMenuItem.Image = global::allaVio.net.Properties.Resources.Bold16;
            this.boldToolStripMenuItem.Name = "boldToolStripMenuItem";
            this.boldToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.boldToolStripMenuItem.Tag = "Bold";
            this.boldToolStripMenuItem.Text = "Bold";
            this.boldToolStripMenuItem.Click += new System.EventHandler(this.formatMenuItem_Click);
            // 
            // italicToolStripMenuItem
            // 
            this.italicToolStripMenuItem.Image = global::allaVio.net.Properties.Resources.Italic16;
            this.italicToolStripMenuItem.Name = "italicToolStripMenuItem";
            this.italicToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.italicToolStripMenuItem.Tag = "Italic";
            this.italicToolStripMenuItem.Text = "Italic";
            this.italicToolStripMenuItem.Click += new System.EventHandler(this.formatMenuItem_Click);
            // 
            // underlineToolStripMenuItem
            // 
            this.underlineToolStripMenuItem.Image = global::allaVio.net.Properties.Resources.Underline16;
            this.underlineToolStripMenuItem.Name = "underlineToolStripMenuItem";
            this.underlineToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.underlineToolStripMenuItem.Tag = "Underline";
            this.underlineToolStripMenuItem.Text = "Underline";
            this.underlineToolStripMenuItem.Click += new System.EventHandler(this.formatMenuItem_Click);
            // 
            // strikethroughToolStripMenuItem
            // 
            this.strikethroughToolStripMenuItem.Image = global::allaVio.net.Properties.Resources.Strikethrough16;
            this.strikethroughToolStripMenuItem.Name = "strikethroughToolStripMenuItem";
            this.strikethroughToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.strikethroughToolStripMenuItem.Tag = "Strikethrough";
            this.strikethroughToolStripMenuItem.Text = "Strikethrough";
            this.strikethroughToolStripMenuItem.Click += new System.EventHandler(this.formatMenuItem_Click);
            // 
            // alignToolStripMenuItem
            // 
            this.alignToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.leftToolStripMenuItem,
            this.centreToolStripMenuItem,
            this.rightJustifyToolStripMenuItem});
            this.alignToolStripMenuItem.Name = "alignToolStripMenuItem";
            this.alignToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.alignToolStripMenuItem.Text = "Align";
            this.alignToolStripMenuItem.DropDownOpened += new System.EventHandler(this.alignToolStripMenuItem_DropDownOpened);
            // 
            // leftToolStripMenuItem
            // 
            this.leftToolStripMenuItem.Image = global::allaVio.net.Properties.Resources.AlignTextLeft16;
            this.leftToolStripMenuItem.Name = "leftToolStripMenuItem";
            this.leftToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.leftToolStripMenuItem.Text = "Left Align";
            this.leftToolStripMenuItem.Click += new System.EventHandler(this.leftToolStripMenuItem_Click);
            // 
            // centreToolStripMenuItem
            // 
            this.centreToolStripMenuItem.Image = global::allaVio.net.Properties.Resources.AlignTextCenter16;
            this.centreToolStripMenuItem.Name = "centreToolStripMenuItem";
            this.centreToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.centreToolStripMenuItem.Text = "Centre";
            this.centreToolStripMenuItem.Click += new System.EventHandler(this.centreToolStripMenuItem_Click);
            // 
            // rightJustifyToolStripMenuItem
            // 
            this.rightJustifyToolStripMenuItem.Image = global::allaVio.net.Properties.Resources.AlignTextRight16;
            this.rightJustifyToolStripMenuItem.Name = "rightJustifyToolStripMenuItem";
            this.rightJustifyToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.rightJustifyToolStripMenuItem.Text = "Right Align";
            this.rightJustifyToolStripMenuItem.Click += new System.EventHandler(this.rightJustifyToolStripMenuItem_Click);
            // 
            // toolStripSeparatorAnnexure
            // 
            this.toolStripSeparatorAnnexure.Name = "toolStripSeparatorAnnexure";
            this.toolStripSeparatorAnnexure.Size = new System.Drawing.Size(149, 6);
            // 
            // annexuresToolStripMenuItem
            // 
            this.annexuresToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.convertFieldToAnnexureToolStripMenuItem,
            this.editAnnexureToolStrip,
            this.convertAnnexureBackToFieldToolStripMenuItem});
            this.annexuresToolStripMenuItem.Name = "annexuresToolStripMenuItem";
            this.annexuresToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
            this.annexuresToolStripMenuItem.Text = "Annexures";
            // 
            // convertFieldToAnnexureToolStripMenuItem
            // 
            this.convertFieldToAnnexureToolStripMenuItem.Name = "convertFieldToAnnexureToolStripMenuItem";
            this.convertFieldToAnnexureToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.convertFieldToAnnexureToolStripMenuItem.Text = "Create Annexure";
            this.convertFieldToAnnexureToolStripMenuItem.Click += new System.EventHandler(this.convertFieldToAnnexureToolStripMenuItem_Click);
            // 
            // editAnnexureToolStrip
            // 
            this.editAnnexureToolStrip.Name = "editAnnexureToolStrip";
            this.editAnnexureToolStrip.Size = new System.Drawing.Size(161, 22);
            this.editAnnexureToolStrip.Text = "Edit Annexure";
            this.editAnnexureToolStrip.Click += new System.EventHandler(this.editAnnexureToolStrip_Click);
            // 
            // convertAnnexureBackToFieldToolStripMenuItem
            // 
            this.convertAnnexureBackToFieldToolStripMenuItem.Name = "convertAnnexureBackToFieldToolStripMenuItem";
            this.convertAnnexureBackToFieldToolStripMenuItem.Size = new System.Drawing.Size(161, 22);
            this.convertAnnexureBackToFieldToolStripMenuItem.Text = "Delete Annexure";
            this.convertAnnexureBackToFieldToolStripMenuItem.Click += new System.EventHandler(this.convertAnnexureBackToFieldToolStripMenuItem_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(439, 334);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(360, 18);
            this.progressBar1.TabIndex = 6;
            this.progressBar1.Visible = false;
            // 
            // lblProgress
            // 
            this.lblProgress.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblProgress.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblProgress.ForeColor = System.Drawing.SystemColors.ButtonHighlight;
            this.lblProgress.Location = new System.Drawing.Point(348, 296);
            this.lblProgress.Name = "lblProgress";
            this.lblProgress.Size = new System.Drawing.Size(543, 26);
            this.lblProgress.TabIndex = 5;
            this.lblProgress.Text = "sdfg sfgsdfgsdfg fgsdfgfsd";
            this.lblProgress.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // contextMenuAnnex
            // 
            this.contextMenuAnnex.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.editAnnexureToolStripMenuItem,
            this.deleteAnnexureToolStripMenuItem});
            this.contextMenuAnnex.Name = "contextMenuAnnex";
            this.contextMenuAnnex.Size = new System.Drawing.Size(161, 48);
            // 
            // editAnnexureToolStripMenuItem
            // 
            this.editAnnexureToolStripMenuItem.Name = "editAnnexureToolStripMenuItem";
            this.editAnnexureToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.editAnnexureToolStripMenuItem.Text = "Edit Annexure";
            this.editAnnexureToolStripMenuItem.Click += new System.EventHandler(this.editAnnexureToolStrip_Click);
            // 
            // deleteAnnexureToolStripMenuItem
            // 
            this.deleteAnnexureToolStripMenuItem.Name = "deleteAnnexureToolStripMenuItem";
            this.deleteAnnexureToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
            this.deleteAnnexureToolStripMenuItem.Text = "Delete Annexure";
            this.deleteAnnexureToolStripMenuItem.Click += new System.EventHandler(this.convertAnnexureBackToFieldToolStripMenuItem_Click);
            // 
            // DocumentForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            this.ClientSize = new System.Drawing.Size(1239, 648);
            this.Controls.Add(this.pdfCreator1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.lblProgress);
            this.Name = "DocumentForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Text = "DocumentForm";
            this.contextMenu1.ResumeLayout(false);
            this.contextMenuAnnex.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
