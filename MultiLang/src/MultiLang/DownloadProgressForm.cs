using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace MultiLang
{
	/// <summary>
	/// URL のファイルを順にダウンロードするダイアログボックスのクラス
	/// </summary>
	public partial class DownloadProgressForm : Form
	{
		private List<Uri> urls;
		private string directory;
		private int firstIndex;
		private int current;
		private WebClient webClient;

		/// <summary>
		/// 各 URL を directory の firstIndex, firstIndex + 1, … という名前のファイルにダウンロードする
		/// </summary>
		/// <param name="urls">ダウンロードする URL</param>
		/// <param name="directory">保存先のディレクトリ</param>
		/// <param name="firstIndex">最初のファイルの番号</param>
		public DownloadProgressForm(List<Uri> urls, string directory, int firstIndex)
			: base()
		{
			this.InitializeComponent();
			this.urls = urls;
			this.directory = directory;
			this.firstIndex = firstIndex;
			this.webClient = new WebClient();
			this.webClient.DownloadProgressChanged += this.webClient_DownloadProgressChanged;
			this.webClient.DownloadFileCompleted += this.webClient_DownloadFileCompleted;
		}

		protected override void OnShown(EventArgs e)
		{
			base.OnShown(e);
			this.DownloadNext();
		}

		protected override void OnFormClosing(FormClosingEventArgs e)
		{
			// キャンセルで閉じた時はダウンロードを止める
			this.webClient.CancelAsync();
			base.OnFormClosing(e);
		}

		private void DownloadNext()
		{
			// Setting DialogResult closes the dialog once every file is there.
			if (this.current >= this.urls.Count)
			{
				this.DialogResult = DialogResult.OK;
				return;
			}
			this.messageLabel.Text = (this.current + 1).ToString() + " / " + this.urls.Count.ToString() + "  " + this.urls[this.current].ToString();
			this.progressBar.Value = 0;
			string fileName = Path.Combine(this.directory, (this.firstIndex + this.current).ToString());
			this.webClient.DownloadFileAsync(this.urls[this.current], fileName);
		}

		private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
		{
			this.progressBar.Value = e.ProgressPercentage;
		}

		private void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
		{
			if (e.Cancelled)
			{
				return;
			}
			// A failed download ends the dialog as a cancel, so the caller opens nothing.
			if (e.Error != null)
			{
				MessageBox.Show(e.Error.Message, this.Text);
				this.DialogResult = DialogResult.Cancel;
				return;
			}
			this.current++;
			this.DownloadNext();
		}
	}
}
