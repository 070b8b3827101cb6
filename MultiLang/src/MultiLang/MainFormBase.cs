/*
 * Abstract WinForms main window that hosts the WPF ControlElement along the bottom and a
 * ScreensContainer filling the rest, with menus that drive a MainViewModel. The constructor
 * creates every control and the view model, and binds the control bar to that model. It then
 * subscribes to the model's property and command events and calls those handlers once, so the
 * menus match the model from the start. Initialize, which a derived class must call, sets sizes,
 * texts and click handlers and adds the controls to the form. Menu clicks execute the view model's
 * commands, and closing the form runs DisposeCommand.
 */
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System;
using System.Windows.Forms.Integration;

namespace MultiLang
{
  /// <summary>
  /// メインフォームの基底クラスです。
  /// </summary>
  public abstract class MainFormBase : Form
  {
    /// <summary>
    /// メインメニューを表します。
    /// </summary>
    protected MenuStrip menuStrip;

    /// <summary>
    /// ファイルメニューを表します。
    /// </summary>
    protected ToolStripMenuItem fileToolStripMenuItem;

    /// <summary>
    /// ファイルを開く操作を行うメニューです。
    /// </summary>
    protected ToolStripMenuItem openToolStripMenuItem;

    /// <summary>
    /// アプリケーションを閉じるメニューです。
    /// </summary>
    protected ToolStripMenuItem closeToolStripMenuItem;

    /// <summary>
    /// 表示メニューです。
    /// </summary>
    protected ToolStripMenuItem viewToolStripMenuItem;

    /// <summary>
    /// スクリーン表示メニューです。
    /// </summary>
    protected ToolStripMenuItem screenVisiblesToolStripMenuItem;

    /// <summary>
    /// メディアメニューです。
    /// </summary>
    protected ToolStripMenuItem mediaToolStripMenuItem;

    /// <summary>
    /// メディアの再生を行うメニューです。
    /// </summary>
    protected ToolStripMenuItem playToolStripMenuItem;

    /// <summary>
    /// メディアの一時停止を行うメニューです。
    /// </summary>
    protected ToolStripMenuItem pauseToolStripMenuItem;

    /// <summary>
    /// メディアを最初から再度再生するメニューです。
    /// </summary>
    protected ToolStripMenuItem returnToolStripMenuItem;

    /// <summary>
    /// help メニューです。
    /// </summary>
    protected ToolStripMenuItem helpToolStripMenuItem;

    /// <summary>
    /// バージョン情報を表示するメニューです。
    /// </summary>
    protected ToolStripMenuItem showVersionInfoToolStripMenuItem;

    /// <summary>
    /// WPF要素をホストするコントロールです。
    /// </summary>
    protected ElementHost controlElementHost;

    /// <summary>
    /// コントロールボタンの作られた要素です。
    /// </summary>
    protected ControlElement controlElement;

    /// <summary>
    /// スクリーンのコンテナです。
    /// </summary>
    protected ScreensContainer screensContainer;

    /// <summary>
    /// MVVMパターン用のMainViewModelです。
    /// </summary>
    protected MainViewModel viewModel;

    /// <summary>
    /// 前回のレイアウトを使用するかを取得します。
    /// </summary>
    protected abstract bool UseLastLayout { get; }

    /// <summary>
    /// MainFormBaseクラスの新しいインスタンスを初期化します。
    /// </summary>
    protected MainFormBase()
    {
      this.menuStrip = new MenuStrip();
      this.fileToolStripMenuItem = new ToolStripMenuItem();
      this.openToolStripMenuItem = new ToolStripMenuItem();
      this.closeToolStripMenuItem = new ToolStripMenuItem();
      this.viewToolStripMenuItem = new ToolStripMenuItem();
      this.mediaToolStripMenuItem = new ToolStripMenuItem();
      this.playToolStripMenuItem = new ToolStripMenuItem();
      this.pauseToolStripMenuItem = new ToolStripMenuItem();
      this.returnToolStripMenuItem = new ToolStripMenuItem();
      this.helpToolStripMenuItem = new ToolStripMenuItem();
      this.showVersionInfoToolStripMenuItem = new ToolStripMenuItem();
      this.controlElementHost = new ElementHost();
      this.controlElement = new ControlElement();
      this.screensContainer = new ScreensContainer();
      this.screenVisiblesToolStripMenuItem = new ToolStripMenuItem();
      // UseLastLayout is the derived class's override, read while this base constructor runs. It
      // is passed to the view model together with the screens container the model works on.
      this.viewModel = new MainViewModel(screensContainer, UseLastLayout);
      // Giving the WPF control this same view model as its DataContext is what lets ControlElement
      // cast its DataContext to MainViewModel.
      this.controlElement.DataContext = viewModel;

      this.viewModel.PropertyChanged += viewModel_PropertyChanged;
      this.viewModel.PlayCommand.CanExecuteChanged += PlayCommand_CanExecuteChanged;
      this.viewModel.PauseCommand.CanExecuteChanged += PauseCommand_CanExecuteChanged;
      this.viewModel.ReturnCommand.CanExecuteChanged += ReturnCommand_CanExecuteChanged;
      // The subscriptions above only react to later changes, so the handlers are called once here
      // with the arguments an event would carry. Without these calls the screen menu and the play,
      // pause and return items would keep their default state until the model first raised an
      // event.
      viewModel_PropertyChanged(this, new PropertyChangedEventArgs("ScreenVisibles"));
      PlayCommand_CanExecuteChanged(this, EventArgs.Empty);
      PauseCommand_CanExecuteChanged(this, EventArgs.Empty);
      ReturnCommand_CanExecuteChanged(this, EventArgs.Empty);
    }

    /// <summary>
    /// フォームを初期化します。
    /// </summary>
    protected virtual void Initialize()
    {
      //
      // menuStrip
      //
      this.menuStrip.Location = new Point(0, 0);
      // Every width of 944 matches ClientSize. The 502-pixel client height splits into 26 for the
      // menu, 426 for the screens container and 50 for the control host (26 + 426 + 50 = 502).
      this.menuStrip.Size = new Size(944, 26);
      this.menuStrip.TabIndex = 0;
      //
      // fileToolStripMenuItem
      //
      this.fileToolStripMenuItem.Text = "ファイル (&F)";
      this.fileToolStripMenuItem.Size = new Size(89, 22);
      //
      // openToolStripMenuItem
      //
      this.openToolStripMenuItem.Text = "開く (&O)";
      this.openToolStripMenuItem.ShortcutKeys = Keys.O | Keys.Control;
      // Click handlers are attached with += here, so calling Initialize more than once would run
      // each handler once per call.
      this.openToolStripMenuItem.Click += openToolStripMenuItem_Click;
      //
      // closeToolStripMenuItem
      //
      this.closeToolStripMenuItem.Text = "終了 (&X)";
      // ShortcutKeyDisplayString only changes the text shown next to the item; Alt+F4 closes the
      // form through the window system and still reaches OnClosing.
      this.closeToolStripMenuItem.ShortcutKeyDisplayString = "Alt+F4";
      this.closeToolStripMenuItem.Click += closeToolStripMenuItem_Click;
      //
      // viewToolStripMenuItem
      //
      this.viewToolStripMenuItem.Text = "表示 (&V)";
      this.viewToolStripMenuItem.Size = new Size(66, 22);
      //
      // screenVisiblesToolStripMenuItem
      //
      this.screenVisiblesToolStripMenuItem.Text = "スクリーンの表示 (&V)";
      //
      // mediaToolStripMenuItem
      //
      this.mediaToolStripMenuItem.Text = "メディア (&M)";
      this.mediaToolStripMenuItem.Size = new Size(92, 22);
      //
      // playToolStripMenuItem
      //
      this.playToolStripMenuItem.Text = "再生 (&P)";
      // Play and pause both display Space. The CanExecuteChanged handlers keep only one of the two
      // visible at a time, so the hint never appears twice.
      this.playToolStripMenuItem.ShortcutKeyDisplayString = "Space";
      this.playToolStripMenuItem.Click += playToolStripMenuItem_Click;
      //
      // pauseToolStripMenuItem
      //
      this.pauseToolStripMenuItem.Text = "一時停止 (&P)";
      this.pauseToolStripMenuItem.ShortcutKeyDisplayString = "Space";
      this.pauseToolStripMenuItem.Click += pauseToolStripMenuItem_Click;
      //
      // returnToolStripMenuItem
      //
      this.returnToolStripMenuItem.Text = "最初に戻る (&R)";
      this.returnToolStripMenuItem.Click += returnToolStripMenuItem_Click;
      //
      // helpToolStripMenuItem
      //
      this.helpToolStripMenuItem.Text = "ヘルプ (&H)";
      this.helpToolStripMenuItem.Size = new Size(79, 22);
      //
      // showVersionInfoToolStripMenuItem
      //
      this.showVersionInfoToolStripMenuItem.Text = "バージョン情報 (&V)";
      this.showVersionInfoToolStripMenuItem.Click += showVersionInfoToolStripMenuItem_Click;
      //
      // controlElementHost
      //
      this.controlElementHost.Dock = DockStyle.Bottom;
      this.controlElementHost.Location = new Point(0, 452);
      this.controlElementHost.Size = new Size(944, 50);
      this.controlElementHost.TabIndex = 1;
      // Setting Child makes the WPF ControlElement render inside this WinForms ElementHost, docked
      // into the bottom 50 pixels.
      this.controlElementHost.Child = this.controlElement;
      //
      // screensContainer
      //
      this.screensContainer.Dock = DockStyle.Fill;
      this.screensContainer.Location = new Point(0, 26);
      this.screensContainer.Size = new Size(944, 426);
      this.screensContainer.TabIndex = 2;
      //
      // MainFormBase
      //
      AutoScaleDimensions = new SizeF(6F, 12F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(944, 502);
      // Docking is laid out in reverse order of the control collection. The menu, added last,
      // takes the top and the host takes the bottom, so the Fill container, added first, receives
      // only the space that remains.
      Controls.Add(this.screensContainer);
      Controls.Add(this.controlElementHost);
      Controls.Add(this.menuStrip);
      // MainMenuStrip makes this strip the form's main menu, so keyboard menu activation such as
      // Alt goes to it.
      MainMenuStrip = menuStrip;
    }

    /// <summary>
    /// フォームが閉じられる前に発生します。
    /// </summary>
    /// <param name="e">イベントデータを格納している System.ComponentModel.CancelEventArgs を指定します。</param>
    protected override void OnClosing(CancelEventArgs e)
    {
      // DisposeCommand runs on every closing path, whether the close menu item, Alt+F4 or the
      // title bar, before the base class raises Closing.
      this.viewModel.DisposeCommand.Execute();
      base.OnClosing(e);
    }

    #region イベントをキャプチャするメソッド

    /// <summary>
    /// プロパティの値が変更された時呼ばれます。
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクトを指定します。</param>
    /// <param name="e">イベントデータを格納しているPropertyChangedEventArgsを指定します。</param>
    protected virtual void viewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only ScreenVisibles is handled here; every other property name falls through with no
      // effect. A derived class can override this method to react to more properties.
      switch (e.PropertyName)
      {
        case "ScreenVisibles":
          // Handlers are removed from the old items before Clear, so the discarded items no longer
          // call back into the view model.
          foreach (ToolStripMenuItem item in this.screenVisiblesToolStripMenuItem.DropDownItems)
          {
            item.Click -= visibleMenuItem_Click;
          }
          this.screenVisiblesToolStripMenuItem.DropDownItems.Clear();
          var visibles = this.viewModel.ScreenVisibles;
          // One item is made per entry, with the key as its text and the value as its check mark.
          // For example, the entry ("A", false) gives an unchecked item "A" whose click passes "A"
          // back to SwitchScreenVisible.
          foreach (var item in visibles)
          {
            var menuItem = new ToolStripMenuItem(item.Key);
            menuItem.Checked = item.Value;
            menuItem.Click += visibleMenuItem_Click;
            this.screenVisiblesToolStripMenuItem.DropDownItems.Add(menuItem);
          }
          // With no screens the parent item is disabled rather than opening an empty drop-down.
          this.screenVisiblesToolStripMenuItem.Enabled = this.screenVisiblesToolStripMenuItem.HasDropDownItems;
          break;
      }
    }

    /// <summary>
    /// PlayCommandの発行条件が変化した時呼ばれます。
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクトを指定します。</param>
    /// <param name="e">イベントデータを格納しているEventArgsを指定します。</param>
    private void PlayCommand_CanExecuteChanged(object sender, EventArgs e)
    {
      // Play is visible only while not playing and pause only while playing, so the media menu
      // shows exactly one of them. Enabled still follows each command's CanExecute on its own.
      this.playToolStripMenuItem.Visible = !this.viewModel.IsPlaying;
      this.playToolStripMenuItem.Enabled = this.viewModel.PlayCommand.CanExecute;
    }

    /// <summary>
    /// PauseCommandの発行条件が変化した時呼ばれます。
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクトを指定します。</param>
    /// <param name="e">イベントデータを格納しているEventArgsを指定します。</param>
    private void PauseCommand_CanExecuteChanged(object sender, EventArgs e)
    {
      this.pauseToolStripMenuItem.Visible = this.viewModel.IsPlaying;
      this.pauseToolStripMenuItem.Enabled = this.viewModel.PauseCommand.CanExecute;
    }

    /// <summary>
    /// ReturnCommandの発行条件が変化した時呼ばれます。
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクトを指定します。</param>
    /// <param name="e">イベントデータを格納しているEventArgsを指定します。</param>
    private void ReturnCommand_CanExecuteChanged(object sender, EventArgs e)
    {
      // Return is always visible; only its enabled state follows the command.
      this.returnToolStripMenuItem.Enabled = this.viewModel.ReturnCommand.CanExecute;
    }

    /// <summary>
    /// openToolStripMenuItemでクリックイベントが発生した時呼ばれます。
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクトを指定します。</param>
    /// <param name="e">イベントデータを格納しているEventArgsを指定します。</param>
    private void openToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.viewModel.OpenCommand.Execute();
    }

    /// <summary>
    /// closeToolStripMenuItemでクリックイベントが発生した時に呼ばれます。
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクトを指定します。</param>
    /// <param name="e">イベントデータを格納しているEventArgsを指定します。</param>
    private void closeToolStripMenuItem_Click(object sender, EventArgs e)
    {
      // Close goes through OnClosing, so DisposeCommand also runs when the user quits from the
      // menu.
      this.Close();
    }

    /// <summary>
    /// screenVisiblesToolStripMenuItem以下でクリックイベントが発生した時に呼ばれます。
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクトを指定します。</param>
    /// <param name="e">イベントデータを格納しているEventArgsを指定します。</param>
    private void visibleMenuItem_Click(object sender, EventArgs e)
    {
      var menuItem = sender as ToolStripMenuItem;
      if (menuItem != null)
      {
        // The item text is the ScreenVisibles key the item was built from, and the view model
        // finds the screen by that text. The type check ignores any sender that is not a
        // ToolStripMenuItem.
        this.viewModel.SwitchScreenVisible(menuItem.Text);
      }
    }

    /// <summary>
    /// playToolStripMenuItemでクリックイベントが発生した時に呼ばれます。
    /// </summary>
    /// <param name="sender">イベントを発生ささせたオブジェクトを指定します。</param>
    /// <param name="e">イベントデータを格納しているEventArgsを指定します。</param>
    private void playToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.viewModel.PlayCommand.Execute();
    }

    /// <summary>
    /// pauseToolStripMenuItemでクリックイベントが発生した時に呼ばれます。
    /// </summary>
    /// <param name="sender">イベントを発生ささせたオブジェクトを指定します。</param>
    /// <param name="e">イベントデータを格納しているEventArgsを指定します。</param>
    private void pauseToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.viewModel.PauseCommand.Execute();
    }

    /// <summary>
    /// returnToolStripMenuItemでクリックイベントが発生した時に呼ばれます。
    /// </summary>
    /// <param name="sender">イベントを発生ささせたオブジェクトを指定します。</param>
    /// <param name="e">イベントデータを格納しているEventArgsを指定します。</param>
    private void returnToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.viewModel.ReturnCommand.Execute();
    }

    /// <summary>
    /// showVersionInfoToolStripMenuItemでクリックイベントが発生した時に呼ばれます。
    /// </summary>
    /// <param name="sender">イベントを発生させたオブジェクトを指定します。</param>
    /// <param name="e">イベントデータを格納しているEventArgsを指定します。</param>
    private void showVersionInfoToolStripMenuItem_Click(object sender, EventArgs e)
    {
      this.viewModel.ShowVersionInfoCommand.Execute();
    }
    #endregion
  }
}
