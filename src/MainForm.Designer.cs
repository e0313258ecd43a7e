using System.ComponentModel;

namespace voxMod_Fm
{
    partial class MainForm
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ComboBox cmbVoiceEffects;
        private System.Windows.Forms.Button btnStartRecording;
        private System.Windows.Forms.Button btnStopRecording;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.Label lblEffect;
        private System.Windows.Forms.Panel panelControls;
        private System.Windows.Forms.Panel panelStatus;
        private System.Windows.Forms.ComboBox cmbInputDevices;
        private System.Windows.Forms.ComboBox cmbOutputDevices;
        private System.Windows.Forms.Label lblInputDevices;
        private System.Windows.Forms.Label lblOutputDevices;
        private System.Windows.Forms.Button btnRefreshDevices;
        private System.Windows.Forms.Button btnReloadEffect;
        private System.Windows.Forms.Panel Panel_Top;
        private System.Windows.Forms.Label VoxMod_Lbl;
        private System.Windows.Forms.PictureBox AppClose;
        private System.Windows.Forms.PictureBox AppMinimize;
        private System.Windows.Forms.Button btnEqualizer;

        /// <summary>
        /// Code généré par le concepteur Windows Form
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            lblInputDevices = new Label();
            cmbInputDevices = new ComboBox();
            lblOutputDevices = new Label();
            cmbOutputDevices = new ComboBox();
            btnRefreshDevices = new Button();
            lblEffect = new Label();
            cmbVoiceEffects = new ComboBox();
            panelControls = new Panel();
            btnStartRecording = new Button();
            btnStopRecording = new Button();
            panelStatus = new Panel();
            lblStatus = new Label();
            btnReloadEffect = new Button();
            Panel_Top = new Panel();
            AppMinimize = new PictureBox();
            AppClose = new PictureBox();
            VoxMod_Lbl = new Label();
            btnEqualizer = new Button();
            panelControls.SuspendLayout();
            panelStatus.SuspendLayout();
            Panel_Top.SuspendLayout();
            ((ISupportInitialize)AppMinimize).BeginInit();
            ((ISupportInitialize)AppClose).BeginInit();
            SuspendLayout();
            // 
            // lblInputDevices
            // 
            lblInputDevices.BackColor = Color.Transparent;
            lblInputDevices.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblInputDevices.ForeColor = Color.White;
            lblInputDevices.Location = new Point(9, 143);
            lblInputDevices.Name = "lblInputDevices";
            lblInputDevices.Size = new Size(192, 25);
            lblInputDevices.TabIndex = 1;
            lblInputDevices.Text = "Input device (Microphone):";
            lblInputDevices.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cmbInputDevices
            // 
            cmbInputDevices.BackColor = Color.Black;
            cmbInputDevices.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbInputDevices.FlatStyle = FlatStyle.Flat;
            cmbInputDevices.Font = new Font("Segoe UI", 9F);
            cmbInputDevices.ForeColor = Color.Lime;
            cmbInputDevices.Location = new Point(11, 172);
            cmbInputDevices.Name = "cmbInputDevices";
            cmbInputDevices.Size = new Size(362, 23);
            cmbInputDevices.TabIndex = 2;
            // 
            // lblOutputDevices
            // 
            lblOutputDevices.BackColor = Color.Transparent;
            lblOutputDevices.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblOutputDevices.ForeColor = Color.White;
            lblOutputDevices.Location = new Point(9, 202);
            lblOutputDevices.Name = "lblOutputDevices";
            lblOutputDevices.Size = new Size(116, 25);
            lblOutputDevices.TabIndex = 3;
            lblOutputDevices.Text = "Output device:";
            lblOutputDevices.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cmbOutputDevices
            // 
            cmbOutputDevices.BackColor = Color.Black;
            cmbOutputDevices.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbOutputDevices.FlatStyle = FlatStyle.Flat;
            cmbOutputDevices.Font = new Font("Segoe UI", 9F);
            cmbOutputDevices.ForeColor = Color.Lime;
            cmbOutputDevices.Location = new Point(11, 231);
            cmbOutputDevices.Name = "cmbOutputDevices";
            cmbOutputDevices.Size = new Size(362, 23);
            cmbOutputDevices.TabIndex = 4;
            // 
            // btnRefreshDevices
            // 
            btnRefreshDevices.BackColor = Color.Transparent;
            btnRefreshDevices.Cursor = Cursors.Hand;
            btnRefreshDevices.FlatAppearance.BorderSize = 0;
            btnRefreshDevices.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnRefreshDevices.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnRefreshDevices.FlatStyle = FlatStyle.Flat;
            btnRefreshDevices.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnRefreshDevices.ForeColor = Color.FromArgb(52, 254, 255);
            btnRefreshDevices.Location = new Point(11, 111);
            btnRefreshDevices.Name = "btnRefreshDevices";
            btnRefreshDevices.Size = new Size(114, 25);
            btnRefreshDevices.TabIndex = 5;
            btnRefreshDevices.Text = "Refresh Device";
            btnRefreshDevices.UseVisualStyleBackColor = false;
            btnRefreshDevices.Click += BtnRefreshDevices_Click;
            // 
            // lblEffect
            // 
            lblEffect.BackColor = Color.Transparent;
            lblEffect.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            lblEffect.ForeColor = Color.White;
            lblEffect.Location = new Point(9, 258);
            lblEffect.Name = "lblEffect";
            lblEffect.Size = new Size(158, 29);
            lblEffect.TabIndex = 6;
            lblEffect.Text = "Select a voice effect:";
            lblEffect.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cmbVoiceEffects
            // 
            cmbVoiceEffects.BackColor = Color.Black;
            cmbVoiceEffects.DropDownStyle = ComboBoxStyle.DropDownList;
            cmbVoiceEffects.FlatStyle = FlatStyle.Flat;
            cmbVoiceEffects.Font = new Font("Segoe UI", 9F);
            cmbVoiceEffects.ForeColor = Color.Lime;
            cmbVoiceEffects.Location = new Point(11, 290);
            cmbVoiceEffects.Name = "cmbVoiceEffects";
            cmbVoiceEffects.Size = new Size(362, 23);
            cmbVoiceEffects.TabIndex = 7;
            cmbVoiceEffects.SelectedIndexChanged += CmbVoiceEffects_SelectedIndexChanged;
            // 
            // panelControls
            // 
            panelControls.BackColor = Color.Transparent;
            panelControls.Controls.Add(btnStartRecording);
            panelControls.Controls.Add(btnStopRecording);
            panelControls.Location = new Point(11, 324);
            panelControls.Name = "panelControls";
            panelControls.Size = new Size(362, 45);
            panelControls.TabIndex = 8;
            // 
            // btnStartRecording
            // 
            btnStartRecording.BackColor = Color.Lime;
            btnStartRecording.Cursor = Cursors.Hand;
            btnStartRecording.FlatAppearance.BorderSize = 0;
            btnStartRecording.FlatStyle = FlatStyle.Flat;
            btnStartRecording.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnStartRecording.ForeColor = Color.White;
            btnStartRecording.Location = new Point(0, 8);
            btnStartRecording.Name = "btnStartRecording";
            btnStartRecording.Size = new Size(178, 29);
            btnStartRecording.TabIndex = 0;
            btnStartRecording.Text = "🎤 START";
            btnStartRecording.UseVisualStyleBackColor = false;
            btnStartRecording.Click += BtnStartRecording_Click;
            // 
            // btnStopRecording
            // 
            btnStopRecording.BackColor = Color.Red;
            btnStopRecording.Cursor = Cursors.Hand;
            btnStopRecording.Enabled = false;
            btnStopRecording.FlatAppearance.BorderSize = 0;
            btnStopRecording.FlatStyle = FlatStyle.Flat;
            btnStopRecording.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            btnStopRecording.ForeColor = Color.White;
            btnStopRecording.Location = new Point(185, 8);
            btnStopRecording.Name = "btnStopRecording";
            btnStopRecording.Size = new Size(177, 29);
            btnStopRecording.TabIndex = 1;
            btnStopRecording.Text = "⏹️ STOP";
            btnStopRecording.UseVisualStyleBackColor = false;
            btnStopRecording.Click += BtnStopRecording_Click;
            // 
            // panelStatus
            // 
            panelStatus.BackColor = Color.FromArgb(64, 64, 64);
            panelStatus.Controls.Add(lblStatus);
            panelStatus.Location = new Point(11, 380);
            panelStatus.Name = "panelStatus";
            panelStatus.Size = new Size(362, 40);
            panelStatus.TabIndex = 9;
            // 
            // lblStatus
            // 
            lblStatus.BackColor = Color.Transparent;
            lblStatus.Dock = DockStyle.Fill;
            lblStatus.Font = new Font("Segoe UI Semibold", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            lblStatus.ForeColor = Color.LightGray;
            lblStatus.Location = new Point(0, 0);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(362, 40);
            lblStatus.TabIndex = 0;
            lblStatus.Text = "READY";
            lblStatus.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnReloadEffect
            // 
            btnReloadEffect.BackColor = Color.Transparent;
            btnReloadEffect.Cursor = Cursors.Hand;
            btnReloadEffect.FlatAppearance.BorderSize = 0;
            btnReloadEffect.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnReloadEffect.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnReloadEffect.FlatStyle = FlatStyle.Flat;
            btnReloadEffect.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnReloadEffect.ForeColor = Color.FromArgb(52, 254, 255);
            btnReloadEffect.Location = new Point(138, 111);
            btnReloadEffect.Name = "btnReloadEffect";
            btnReloadEffect.Size = new Size(149, 25);
            btnReloadEffect.TabIndex = 14;
            btnReloadEffect.Text = "Reload Effects JSON";
            btnReloadEffect.UseVisualStyleBackColor = false;
            btnReloadEffect.Click += BtnReloadEffect_Click;
            // 
            // Panel_Top
            // 
            Panel_Top.BackColor = Color.White;
            Panel_Top.Controls.Add(AppMinimize);
            Panel_Top.Controls.Add(AppClose);
            Panel_Top.Controls.Add(VoxMod_Lbl);
            Panel_Top.Dock = DockStyle.Top;
            Panel_Top.Location = new Point(0, 0);
            Panel_Top.Name = "Panel_Top";
            Panel_Top.Size = new Size(382, 100);
            Panel_Top.TabIndex = 15;
            // 
            // AppMinimize
            // 
            AppMinimize.Cursor = Cursors.Hand;
            AppMinimize.Image = (Image)resources.GetObject("AppMinimize.Image");
            AppMinimize.Location = new Point(341, 3);
            AppMinimize.Name = "AppMinimize";
            AppMinimize.Size = new Size(16, 16);
            AppMinimize.SizeMode = PictureBoxSizeMode.AutoSize;
            AppMinimize.TabIndex = 17;
            AppMinimize.TabStop = false;
            AppMinimize.Click += AppMinimize_Click;
            // 
            // AppClose
            // 
            AppClose.Cursor = Cursors.Hand;
            AppClose.Image = (Image)resources.GetObject("AppClose.Image");
            AppClose.Location = new Point(363, 3);
            AppClose.Name = "AppClose";
            AppClose.Size = new Size(16, 16);
            AppClose.SizeMode = PictureBoxSizeMode.AutoSize;
            AppClose.TabIndex = 16;
            AppClose.TabStop = false;
            AppClose.Click += AppClose_Click;
            // 
            // VoxMod_Lbl
            // 
            VoxMod_Lbl.BackColor = Color.Transparent;
            VoxMod_Lbl.Dock = DockStyle.Fill;
            VoxMod_Lbl.FlatStyle = FlatStyle.Flat;
            VoxMod_Lbl.Font = new Font("Verdana", 36F, FontStyle.Bold, GraphicsUnit.Point, 0);
            VoxMod_Lbl.ForeColor = Color.DeepSkyBlue;
            VoxMod_Lbl.Location = new Point(0, 0);
            VoxMod_Lbl.Name = "VoxMod_Lbl";
            VoxMod_Lbl.Size = new Size(382, 100);
            VoxMod_Lbl.TabIndex = 0;
            VoxMod_Lbl.Text = "VOXMOD";
            VoxMod_Lbl.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnEqualizer
            // 
            btnEqualizer.BackColor = Color.Transparent;
            btnEqualizer.Cursor = Cursors.Hand;
            btnEqualizer.FlatAppearance.BorderSize = 0;
            btnEqualizer.FlatAppearance.MouseDownBackColor = Color.Transparent;
            btnEqualizer.FlatAppearance.MouseOverBackColor = Color.Transparent;
            btnEqualizer.FlatStyle = FlatStyle.Flat;
            btnEqualizer.Font = new Font("Verdana", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            btnEqualizer.ForeColor = Color.FromArgb(255, 128, 0);
            btnEqualizer.Location = new Point(300, 111);
            btnEqualizer.Name = "btnEqualizer";
            btnEqualizer.Size = new Size(73, 25);
            btnEqualizer.TabIndex = 17;
            btnEqualizer.Text = "Equalizer";
            btnEqualizer.UseVisualStyleBackColor = false;
            btnEqualizer.Click += BtnEqualizer_Click;
            // 
            // MainForm
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.FromArgb(41, 44, 51);
            ClientSize = new Size(382, 433);
            Controls.Add(btnEqualizer);
            Controls.Add(Panel_Top);
            Controls.Add(btnReloadEffect);
            Controls.Add(lblInputDevices);
            Controls.Add(cmbInputDevices);
            Controls.Add(lblOutputDevices);
            Controls.Add(cmbOutputDevices);
            Controls.Add(btnRefreshDevices);
            Controls.Add(lblEffect);
            Controls.Add(cmbVoiceEffects);
            Controls.Add(panelControls);
            Controls.Add(panelStatus);
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon)resources.GetObject("$this.Icon");
            MaximizeBox = false;
            Name = "MainForm";
            StartPosition = FormStartPosition.Manual;
            Text = "voxMod";
            FormClosing += MainForm_Closing;
            Load += MainForm_Load;
            panelControls.ResumeLayout(false);
            panelStatus.ResumeLayout(false);
            Panel_Top.ResumeLayout(false);
            Panel_Top.PerformLayout();
            ((ISupportInitialize)AppMinimize).EndInit();
            ((ISupportInitialize)AppClose).EndInit();
            ResumeLayout(false);
        }
    }
}
