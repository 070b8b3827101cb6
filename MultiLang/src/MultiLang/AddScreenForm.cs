using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace MultiLang
{
	/// <summary>
	/// スクリーンの URL とキャプションを指定するダイアログボックスのクラス
	/// </summary>
	public partial class AddScreenForm : Form
	{
		private List<string> captions;

		/// <summary>
		/// 既にあるキャプションを用いて初期化を行う
		/// </summary>
		/// <param name="captions">既にあるスクリーンのキャプション</param>
		public AddScreenForm(List<string> captions)
			: base()
		{
			this.InitializeComponent();
			this.captions = captions;
		}

		/// <summary>
		/// 指定された URL
		/// </summary>
		public string Url
		{
			get { return this.urlTextBox.Text; }
		}

		/// <summary>
		/// 指定されたキャプション
		/// </summary>
		public string Caption
		{
			get { return this.captionTextBox.Text; }
		}

		private void textBox_TextChanged(object sender, EventArgs e)
		{
			// OK waits for an absolute URL, which the model turns into a Uri, and for a caption
			// that no screen has yet, since captions are the screens' keys.
			Uri uri;
			this.okButton.Enabled = Uri.TryCreate(this.Url, UriKind.Absolute, out uri)
				&& this.Caption.Length > 0
				&& !this.captions.Contains(this.Caption);
		}
	}
}
