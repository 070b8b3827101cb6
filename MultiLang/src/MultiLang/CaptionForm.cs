/*
 * Caption edit dialog: the constructor seeds the box with the old caption, and NewCaption reads
 * the box live, so callers read it after the dialog closes with OK.
 */
using System;
using System.Windows.Forms;

namespace MultiLang
{
	/// <summary>
	/// キャプションの変更ダイアログボックスのクラス
	/// </summary>
	public partial class CaptionForm : Form
	{
		/// <summary>
		/// 指定された旧キャプションを用いて初期化を行う
		/// </summary>
		/// <param name="oldCaption">旧キャプション</param>
		public CaptionForm(string oldCaption)
			: base()
		{
			this.InitializeComponent();
			this.captionTextBox.Text = oldCaption;
		}

		/// <summary>
		/// 新キャプション
		/// </summary>
		public string NewCaption
		{
			get { return this.captionTextBox.Text; }
		}

		/// <summary>
		/// Runs after each text change, so OK tracks whether the box is empty.
		/// </summary>
		private void captionTextBox_TextChanged(object sender, EventArgs e)
		{
			// 空のキャプションは受け付けない
			this.okButton.Enabled = this.NewCaption.Length > 0;
		}
	}
}
