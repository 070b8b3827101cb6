/*
 * Abstract black UserControl for a screen that records which file or URL it shows and lets mouse
 * input fall through it. Derived classes set openedFileName or openedUrl and implement Close; the
 * two read-only properties only expose those fields.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MultiLang
{
  /// <summary>
  /// スクリーンビューの基本クラスです。
  /// </summary>
  public abstract class ScreenBase
    : UserControl
  {
    /// <summary>
    /// コントロールを装飾無しで背後に透過した時のマウスイベントを無視します。
    /// </summary>
    private const int WM_NCHITTEST = 0x0084;

    /// <summary>
    /// 透過状態を表します。
    /// </summary>
    private const int HTTRANSPARENT = -1;

    /// <summary>
    /// 開かれたファイル名
    /// </summary>
    protected string openedFileName;
    
    /// <summary>
    /// 開かれたURL
    /// </summary>
    protected string openedUrl;

    /// <summary>
    /// このスクリーンを閉じます
    /// </summary>
    public abstract void Close();

    /// <summary>
    /// ScreenBaseクラスの新しいインスタンスを初期化します。
    /// </summary>
    public ScreenBase()
    {
      BackColor = Color.Black;
    }

    /// <summary>
    /// ウィンドウにイベントが通知された時のアクションです。
    /// </summary>
    /// <param name="m">通知されたイベントのメッセージが格納されている構造体を指定します。</param>
    protected override void WndProc(ref Message m)
    {
      // Answering WM_NCHITTEST with HTTRANSPARENT tells Windows this window is transparent to
      // hit-testing. Clicks and mouse moves then go to the window beneath it in the same thread,
      // while every other message gets the default handling.
      if (m.Msg == WM_NCHITTEST)
      {
        m.Result = (System.IntPtr)HTTRANSPARENT;
      }
      else
      {
        base.WndProc(ref m);
      }
    }

    /// <summary>
    /// 開かれた元のファイル名を取得します。
    /// </summary>
    public string OpenedFileName
    {
      get { return openedFileName; }
    }

    /// <summary>
    /// 開かれた元のURLを取得します。
    /// </summary>
    public string OpenedUrl
    {
      get { return openedUrl; }
    }
  }
}
