namespace ProgrammingLanguagesConverter
{
    partial class Form1
    {
        /// <summary>
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором форм Windows

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.sourceFileGroupBox = new System.Windows.Forms.GroupBox();
            this.loadSourceFileButton = new System.Windows.Forms.Button();
            this.sourceTypeLabel = new System.Windows.Forms.Label();
            this.sourcePathTextBox = new System.Windows.Forms.TextBox();
            this.sourceTypeComboBox = new System.Windows.Forms.ComboBox();
            this.sourceFileRichTextBox = new System.Windows.Forms.RichTextBox();
            this.convertionTypeLabel = new System.Windows.Forms.Label();
            this.convertionTypeComboBox = new System.Windows.Forms.ComboBox();
            this.convertedFileRichTextBox = new System.Windows.Forms.RichTextBox();
            this.ConvertionButton = new System.Windows.Forms.Button();
            this.saveToFileGroupBox = new System.Windows.Forms.GroupBox();
            this.saveToFileButton = new System.Windows.Forms.Button();
            this.sourceFileGroupBox.SuspendLayout();
            this.saveToFileGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // sourceFileGroupBox
            // 
            this.sourceFileGroupBox.Controls.Add(this.loadSourceFileButton);
            this.sourceFileGroupBox.Controls.Add(this.sourceTypeLabel);
            this.sourceFileGroupBox.Controls.Add(this.sourcePathTextBox);
            this.sourceFileGroupBox.Controls.Add(this.sourceTypeComboBox);
            this.sourceFileGroupBox.Location = new System.Drawing.Point(20, 12);
            this.sourceFileGroupBox.Name = "sourceFileGroupBox";
            this.sourceFileGroupBox.Size = new System.Drawing.Size(466, 60);
            this.sourceFileGroupBox.TabIndex = 1;
            this.sourceFileGroupBox.TabStop = false;
            this.sourceFileGroupBox.Text = "Исходный файл";
            // 
            // loadSourceFileButton
            // 
            this.loadSourceFileButton.Location = new System.Drawing.Point(201, 17);
            this.loadSourceFileButton.Name = "loadSourceFileButton";
            this.loadSourceFileButton.Size = new System.Drawing.Size(75, 30);
            this.loadSourceFileButton.TabIndex = 2;
            this.loadSourceFileButton.Text = "Загрузить";
            this.loadSourceFileButton.UseVisualStyleBackColor = true;
            this.loadSourceFileButton.Click += new System.EventHandler(this.loadSourceFileButton_Click);
            // 
            // sourceTypeLabel
            // 
            this.sourceTypeLabel.AutoSize = true;
            this.sourceTypeLabel.Location = new System.Drawing.Point(282, 26);
            this.sourceTypeLabel.Name = "sourceTypeLabel";
            this.sourceTypeLabel.Size = new System.Drawing.Size(90, 13);
            this.sourceTypeLabel.TabIndex = 4;
            this.sourceTypeLabel.Text = "Исходный язык:";
            // 
            // sourcePathTextBox
            // 
            this.sourcePathTextBox.Location = new System.Drawing.Point(5, 23);
            this.sourcePathTextBox.Name = "sourcePathTextBox";
            this.sourcePathTextBox.Size = new System.Drawing.Size(188, 20);
            this.sourcePathTextBox.TabIndex = 1;
            this.sourcePathTextBox.KeyDown += new System.Windows.Forms.KeyEventHandler(this.sourcePathTextBox_KeyDown);
            this.sourcePathTextBox.Leave += new System.EventHandler(this.sourcePathTextBox_Leave);
            // 
            // sourceTypeComboBox
            // 
            this.sourceTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.sourceTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.sourceTypeComboBox.FormattingEnabled = true;
            this.sourceTypeComboBox.Items.AddRange(new object[] {
            "C",
            "Pascal",
            "Basic"});
            this.sourceTypeComboBox.Location = new System.Drawing.Point(378, 23);
            this.sourceTypeComboBox.Name = "sourceTypeComboBox";
            this.sourceTypeComboBox.Size = new System.Drawing.Size(80, 21);
            this.sourceTypeComboBox.TabIndex = 0;
            this.sourceTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.sourceTypeComboBox_SelectedIndexChanged);
            // 
            // sourceFileRichTextBox
            // 
            this.sourceFileRichTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.sourceFileRichTextBox.ImeMode = System.Windows.Forms.ImeMode.NoControl;
            this.sourceFileRichTextBox.Location = new System.Drawing.Point(20, 103);
            this.sourceFileRichTextBox.Name = "sourceFileRichTextBox";
            this.sourceFileRichTextBox.Size = new System.Drawing.Size(320, 320);
            this.sourceFileRichTextBox.TabIndex = 2;
            this.sourceFileRichTextBox.Text = "";
            this.sourceFileRichTextBox.WordWrap = false;
            this.sourceFileRichTextBox.TextChanged += new System.EventHandler(this.sourceFileRichTextBox_TextChanged);
            // 
            // convertionTypeLabel
            // 
            this.convertionTypeLabel.AutoSize = true;
            this.convertionTypeLabel.Location = new System.Drawing.Point(8, 26);
            this.convertionTypeLabel.Name = "convertionTypeLabel";
            this.convertionTypeLabel.Size = new System.Drawing.Size(89, 13);
            this.convertionTypeLabel.TabIndex = 4;
            this.convertionTypeLabel.Text = "Конечный язык:";
            // 
            // convertionTypeComboBox
            // 
            this.convertionTypeComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.convertionTypeComboBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.convertionTypeComboBox.FormattingEnabled = true;
            this.convertionTypeComboBox.Items.AddRange(new object[] {
            "C",
            "Pascal",
            "Basic"});
            this.convertionTypeComboBox.Location = new System.Drawing.Point(103, 23);
            this.convertionTypeComboBox.Name = "convertionTypeComboBox";
            this.convertionTypeComboBox.Size = new System.Drawing.Size(80, 21);
            this.convertionTypeComboBox.TabIndex = 1;
            this.convertionTypeComboBox.SelectedIndexChanged += new System.EventHandler(this.convertionTypeComboBox_SelectedIndexChanged);
            // 
            // convertedFileRichTextBox
            // 
            this.convertedFileRichTextBox.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.convertedFileRichTextBox.Location = new System.Drawing.Point(446, 103);
            this.convertedFileRichTextBox.Name = "convertedFileRichTextBox";
            this.convertedFileRichTextBox.Size = new System.Drawing.Size(320, 320);
            this.convertedFileRichTextBox.TabIndex = 4;
            this.convertedFileRichTextBox.Text = "";
            // 
            // ConvertionButton
            // 
            this.ConvertionButton.Image = ((System.Drawing.Image)(resources.GetObject("ConvertionButton.Image")));
            this.ConvertionButton.Location = new System.Drawing.Point(363, 209);
            this.ConvertionButton.Name = "ConvertionButton";
            this.ConvertionButton.Size = new System.Drawing.Size(60, 60);
            this.ConvertionButton.TabIndex = 5;
            this.ConvertionButton.UseVisualStyleBackColor = true;
            this.ConvertionButton.Click += new System.EventHandler(this.ConvertionButton_Click);
            // 
            // saveToFileGroupBox
            // 
            this.saveToFileGroupBox.Controls.Add(this.convertionTypeLabel);
            this.saveToFileGroupBox.Controls.Add(this.convertionTypeComboBox);
            this.saveToFileGroupBox.Controls.Add(this.saveToFileButton);
            this.saveToFileGroupBox.Location = new System.Drawing.Point(492, 12);
            this.saveToFileGroupBox.Name = "saveToFileGroupBox";
            this.saveToFileGroupBox.Size = new System.Drawing.Size(274, 60);
            this.saveToFileGroupBox.TabIndex = 6;
            this.saveToFileGroupBox.TabStop = false;
            this.saveToFileGroupBox.Text = "Конечный файл";
            // 
            // saveToFileButton
            // 
            this.saveToFileButton.Location = new System.Drawing.Point(192, 19);
            this.saveToFileButton.Name = "saveToFileButton";
            this.saveToFileButton.Size = new System.Drawing.Size(75, 30);
            this.saveToFileButton.TabIndex = 2;
            this.saveToFileButton.Text = "Сохранить";
            this.saveToFileButton.UseVisualStyleBackColor = true;
            this.saveToFileButton.Click += new System.EventHandler(this.saveToFileButton_Click);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(780, 462);
            this.Controls.Add(this.saveToFileGroupBox);
            this.Controls.Add(this.ConvertionButton);
            this.Controls.Add(this.convertedFileRichTextBox);
            this.Controls.Add(this.sourceFileRichTextBox);
            this.Controls.Add(this.sourceFileGroupBox);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Form1";
            this.Text = "PBC Migrator";
            this.Load += new System.EventHandler(this.Form1_Load);
            this.sourceFileGroupBox.ResumeLayout(false);
            this.sourceFileGroupBox.PerformLayout();
            this.saveToFileGroupBox.ResumeLayout(false);
            this.saveToFileGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox sourceFileGroupBox;
        private System.Windows.Forms.TextBox sourcePathTextBox;
        private System.Windows.Forms.RichTextBox sourceFileRichTextBox;
        private System.Windows.Forms.Button loadSourceFileButton;
        private System.Windows.Forms.ComboBox convertionTypeComboBox;
        private System.Windows.Forms.ComboBox sourceTypeComboBox;
        private System.Windows.Forms.Label convertionTypeLabel;
        private System.Windows.Forms.Label sourceTypeLabel;
        private System.Windows.Forms.RichTextBox convertedFileRichTextBox;
        private System.Windows.Forms.Button ConvertionButton;
        private System.Windows.Forms.GroupBox saveToFileGroupBox;
        private System.Windows.Forms.Button saveToFileButton;
    }
}
