namespace MultiLang
{
	partial class TimeOffsetForm
	{
		private System.ComponentModel.IContainer components = null;
		protected override void
		Dispose(
			bool disposing)
		{
			if(
				disposing
				&&
				components !=
				null)
			{
				components.
				Dispose();
			}

			base.
			Dispose(
				disposing);
		}

		#region Windows フォーム デザイナで生成されたコード
		
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent()
		{
			this.okButton = new System.Windows.Forms.Button();
			this.cancelButton = new System.Windows.Forms.Button();
			this.oldOffsetGroupBox = new System.Windows.Forms.GroupBox();
			this.newOffsetGroupBox = new System.Windows.Forms.GroupBox();
			this.newHoursNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.newHoursLabel = new System.Windows.Forms.Label();
			this.newMinutesNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.newMinutesLabel = new System.Windows.Forms.Label();
			this.newSecondsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.newSecondsLabel = new System.Windows.Forms.Label();
			this.newMillisecondsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.newMillisecondsLabel = new System.Windows.Forms.Label();
			this.newMinusRadioButton = new System.Windows.Forms.RadioButton();
			this.newPlusRadioButton = new System.Windows.Forms.RadioButton();
			this.oldPlusRadioButton = new System.Windows.Forms.RadioButton();
			this.oldMinusRadioButton = new System.Windows.Forms.RadioButton();
			this.oldMillisecondsLabel = new System.Windows.Forms.Label();
			this.oldMillisecondsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.oldSecondsLabel = new System.Windows.Forms.Label();
			this.oldSecondsNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.oldMinutesLabel = new System.Windows.Forms.Label();
			this.oldMinutesNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.oldHoursLabel = new System.Windows.Forms.Label();
			this.oldHoursNumericUpDown = new System.Windows.Forms.NumericUpDown();
			this.oldOffsetGroupBox.SuspendLayout();
			this.newOffsetGroupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.newHoursNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.newMinutesNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.newSecondsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.newMillisecondsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.oldMillisecondsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.oldSecondsNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.oldMinutesNumericUpDown)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.oldHoursNumericUpDown)).BeginInit();
			this.SuspendLayout();
			// 
			// okButton
			// 
			this.okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(151, 157);
			this.okButton.Name = "okButton";
			this.okButton.Size = new System.Drawing.Size(75, 23);
			this.okButton.TabIndex = 0;
			this.okButton.Text = "OK";
			this.okButton.UseVisualStyleBackColor = true;
			// 
			// cancelButton
			// 
			this.cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
			this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancelButton.Location = new System.Drawing.Point(232, 157);
			this.cancelButton.Name = "cancelButton";
			this.cancelButton.Size = new System.Drawing.Size(75, 23);
			this.cancelButton.TabIndex = 1;
			this.cancelButton.Text = "キャンセル";
			this.cancelButton.UseVisualStyleBackColor = true;
			// 
			// oldOffsetGroupBox
			// 
			this.oldOffsetGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.oldOffsetGroupBox.Controls.Add(this.oldPlusRadioButton);
			this.oldOffsetGroupBox.Controls.Add(this.oldMinusRadioButton);
			this.oldOffsetGroupBox.Controls.Add(this.oldMillisecondsLabel);
			this.oldOffsetGroupBox.Controls.Add(this.oldMillisecondsNumericUpDown);
			this.oldOffsetGroupBox.Controls.Add(this.oldSecondsLabel);
			this.oldOffsetGroupBox.Controls.Add(this.oldSecondsNumericUpDown);
			this.oldOffsetGroupBox.Controls.Add(this.oldMinutesLabel);
			this.oldOffsetGroupBox.Controls.Add(this.oldMinutesNumericUpDown);
			this.oldOffsetGroupBox.Controls.Add(this.oldHoursLabel);
			this.oldOffsetGroupBox.Controls.Add(this.oldHoursNumericUpDown);
			this.oldOffsetGroupBox.Location = new System.Drawing.Point(12, 12);
			this.oldOffsetGroupBox.Name = "oldOffsetGroupBox";
			this.oldOffsetGroupBox.Size = new System.Drawing.Size(295, 65);
			this.oldOffsetGroupBox.TabIndex = 2;
			this.oldOffsetGroupBox.TabStop = false;
			this.oldOffsetGroupBox.Text = "現在のオフセット";
			// 
			// newOffsetGroupBox
			// 
			this.newOffsetGroupBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.newOffsetGroupBox.Controls.Add(this.newPlusRadioButton);
			this.newOffsetGroupBox.Controls.Add(this.newMinusRadioButton);
			this.newOffsetGroupBox.Controls.Add(this.newMillisecondsLabel);
			this.newOffsetGroupBox.Controls.Add(this.newMillisecondsNumericUpDown);
			this.newOffsetGroupBox.Controls.Add(this.newSecondsLabel);
			this.newOffsetGroupBox.Controls.Add(this.newSecondsNumericUpDown);
			this.newOffsetGroupBox.Controls.Add(this.newMinutesLabel);
			this.newOffsetGroupBox.Controls.Add(this.newMinutesNumericUpDown);
			this.newOffsetGroupBox.Controls.Add(this.newHoursLabel);
			this.newOffsetGroupBox.Controls.Add(this.newHoursNumericUpDown);
			this.newOffsetGroupBox.Location = new System.Drawing.Point(12, 83);
			this.newOffsetGroupBox.Name = "newOffsetGroupBox";
			this.newOffsetGroupBox.Size = new System.Drawing.Size(295, 65);
			this.newOffsetGroupBox.TabIndex = 3;
			this.newOffsetGroupBox.TabStop = false;
			this.newOffsetGroupBox.Text = "新しいオフセット";
			// 
			// newHoursNumericUpDown
			// 
			this.newHoursNumericUpDown.Location = new System.Drawing.Point(6, 18);
			this.newHoursNumericUpDown.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.newHoursNumericUpDown.Name = "newHoursNumericUpDown";
			this.newHoursNumericUpDown.Size = new System.Drawing.Size(35, 19);
			this.newHoursNumericUpDown.TabIndex = 0;
			this.newHoursNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// newHoursLabel
			// 
			this.newHoursLabel.AutoSize = true;
			this.newHoursLabel.Location = new System.Drawing.Point(47, 20);
			this.newHoursLabel.Name = "newHoursLabel";
			this.newHoursLabel.Size = new System.Drawing.Size(29, 12);
			this.newHoursLabel.TabIndex = 1;
			this.newHoursLabel.Text = "時間";
			this.newHoursLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// newMinutesNumericUpDown
			// 
			this.newMinutesNumericUpDown.Location = new System.Drawing.Point(82, 18);
			this.newMinutesNumericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.newMinutesNumericUpDown.Name = "newMinutesNumericUpDown";
			this.newMinutesNumericUpDown.Size = new System.Drawing.Size(35, 19);
			this.newMinutesNumericUpDown.TabIndex = 2;
			this.newMinutesNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// newMinutesLabel
			// 
			this.newMinutesLabel.AutoSize = true;
			this.newMinutesLabel.Location = new System.Drawing.Point(123, 20);
			this.newMinutesLabel.Name = "newMinutesLabel";
			this.newMinutesLabel.Size = new System.Drawing.Size(17, 12);
			this.newMinutesLabel.TabIndex = 3;
			this.newMinutesLabel.Text = "分";
			this.newMinutesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// newSecondsNumericUpDown
			// 
			this.newSecondsNumericUpDown.Location = new System.Drawing.Point(146, 18);
			this.newSecondsNumericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.newSecondsNumericUpDown.Name = "newSecondsNumericUpDown";
			this.newSecondsNumericUpDown.Size = new System.Drawing.Size(35, 19);
			this.newSecondsNumericUpDown.TabIndex = 4;
			this.newSecondsNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// newSecondsLabel
			// 
			this.newSecondsLabel.AutoSize = true;
			this.newSecondsLabel.Location = new System.Drawing.Point(187, 20);
			this.newSecondsLabel.Name = "newSecondsLabel";
			this.newSecondsLabel.Size = new System.Drawing.Size(17, 12);
			this.newSecondsLabel.TabIndex = 5;
			this.newSecondsLabel.Text = "秒";
			this.newSecondsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// newMillisecondsNumericUpDown
			// 
			this.newMillisecondsNumericUpDown.Location = new System.Drawing.Point(210, 18);
			this.newMillisecondsNumericUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.newMillisecondsNumericUpDown.Name = "newMillisecondsNumericUpDown";
			this.newMillisecondsNumericUpDown.Size = new System.Drawing.Size(40, 19);
			this.newMillisecondsNumericUpDown.TabIndex = 6;
			this.newMillisecondsNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// newMillisecondsLabel
			// 
			this.newMillisecondsLabel.AutoSize = true;
			this.newMillisecondsLabel.Location = new System.Drawing.Point(256, 20);
			this.newMillisecondsLabel.Name = "newMillisecondsLabel";
			this.newMillisecondsLabel.Size = new System.Drawing.Size(31, 12);
			this.newMillisecondsLabel.TabIndex = 7;
			this.newMillisecondsLabel.Text = "ミリ秒";
			this.newMillisecondsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// newMinusRadioButton
			// 
			this.newMinusRadioButton.AutoSize = true;
			this.newMinusRadioButton.Location = new System.Drawing.Point(167, 43);
			this.newMinusRadioButton.Name = "newMinusRadioButton";
			this.newMinusRadioButton.Size = new System.Drawing.Size(54, 16);
			this.newMinusRadioButton.TabIndex = 8;
			this.newMinusRadioButton.TabStop = true;
			this.newMinusRadioButton.Text = "早める";
			this.newMinusRadioButton.UseVisualStyleBackColor = true;
			// 
			// newPlusRadioButton
			// 
			this.newPlusRadioButton.AutoSize = true;
			this.newPlusRadioButton.Location = new System.Drawing.Point(227, 43);
			this.newPlusRadioButton.Name = "newPlusRadioButton";
			this.newPlusRadioButton.Size = new System.Drawing.Size(62, 16);
			this.newPlusRadioButton.TabIndex = 9;
			this.newPlusRadioButton.TabStop = true;
			this.newPlusRadioButton.Text = "遅らせる";
			this.newPlusRadioButton.UseVisualStyleBackColor = true;
			// 
			// oldPlusRadioButton
			// 
			this.oldPlusRadioButton.AutoSize = true;
			this.oldPlusRadioButton.Enabled = false;
			this.oldPlusRadioButton.Location = new System.Drawing.Point(227, 43);
			this.oldPlusRadioButton.Name = "oldPlusRadioButton";
			this.oldPlusRadioButton.Size = new System.Drawing.Size(62, 16);
			this.oldPlusRadioButton.TabIndex = 9;
			this.oldPlusRadioButton.TabStop = true;
			this.oldPlusRadioButton.Text = "遅らせる";
			this.oldPlusRadioButton.UseVisualStyleBackColor = true;
			// 
			// oldMinusRadioButton
			// 
			this.oldMinusRadioButton.AutoSize = true;
			this.oldMinusRadioButton.Enabled = false;
			this.oldMinusRadioButton.Location = new System.Drawing.Point(167, 43);
			this.oldMinusRadioButton.Name = "oldMinusRadioButton";
			this.oldMinusRadioButton.Size = new System.Drawing.Size(54, 16);
			this.oldMinusRadioButton.TabIndex = 8;
			this.oldMinusRadioButton.TabStop = true;
			this.oldMinusRadioButton.Text = "早める";
			this.oldMinusRadioButton.UseVisualStyleBackColor = true;
			// 
			// oldMillisecondsLabel
			// 
			this.oldMillisecondsLabel.AutoSize = true;
			this.oldMillisecondsLabel.Location = new System.Drawing.Point(256, 20);
			this.oldMillisecondsLabel.Name = "oldMillisecondsLabel";
			this.oldMillisecondsLabel.Size = new System.Drawing.Size(31, 12);
			this.oldMillisecondsLabel.TabIndex = 7;
			this.oldMillisecondsLabel.Text = "ミリ秒";
			this.oldMillisecondsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// oldMillisecondsNumericUpDown
			// 
			this.oldMillisecondsNumericUpDown.Location = new System.Drawing.Point(210, 18);
			this.oldMillisecondsNumericUpDown.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
			this.oldMillisecondsNumericUpDown.Name = "oldMillisecondsNumericUpDown";
			this.oldMillisecondsNumericUpDown.ReadOnly = true;
			this.oldMillisecondsNumericUpDown.Size = new System.Drawing.Size(40, 19);
			this.oldMillisecondsNumericUpDown.TabIndex = 6;
			this.oldMillisecondsNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// oldSecondsLabel
			// 
			this.oldSecondsLabel.AutoSize = true;
			this.oldSecondsLabel.Location = new System.Drawing.Point(187, 20);
			this.oldSecondsLabel.Name = "oldSecondsLabel";
			this.oldSecondsLabel.Size = new System.Drawing.Size(17, 12);
			this.oldSecondsLabel.TabIndex = 5;
			this.oldSecondsLabel.Text = "秒";
			this.oldSecondsLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// oldSecondsNumericUpDown
			// 
			this.oldSecondsNumericUpDown.Location = new System.Drawing.Point(146, 18);
			this.oldSecondsNumericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.oldSecondsNumericUpDown.Name = "oldSecondsNumericUpDown";
			this.oldSecondsNumericUpDown.ReadOnly = true;
			this.oldSecondsNumericUpDown.Size = new System.Drawing.Size(35, 19);
			this.oldSecondsNumericUpDown.TabIndex = 4;
			this.oldSecondsNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// oldMinutesLabel
			// 
			this.oldMinutesLabel.AutoSize = true;
			this.oldMinutesLabel.Location = new System.Drawing.Point(123, 20);
			this.oldMinutesLabel.Name = "oldMinutesLabel";
			this.oldMinutesLabel.Size = new System.Drawing.Size(17, 12);
			this.oldMinutesLabel.TabIndex = 3;
			this.oldMinutesLabel.Text = "分";
			this.oldMinutesLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// oldMinutesNumericUpDown
			// 
			this.oldMinutesNumericUpDown.Location = new System.Drawing.Point(82, 18);
			this.oldMinutesNumericUpDown.Maximum = new decimal(new int[] {
            59,
            0,
            0,
            0});
			this.oldMinutesNumericUpDown.Name = "oldMinutesNumericUpDown";
			this.oldMinutesNumericUpDown.ReadOnly = true;
			this.oldMinutesNumericUpDown.Size = new System.Drawing.Size(35, 19);
			this.oldMinutesNumericUpDown.TabIndex = 2;
			this.oldMinutesNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// oldHoursLabel
			// 
			this.oldHoursLabel.AutoSize = true;
			this.oldHoursLabel.Location = new System.Drawing.Point(47, 20);
			this.oldHoursLabel.Name = "oldHoursLabel";
			this.oldHoursLabel.Size = new System.Drawing.Size(29, 12);
			this.oldHoursLabel.TabIndex = 1;
			this.oldHoursLabel.Text = "時間";
			this.oldHoursLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
			// 
			// oldHoursNumericUpDown
			// 
			this.oldHoursNumericUpDown.Location = new System.Drawing.Point(6, 18);
			this.oldHoursNumericUpDown.Maximum = new decimal(new int[] {
            23,
            0,
            0,
            0});
			this.oldHoursNumericUpDown.Name = "oldHoursNumericUpDown";
			this.oldHoursNumericUpDown.ReadOnly = true;
			this.oldHoursNumericUpDown.Size = new System.Drawing.Size(35, 19);
			this.oldHoursNumericUpDown.TabIndex = 0;
			this.oldHoursNumericUpDown.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			// 
			// TimeOffsetForm
			// 
			this.AcceptButton = this.okButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.cancelButton;
			this.ClientSize = new System.Drawing.Size(319, 192);
			this.Controls.Add(this.newOffsetGroupBox);
			this.Controls.Add(this.oldOffsetGroupBox);
			this.Controls.Add(this.cancelButton);
			this.Controls.Add(this.okButton);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TimeOffsetForm";
			this.ShowIcon = false;
			this.Text = "オフセットの変更";
			this.oldOffsetGroupBox.ResumeLayout(false);
			this.oldOffsetGroupBox.PerformLayout();
			this.newOffsetGroupBox.ResumeLayout(false);
			this.newOffsetGroupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.newHoursNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.newMinutesNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.newSecondsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.newMillisecondsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.oldMillisecondsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.oldSecondsNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.oldMinutesNumericUpDown)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.oldHoursNumericUpDown)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private System.Windows.Forms.Button okButton;
		private System.Windows.Forms.Button cancelButton;
		private System.Windows.Forms.GroupBox oldOffsetGroupBox;
		private System.Windows.Forms.GroupBox newOffsetGroupBox;
		private System.Windows.Forms.NumericUpDown newMinutesNumericUpDown;
		private System.Windows.Forms.Label newHoursLabel;
		private System.Windows.Forms.NumericUpDown newHoursNumericUpDown;
		private System.Windows.Forms.NumericUpDown newMillisecondsNumericUpDown;
		private System.Windows.Forms.Label newSecondsLabel;
		private System.Windows.Forms.NumericUpDown newSecondsNumericUpDown;
		private System.Windows.Forms.Label newMinutesLabel;
		private System.Windows.Forms.RadioButton newPlusRadioButton;
		private System.Windows.Forms.RadioButton newMinusRadioButton;
		private System.Windows.Forms.Label newMillisecondsLabel;
		private System.Windows.Forms.RadioButton oldPlusRadioButton;
		private System.Windows.Forms.RadioButton oldMinusRadioButton;
		private System.Windows.Forms.Label oldMillisecondsLabel;
		private System.Windows.Forms.NumericUpDown oldMillisecondsNumericUpDown;
		private System.Windows.Forms.Label oldSecondsLabel;
		private System.Windows.Forms.NumericUpDown oldSecondsNumericUpDown;
		private System.Windows.Forms.Label oldMinutesLabel;
		private System.Windows.Forms.NumericUpDown oldMinutesNumericUpDown;
		private System.Windows.Forms.Label oldHoursLabel;
		private System.Windows.Forms.NumericUpDown oldHoursNumericUpDown;
	}
}
