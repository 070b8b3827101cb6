/*
 * Builds the player's main window on top of MainFormBase: it opts into keeping the last window
 * layout and assembles the File, View, Media and Help menus, adding a "restore initial layout"
 * item to View. The constructor creates that item, runs Initialize, then ties the item to the view
 * model's InitializeLayoutCommand. Clicking the item executes the command, and the item's Enabled
 * state follows the command's CanExecute through CanExecuteChanged.
 */
namespace MultiLang.Player
{
    /// <summary>
    /// MultiLang Player のメインフォームです。
    /// </summary>
    public class MainForm : MainFormBase
    {
        // 初期配置に戻すメニューアイテム
        protected System.Windows.Forms.ToolStripMenuItem initializeLayoutToolStripMenuItem;

        /// <summary>
        /// このプロパティの値(=true)に応じて最終配置が保存されます。
        /// </summary>
        protected override bool UseLastLayout
        {
            // Fixed at true, so this form always asks the base for a saved layout.
            get { return true; }
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        public MainForm()
            : base()
        {
            // Must be created before Initialize runs, because Initialize sets this item's text,
            // click handler and size and inserts it into the View menu; otherwise those steps
            // would dereference null.
            this.initializeLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();

            this.Initialize();

            // ViewModel
            this.viewModel.InitializeLayoutCommand.CanExecuteChanged += new System.EventHandler(this.InitializeLayoutCommand_CanExecuteChanged);
            // The event fires only on later changes, so calling the handler once here sets the
            // item's initial Enabled state.
            this.InitializeLayoutCommand_CanExecuteChanged(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// フォームを初期化します。
        /// </summary>
        protected override void Initialize()
        {
            // Layout is suspended on both the menu strip and the form so the base setup and all
            // menu changes below are laid out in one pass at the end.
            this.menuStrip.SuspendLayout();
            this.SuspendLayout();

            base.Initialize();

            // initializeLayoutToolStripMenuItem
            this.initializeLayoutToolStripMenuItem.Text = "初期配置に戻す (&L)";
            this.initializeLayoutToolStripMenuItem.Click += new System.EventHandler(this.initializeLayoutToolStripMenuItem_Click);

            // menuStrip
            this.openToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(171, 22);
            // Each drop-down is filled before the top-level items are added, and the AddRange
            // order fixes the on-screen order: File, View, Media, Help.
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.closeToolStripMenuItem});
            this.screenVisiblesToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.initializeLayoutToolStripMenuItem.Size = new System.Drawing.Size(194, 22);
            this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.screenVisiblesToolStripMenuItem,
            this.initializeLayoutToolStripMenuItem});
            this.playToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.pauseToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.returnToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
            this.mediaToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.playToolStripMenuItem,
            this.pauseToolStripMenuItem,
            this.returnToolStripMenuItem});
            this.showVersionInfoToolStripMenuItem.Size = new System.Drawing.Size(182, 22);
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showVersionInfoToolStripMenuItem});
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.viewToolStripMenuItem,
            this.mediaToolStripMenuItem,
            this.helpToolStripMenuItem});

            // this
            this.Text = "MultiLangPlayer";

            // ResumeLayout(false) skips an immediate pass; the PerformLayout calls that follow run
            // it once explicitly.
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Copies CanExecute into Enabled, so the item can only be clicked while the command can
        /// run.
        /// </summary>
        private void InitializeLayoutCommand_CanExecuteChanged(object sender, System.EventArgs e)
        {
            // 実行可能状態を反映
            this.initializeLayoutToolStripMenuItem.Enabled = this.viewModel.InitializeLayoutCommand.CanExecute;
        }

        private void initializeLayoutToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Runs with no arguments; the Enabled sync above keeps this from being reached while
            // CanExecute is false.
            this.viewModel.InitializeLayoutCommand.Execute();
        }
    }
}
