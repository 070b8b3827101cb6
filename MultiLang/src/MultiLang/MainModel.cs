/*
 * Manages a set of linked screens: one main video plus any added videos and subtitles, each held
 * in a ScreenBounds panel inside a ScreensContainer. Each source is downloaded into a hidden
 * temporary folder under local application data, under a file named by its index, and then opened
 * from there. The main video's play, pause, stop and position events are passed on to the other
 * screens so they follow it. Projects are written to an encrypted XML file and read back, and each
 * file's last panel layout is kept in a config document that Dispose writes and OpenOxm applies
 * again. CreateNew and OpenOxm both call Dispose first, so the model holds one project at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;

namespace MultiLang
{
  /// <summary>
  /// Raises PropertyChanged with the names of its public properties, such as ScreenCaptions and
  /// ScreenVisibles, so the view can reread them after a change.
  /// </summary>
  public class MainModel : NotifyPropertyChangedBase, IDisposable
  {
    #region フィールド

    /// <summary>
    /// The panel host; its Screens are the source for captions, indexes and layout.
    /// </summary>
    ScreensContainer screensContainer;
    /// <summary>
    /// Created once and reused by every project; Dispose only stops and closes it.
    /// </summary>
    MainVideoScreen mainVideoScreen;
    List<SubVideoScreen> subVideoScreens;
    List<SubtitleScreen> subtitleScreens;
    /// <summary>
    /// Null when no project is open; CreateNew sets it to a non-null value and SaveOxm and OpenOxm
    /// set it to the file path, and Dispose writes a layout only when it is non-null.
    /// </summary>
    string openedFileName;
    /// <summary>
    /// The container size the panels' default rectangles were made for; InitializeLayout divides by
    /// it to scale them to the current container.
    /// </summary>
    Size nativeContainerSize;
    /// <summary>
    /// Root Layouts element holding one Layout per project file name, each with the container size
    /// and every panel's index, visibility and rectangle.
    /// </summary>
    XDocument setting;
    // The number each panel has in the file SaveOxm last wrote, which OpenOxm gives it again.
    Dictionary<ScreenBounds, int> savedIndexes = new Dictionary<ScreenBounds, int>();
    /// <summary>
    /// Ticks every 30 seconds (30000 ms) for the model's lifetime and calls SleepPreventer.Prevent
    /// each time.
    /// </summary>
    System.Windows.Forms.Timer sleepPreventTimer;
    static string appDataDirectoryName = System.IO.Path.Combine(
      Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QUADENO");
    /// <summary>
    /// Config file holding the saved layouts, loaded by the constructor and written by Dispose.
    /// </summary>
    static string settingFileName = System.IO.Path.Combine(appDataDirectoryName, "multilang.config");
    /// <summary>
    /// Download target for all sources; files in it are named 0, 1, 2 and so on by screen index,
    /// and Dispose deletes them.
    /// </summary>
    static string tmpDirectoryName = System.IO.Path.Combine(appDataDirectoryName, "oxmtmp");

    #endregion

    #region 生成と破棄

    /// <summary>
    /// Loads the saved layouts if the config file exists, otherwise starts from an empty Layouts
    /// root, then wires key handling on the container and main video and the main video's playback
    /// events before starting the timer.
    /// </summary>
    public MainModel(ScreensContainer screensContainer)
    {
      this.screensContainer = screensContainer;

      mainVideoScreen = new MainVideoScreen();
      subVideoScreens = new List<SubVideoScreen>();
      subtitleScreens = new List<SubtitleScreen>();

      if (File.Exists(settingFileName))
      {
        this.setting = XDocument.Load(settingFileName);
      }
      else
      {
        this.setting = new XDocument(new XElement("Layouts"));
      }

      this.sleepPreventTimer = new System.Windows.Forms.Timer();
      sleepPreventTimer.Interval = 30000;

      screensContainer.KeyDown += screen_KeyDown;
      mainVideoScreen.KeyDown += screen_KeyDown;
      mainVideoScreen.Played += mainVideoScreen_Played;
      mainVideoScreen.Paused += mainVideoScreen_Paused;
      mainVideoScreen.Stopped += mainVideoScreen_Stopped;
      mainVideoScreen.CurrentPositionChanged += mainVideoScreen_CurrentPositionChanged;
      mainVideoScreen.CurrentPositionUpdated += mainVideoScreen_CurrentPositionUpdated;
      sleepPreventTimer.Tick += sleepPreventTimer_Tick;

      sleepPreventTimer.Start();
    }

    void sleepPreventTimer_Tick(object sender, EventArgs e)
    {
      SleepPreventer.Prevent();
    }

    /// <summary>
    /// Space toggles playback according to IsPlaying; every other key is ignored.
    /// </summary>
    void screen_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Space)
      {
        if (IsPlaying)
        {
          Pause();
        }
        else
        {
          Play();
        }
      }
    }

    /// <summary>
    /// Any panel showing or hiding republishes ScreenVisibles so toggles in the view stay in step.
    /// </summary>
    void screen_VisibleChanged(object sender, EventArgs e)
    {
      this.OnPropertyChanged("ScreenVisibles");
    }

    /// <summary>
    /// Saves the current layout, then tears down all screens and panels and empties the temporary
    /// folder; it is called both on shutdown and before loading a new project.
    /// </summary>
    public void Dispose()
    {
      if (this.OpenedFileName != null)
      {
        // Stored so OpenOxm can later resize the form back to this container size.
        string layoutContainerSize = screensContainer.Width.ToString() + ","
          + screensContainer.Height.ToString();
        var layout = new XElement("Layout",
          new XAttribute("FileName", this.OpenedFileName),
          new XAttribute("ContainerSize", layoutContainerSize));
        // Records each panel under the index OpenOxm will give it on reopening. OpenOxm numbers
        // panels by their position in the file, so a panel's own Index can differ: after a panel
        // with index 1 is removed, the panels 0 and 2 are saved at positions 0 and 1, and the
        // second is stored here as 1.
        foreach (ScreenBounds s in screensContainer.Screens)
        {
          int index;
          if (!savedIndexes.TryGetValue(s, out index))
          {
            index = s.Index;
          }
          // Written as "left,top,width,height", which OpenOxm reads back with RectangleConverter.
          string rect = s.Left.ToString() + ","
           + s.Top.ToString() + ","
           + s.Width.ToString() + ","
           + s.Height.ToString();
          layout.Add(new XElement("Screen",
            new XAttribute("Index", index.ToString()),
            new XAttribute("IsVisible", s.Visible.ToString()),
            new XAttribute("Rect", rect)));
        }
        // An entry for the same file name is replaced; otherwise the new one goes first under the
        // Layouts root.
        var settingLayout = setting.Descendants("Layout")
          .Where(e => e.Attribute("FileName").Value == this.OpenedFileName).FirstOrDefault();
        if (settingLayout != null)
        {
          settingLayout.ReplaceWith(layout);
        }
        else
        {
          var settingLayouts = setting.Descendants("Layouts").FirstOrDefault();
          if (settingLayouts != null)
          {
            settingLayouts.AddFirst(layout);
          }
        }
        setting.Save(settingFileName);
        // Once its layout is saved the model holds no project, so a second Dispose saves nothing.
        this.openedFileName = null;
      }
      // Cleared because the next project's panels are new objects and the recorded numbers refer
      // to the old file.
      savedIndexes.Clear();
      // The main video is only stopped and closed, not dropped, since the same instance and its
      // event wiring are reused by the next project.
      mainVideoScreen.Stop();
      mainVideoScreen.Close();
      if (this.subVideoScreens != null)
      {
        // Each sub screen loses its key handler and is closed; clearing the lists leaves the
        // playback and position handlers nothing to drive.
        for (int i = 0; i < this.subVideoScreens.Count; i++)
        {
          SubVideoScreen s = this.subVideoScreens[i];
          s.KeyDown -= screen_KeyDown;
          s.Close();
          s = null;
        }
        this.subVideoScreens.Clear();
      }
      if (this.subtitleScreens != null)
      {
        for (int i = 0; i < this.subtitleScreens.Count; i++)
        {
          SubtitleScreen s = this.subtitleScreens[i];
          s.KeyDown -= screen_KeyDown;
          s.Close();
          s = null;
        }
        this.subtitleScreens.Clear();
      }
      // Handlers are detached from every panel before the container's controls are cleared.
      var screenList = screensContainer.Screens.ToList();
      for (int i = 0; i < screenList.Count; i++)
      {
        ScreenBounds s = screenList[i];
        s.KeyDown -= screen_KeyDown;
        s.VisibleChanged -= screen_VisibleChanged;
        s = null;
      }
      screensContainer.Controls.Clear();
      // Only files at the top of the folder are deleted, so the next download starts with no
      // leftover numbered files.
      if (Directory.Exists(tmpDirectoryName))
      {
        System.IO.DirectoryInfo di = new System.IO.DirectoryInfo(tmpDirectoryName);
        System.IO.FileInfo[] files = di.GetFiles();
        foreach (var f in files)
        {
          f.Delete();
        }
      }
    }

    #endregion

    #region 材料

    /// <summary>新規作成</summary>
    /// <returns>キャンセルしなかったか</returns>
    public bool CreateNew(string mainVideoUrl, string caption)
    {
      // 今の状態を破棄する
      this.Dispose();

      // The temporary folder lives inside the application data folder, so the parent is created
      // first.
      if (!Directory.Exists(appDataDirectoryName))
      {
        Directory.CreateDirectory(appDataDirectoryName);
      }
      // テンポラリディレクトリがなければ作成
      if (!Directory.Exists(tmpDirectoryName))
      {
        DirectoryInfo di = Directory.CreateDirectory(tmpDirectoryName);
        di.Attributes = di.Attributes | FileAttributes.Hidden;
      }

      // インターネット上のファイルをダウンロード
      // ファイル名は"0"
      var urlList = new List<Uri>{
        new Uri(mainVideoUrl)
      };
      // Starting index 0 makes the main video's download the file named "0", which is opened
      // below.
      DownloadProgressForm f = new DownloadProgressForm(urlList, tmpDirectoryName, 0);
      DialogResult result;
      using (f)
      {
        result = f.ShowDialog();
        f.Close();
      }
      // A cancelled download leaves the model empty and returns false so the caller can tell
      // nothing was created.
      if (result == DialogResult.Cancel)
      {
        this.Dispose();
        return false;
      }

      // メインビデオ開く
      var filePath = Path.Combine(tmpDirectoryName, "0");
      mainVideoScreen.Open(filePath, mainVideoUrl);

      // ScreenBoundsを作る
      // メインビデオの大きさで作る
      var mainVideoSize = mainVideoScreen.NativeVideoSize;
      // Centres the panel in the container at the video's native size plus the grip width; for a
      // 1000x700 container and a 640x360 video with grip width G, left is (1000 - 640 - G) / 2 and
      // top is (700 - 360 - G) / 2.
      var rect = new Rectangle(
        (screensContainer.Width - (mainVideoSize.Width + ScreenBounds.GripWidth)) / 2,
        (screensContainer.Height - (mainVideoSize.Height + ScreenBounds.GripWidth)) / 2,
        mainVideoSize.Width + ScreenBounds.GripWidth,
        mainVideoSize.Height + ScreenBounds.GripWidth);  // オリジナルの大きさ
      // Index 0 marks the main video, matching the file name "0" and the number OpenOxm gives the
      // main video.
      ScreenBounds mainVideoBounds = new ScreenBounds(this.mainVideoScreen, 0, caption, true, rect);
      mainVideoBounds.Location = rect.Location;      // 表示上の都合
      mainVideoBounds.Size = rect.Size;              // 表示上の都合

      // KeyDown追加
      mainVideoBounds.KeyDown += screen_KeyDown;
      mainVideoBounds.VisibleChanged += screen_VisibleChanged;

      // コンテナに追加
      screensContainer.Controls.Add(mainVideoBounds);
      // Keeps the new panel above those already in the container.
      mainVideoBounds.BringToFront();

      // A non-null name marks a project as open, so Dispose stores its layout even before it is
      // saved.
      openedFileName = String.Empty;
      // InitializeLayout scales the default rectangles from the container they were made for.
      nativeContainerSize = screensContainer.Size;

      // PropertyChanged
      this.OnPropertyChanged("ScreenCaptions");
      this.OnPropertyChanged("ScreenVisibles");

      return true;
    }

    /// <summary>
    /// Adds a further video in the same way as the main one, but numbered after the highest
    /// existing index and without clearing the project; cancelling the download leaves everything
    /// unchanged.
    /// </summary>
    public void AddVideo(string url, string caption)
    {
      // The next free index also names the downloaded file; with panels indexed 0, 1 and 3 the new
      // one gets 4.
      int index = screensContainer.Screens.Max(b => b.Index) + 1;

      if (!Directory.Exists(appDataDirectoryName))
      {
        Directory.CreateDirectory(appDataDirectoryName);
      }
      // テンポラリディレクトリがなければ作成
      if (!Directory.Exists(tmpDirectoryName))
      {
        DirectoryInfo di = Directory.CreateDirectory(tmpDirectoryName);
        di.Attributes = di.Attributes | FileAttributes.Hidden;
      }

      // インターネット上のファイルをダウンロード
      // ファイル名はindex
      var urlList = new List<Uri>{
        new Uri(url)
      };
      DownloadProgressForm f = new DownloadProgressForm(urlList, tmpDirectoryName, index);
      System.Windows.Forms.DialogResult result;
      using (f)
      {
        result = f.ShowDialog();
        f.Close();
        f.Dispose();
      }
      if (result == System.Windows.Forms.DialogResult.Cancel)
      {
        return;
      }

      // サブビデオ開く
      SubVideoScreen subVideoScreen = new SubVideoScreen();
      string filePath = Path.Combine(tmpDirectoryName, index.ToString());
      // New sub videos start with no time offset; ChangeTimeOffset can set one later.
      subVideoScreen.Open(filePath, url, TimeSpan.Zero);
      subVideoScreen.KeyDown += screen_KeyDown;

      subVideoScreens.Add(subVideoScreen);

      // ScreenBoundsを作る
      var subVideoSize = subVideoScreen.NativeVideoSize;
      var rect = new Rectangle(
        (screensContainer.Width - (subVideoSize.Width + ScreenBounds.GripWidth)) / 2,
        (screensContainer.Height - (subVideoSize.Height + ScreenBounds.GripWidth)) / 2,
        subVideoSize.Width + ScreenBounds.GripWidth,
        subVideoSize.Height + ScreenBounds.GripWidth);  // オリジナルの大きさ
      // The panel is numbered with the same index as its downloaded file.
      ScreenBounds subVideoBounds = new ScreenBounds(subVideoScreen, index, caption, true, rect);
      subVideoBounds.Location = rect.Location;      // 表示上の都合
      subVideoBounds.Size = rect.Size;              // 表示上の都合

      // KeyDown追加
      subVideoBounds.KeyDown += screen_KeyDown;
      subVideoBounds.VisibleChanged += screen_VisibleChanged;

      // コンテナに追加
      screensContainer.Controls.Add(subVideoBounds);
      subVideoBounds.BringToFront();

      // PropertyChanged
      this.OnPropertyChanged("ScreenCaptions");
      this.OnPropertyChanged("ScreenVisibles");
    }

    /// <summary>
    /// Adds a subtitle panel like AddVideo does a video, but sizes it from the first panel rather
    /// than from the media.
    /// </summary>
    public void AddSubtitle(string url, string caption)
    {
      int index = screensContainer.Screens.Max(b => b.Index) + 1;

      if (!Directory.Exists(appDataDirectoryName))
      {
        Directory.CreateDirectory(appDataDirectoryName);
      }
      // テンポラリディレクトリがなければ作成
      if (!Directory.Exists(tmpDirectoryName))
      {
        DirectoryInfo di = Directory.CreateDirectory(tmpDirectoryName);
        di.Attributes = di.Attributes | FileAttributes.Hidden;
      }

      // インターネット上のファイルをダウンロード
      // ファイル名はindex
      var urlList = new List<Uri>{
        new Uri(url)
      };
      DownloadProgressForm f = new DownloadProgressForm(urlList, tmpDirectoryName, index);
      System.Windows.Forms.DialogResult result;
      using (f)
      {
        result = f.ShowDialog();
        f.Close();
        f.Dispose();
      }
      if (result == System.Windows.Forms.DialogResult.Cancel)
      {
        return;
      }

      // サブタイトル開く
      SubtitleScreen subtitleScreen = new SubtitleScreen();
      string filePath = Path.Combine(tmpDirectoryName, index.ToString());
      subtitleScreen.Open(filePath, url, TimeSpan.Zero);
      subtitleScreen.KeyDown += screen_KeyDown;

      subtitleScreens.Add(subtitleScreen);

      // ScreenBoundsを作る
      // メインビデオと同じ大きさ
      int mainVideoWidth = this.screensContainer.Screens.First().Width;
      // The height is three sixteenths of that width with integer division; for a width of 656 the
      // panel is 656x123, centred in the container.
      var rect = new Rectangle(
        (screensContainer.Width - mainVideoWidth) / 2,
        (screensContainer.Height - mainVideoWidth * 3 / 16) / 2,
        mainVideoWidth,
        mainVideoWidth * 3 / 16);  // オリジナルの大きさ
      ScreenBounds subtitleBounds = new ScreenBounds(subtitleScreen, index, caption, true, rect);
      subtitleBounds.Location = rect.Location;      // 表示上の都合
      subtitleBounds.Size = rect.Size;              // 表示上の都合

      // KeyDown追加
      subtitleBounds.KeyDown += screen_KeyDown;
      subtitleBounds.VisibleChanged += screen_VisibleChanged;

      // コンテナに追加
      screensContainer.Controls.Add(subtitleBounds);
      subtitleBounds.BringToFront();

      // PropertyChanged
      this.OnPropertyChanged("ScreenCaptions");
      this.OnPropertyChanged("ScreenVisibles");
    }

    /// <summary>表示位置や大きさやキャプションの情報、スクリーンを削除</summary>
    /// <param name="caption">削除するスクリーンのキャプション</param>
    public void RemoveScreen(string caption)
    {
      // Matches the first panel with this caption; when none matches only the notifications are
      // raised.
      ScreenBounds removeScreen = screensContainer.Screens
        .Where(b => b.Caption == caption).FirstOrDefault();
      if (removeScreen != null)
      {
        // Each panel holds its screen as its first child. The screen is closed and detached before
        // the panel is removed, so its player and key handler are released, and it leaves the
        // lists that playback and saving walk.
        ScreenBase removeVideoScreen = removeScreen.Controls[0] as ScreenBase;
        if (removeVideoScreen != null)
        {
          removeVideoScreen.KeyDown -= screen_KeyDown;
          removeVideoScreen.Close();
          // Only the list whose type matches loses the screen; the other cast gives null and
          // removes nothing.
          subVideoScreens.Remove(removeVideoScreen as SubVideoScreen);
          subtitleScreens.Remove(removeVideoScreen as SubtitleScreen);
          removeVideoScreen = null;
        }
        removeScreen.Controls.Clear();
        removeScreen.KeyDown -= screen_KeyDown;
        removeScreen.VisibleChanged -= screen_VisibleChanged;
        screensContainer.Controls.Remove(removeScreen);
        removeScreen = null;
      }
      // PropertyChanged
      this.OnPropertyChanged("ScreenCaptions");
      this.OnPropertyChanged("ScreenVisibles");
    }

    /// <summary>表示位置や大きさやキャプションの情報を変更</summary>
    /// <param name="oldCaption">変更する前のキャプション</param>
    public void ChangeCaption(string oldCaption)
    {
      ScreenBounds changeScreen = screensContainer.Screens
        .Where(b => b.Caption == oldCaption).FirstOrDefault();
      using (CaptionForm f = new CaptionForm(oldCaption))
      {
        // Captions are the screens' keys, so one that a screen has already is not taken.
        if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK && !ScreenCaptions.Contains(f.NewCaption))
        {
          changeScreen.Caption = f.NewCaption;

          // PropertyChanged
          this.OnPropertyChanged("ScreenCaptions");
          this.OnPropertyChanged("ScreenVisibles");
        }
      }
    }

    /// <summary>
    /// Lets the user set the time offset of a sub video or subtitle through TimeOffsetForm, seeded
    /// with the current offset and applied only on OK; the main video's panel has no offset and
    /// nothing happens for it.
    /// </summary>
    public void ChangeTimeOffset(string caption)
    {
      ScreenBounds changeScreen = screensContainer.Screens
          .Where(b => b.Caption == caption).FirstOrDefault();
      if (changeScreen != null)
      {
        SubVideoScreen subVideoScreen = changeScreen.Controls[0] as SubVideoScreen;
        if (subVideoScreen != null)
        {
          using (TimeOffsetForm f = new TimeOffsetForm(subVideoScreen.TimeOffset))
          {
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
              subVideoScreen.TimeOffset = f.NewOffset;
            }
          }
        }

        SubtitleScreen subtitleScreen = changeScreen.Controls[0] as SubtitleScreen;
        if (subtitleScreen != null)
        {
          using (TimeOffsetForm f = new TimeOffsetForm(subtitleScreen.TimeOffset))
          {
            if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
              subtitleScreen.TimeOffset = f.NewOffset;
            }
          }
        }
      }
    }

    /// <summary>
    /// Writes main video, then videos, then subtitles, the order OpenOxm uses to number them, and
    /// records each panel's position in savedIndexes for the layout Dispose writes.
    /// </summary>
    public void SaveOxm(string fileName)
    {
      List<XElement> boundsElements = new List<XElement>();

      if (mainVideoScreen != null)
      {
        // Each screen's parent is its ScreenBounds panel, whose caption, visibility and rectangle
        // are stored.
        ScreenBounds b = mainVideoScreen.Parent as ScreenBounds;
        string rect = b.Left.ToString() + ","
          + b.Top.ToString() + ","
          + b.Width.ToString() + ","
          + b.Height.ToString();
        XElement element = new XElement("MainVideo",
          new XAttribute("Caption", b.Caption),
          new XAttribute("Url", mainVideoScreen.OpenedUrl),
          new XAttribute("IsVisible", b.Visible.ToString()),
          new XAttribute("Rect", rect));
        savedIndexes[b] = boundsElements.Count;
        boundsElements.Add(element);
      }
      foreach (SubVideoScreen s in subVideoScreens)
      {
        ScreenBounds b = s.Parent as ScreenBounds;
        string rect = b.Left.ToString() + ","
          + b.Top.ToString() + ","
          + b.Width.ToString() + ","
          + b.Height.ToString();
        // The custom format prints no sign, so a minus is added by hand; an offset of minus one
        // and a half seconds becomes "-0:00:01.500", which TimeSpan.TryParse reads back in
        // OpenOxm.
        string offset = (s.TimeOffset < TimeSpan.Zero ? "-" : String.Empty)
          + s.TimeOffset.ToString(@"%h\:mm\:ss\.fff");
        XElement element = new XElement("Video",
          new XAttribute("Caption", b.Caption),
          new XAttribute("Url", s.OpenedUrl),
          new XAttribute("IsVisible", b.Visible.ToString()),
          new XAttribute("Rect", rect),
          new XAttribute("Offset", offset));
        savedIndexes[b] = boundsElements.Count;
        boundsElements.Add(element);
      }
      foreach (SubtitleScreen s in subtitleScreens)
      {
        ScreenBounds b = s.Parent as ScreenBounds;
        string rect = b.Left.ToString() + ","
          + b.Top.ToString() + ","
          + b.Width.ToString() + ","
          + b.Height.ToString();
        string offset = (s.TimeOffset < TimeSpan.Zero ? "-" : String.Empty)
          + s.TimeOffset.ToString(@"%h\:mm\:ss\.fff");
        XElement element = new XElement("Subtitle",
          new XAttribute("Caption", b.Caption),
          new XAttribute("Url", s.OpenedUrl),
          new XAttribute("IsVisible", b.Visible.ToString()),
          new XAttribute("Rect", rect),
          new XAttribute("Offset", offset));
        savedIndexes[b] = boundsElements.Count;
        boundsElements.Add(element);
      }

      // Stored as NativeContainerSize so that after reopening the saved rectangles scale to the
      // container then in use.
      string containerSize = screensContainer.Width.ToString() + ","
        + screensContainer.Height.ToString();

      XDocument doc = new XDocument(
        new XElement("Oxm",
          new XAttribute("NativeContainerSize", containerSize),
          boundsElements));

      // The project file is written through Cryptograph rather than as plain XML.
      Cryptograph.Encrypt(doc, fileName);

      this.openedFileName = fileName;
      this.OnPropertyChanged("OpenedFileName");
    }

    /// <summary>開く</summary>
    /// <param name="fileName">開くファイルの名称</param>
    /// <param name="useLastLayout">最後の使用したレイアウトを使うか</param>
    /// <returns>キャンセルしなかったか</returns>
    public bool OpenOxm(string fileName, bool useLastLayout)
    {
      // 今の状態を破棄する
      this.Dispose();

      XDocument xDoc;
      try
      {
        // A plain XML file loads directly; anything that fails to parse is handed to
        // Cryptograph.Decrypt, so both plain and encrypted files open.
        xDoc = XDocument.Load(fileName);
      }
      catch (Exception)
      {
        xDoc = Cryptograph.Decrypt(fileName);

      }
      XElement oxm = xDoc.Descendants("Oxm").FirstOrDefault();
      SizeConverter sizeConverter = new SizeConverter();
      RectangleConverter rectangleConverter = new RectangleConverter();
      this.nativeContainerSize = (Size)sizeConverter.ConvertFromString(oxm.Attribute("NativeContainerSize").Value);

      // テンポラリディレクトリがなければ作成
      if (!Directory.Exists(appDataDirectoryName))
      {
        Directory.CreateDirectory(appDataDirectoryName);
      }
      // テンポラリディレクトリがなければ作成
      if (!Directory.Exists(tmpDirectoryName))
      {
        DirectoryInfo di = Directory.CreateDirectory(tmpDirectoryName);
        di.Attributes = di.Attributes | FileAttributes.Hidden;
      }

      // ここでダウンロードし始める

      var urlList = new List<Uri>();

      var mainVideo = oxm.Elements("MainVideo").FirstOrDefault();
      if (mainVideo != null)
      {
        urlList.Add(new Uri(mainVideo.Attribute("Url").Value));
      }
      var videos = oxm.Elements("Video");
      foreach (XElement v in videos)
      {
        urlList.Add(new Uri(v.Attribute("Url").Value));
      }
      var subtitles = oxm.Elements("Subtitle");
      foreach (XElement s in subtitles)
      {
        urlList.Add(new Uri(s.Attribute("Url").Value));
      }
      DownloadProgressForm f = new DownloadProgressForm(urlList, tmpDirectoryName, 0);
      DialogResult result;
      using (f)
      {
        result = f.ShowDialog();
        f.Close();
      }
      // Cancelling leaves the model empty and returns false.
      if (result == DialogResult.Cancel)
      {
        this.Dispose();
        return false;
      }

      // ここでダウンロード終わり

      var mainVideoElement = oxm.Elements("MainVideo").FirstOrDefault();
      // Panels are built only when the file has a main video element.
      if (mainVideoElement != null)
      {
        {
          // メインビデオ開く
          string filePath = Path.Combine(tmpDirectoryName, "0");
          string url = mainVideoElement.Attribute("Url").Value;
          this.mainVideoScreen.Open(filePath, url);

          // ScreenBoundsを作る
          string caption = mainVideoElement.Attribute("Caption").Value;
          bool isVisible;
          // An IsVisible value that does not parse hides the panel.
          if (!bool.TryParse(mainVideoElement.Attribute("IsVisible").Value, out isVisible))
          {
            isVisible = false;
          }
          Rectangle rect = (Rectangle)rectangleConverter.ConvertFromString(mainVideoElement.Attribute("Rect").Value);
          ScreenBounds mainVideoBounds = new ScreenBounds(this.mainVideoScreen, 0, caption, isVisible, rect);

          // KeyDown追加
          mainVideoBounds.KeyDown += screen_KeyDown;
          mainVideoBounds.VisibleChanged += screen_VisibleChanged;

          // コンテナに追加
          screensContainer.Controls.Add(mainVideoBounds);
        }

        // Numbering continues from 1 through the videos and on through the subtitles, so two
        // videos and one subtitle become 1, 2 and 3, matching the downloaded file names.
        int screenIndex = 1;
        var videoElements = oxm.Elements("Video");
        foreach (XElement videoElement in videoElements)
        {
          SubVideoScreen subVideoScreen = new SubVideoScreen();
          string filePath = Path.Combine(tmpDirectoryName, screenIndex.ToString());
          string url = videoElement.Attribute("Url").Value;
          TimeSpan timeOffset;
          // An Offset that does not parse falls back to zero.
          if (!TimeSpan.TryParse(videoElement.Attribute("Offset").Value, out timeOffset))
          {
            timeOffset = TimeSpan.Zero;
          }
          subVideoScreen.Open(filePath, url, timeOffset);
          subVideoScreen.KeyDown += screen_KeyDown;

          subVideoScreens.Add(subVideoScreen);

          // ScreenBoundsを作る
          string caption = videoElement.Attribute("Caption").Value;
          bool isVisible;
          if (!bool.TryParse(videoElement.Attribute("IsVisible").Value, out isVisible))
          {
            isVisible = false;
          }
          Rectangle rect = (Rectangle)rectangleConverter.ConvertFromString(videoElement.Attribute("Rect").Value);
          ScreenBounds subVideoBounds = new ScreenBounds(subVideoScreen, screenIndex, caption, isVisible, rect);

          // KeyDown追加
          subVideoBounds.KeyDown += screen_KeyDown;
          subVideoBounds.VisibleChanged += screen_VisibleChanged;

          // コンテナに追加
          screensContainer.Controls.Add(subVideoBounds);

          screenIndex++;
        }

        var subtitleElements = oxm.Elements("Subtitle");
        foreach (XElement subtitleElement in subtitleElements)
        {
          SubtitleScreen subtitleScreen = new SubtitleScreen();
          string filePath = Path.Combine(tmpDirectoryName, screenIndex.ToString());
          string url = subtitleElement.Attribute("Url").Value;
          TimeSpan timeOffset;
          if (!TimeSpan.TryParse(subtitleElement.Attribute("Offset").Value, out timeOffset))
          {
            timeOffset = TimeSpan.Zero;
          }
          subtitleScreen.Open(filePath, url, timeOffset);
          subtitleScreen.KeyDown += screen_KeyDown;

          subtitleScreens.Add(subtitleScreen);

          // ScreenBoundsを作る
          string caption = subtitleElement.Attribute("Caption").Value;
          bool isVisible;
          if (!bool.TryParse(subtitleElement.Attribute("IsVisible").Value, out isVisible))
          {
            isVisible = false;
          }
          Rectangle rect = (Rectangle)rectangleConverter.ConvertFromString(subtitleElement.Attribute("Rect").Value);
          ScreenBounds subtitleBounds = new ScreenBounds(subtitleScreen, screenIndex, caption, isVisible, rect);

          // KeyDown追加
          subtitleBounds.KeyDown += screen_KeyDown;
          subtitleBounds.VisibleChanged += screen_VisibleChanged;

          // コンテナに追加
          screensContainer.Controls.Add(subtitleBounds);

          screenIndex++;
        }
      }
      var layouts = this.setting.Descendants("Layout");
      // The saved layout is looked up by the exact path passed in.
      var layout = layouts.Where(e => e.Attribute("FileName").Value == fileName).FirstOrDefault();

      if (useLastLayout && layout != null)
      {
        // The form is grown or shrunk by the gap between the saved and current container sizes:
        // saved 1000x700 against a current 900x650 adds 100x50 to the form.
        Size layoutContainerSize = (Size)sizeConverter.ConvertFromString(layout.Attribute("ContainerSize").Value);
        Control ctrl;
        // 親を遡っていってフォームになるまでループ
        for (ctrl = screensContainer; ctrl != null; ctrl = ctrl.Parent)
        {
          if (ctrl is Form)
          {
            // 保存されていた時のスクリーン表示領域と現在の表示領域の差を加える
            ctrl.Width = ctrl.Width + layoutContainerSize.Width - screensContainer.Width;
            ctrl.Height = ctrl.Height + layoutContainerSize.Height - screensContainer.Height;
            break;
          }
        }

        // Each saved screen is matched by index; the first index with no panel drops the saved
        // layout for the default one.
        var screens = screensContainer.Screens;
        var screenElements = layout.Elements("Screen");
        foreach (XElement screenElement in screenElements)
        {
          var screenIndex = int.Parse(screenElement.Attribute("Index").Value);
          bool isVisible = bool.Parse(screenElement.Attribute("IsVisible").Value);
          Rectangle rect = (Rectangle)rectangleConverter.ConvertFromString(screenElement.Attribute("Rect").Value);
          var screen = screens.Where(b => b.Index == screenIndex).FirstOrDefault();
          if (screen != null)
          {
            screen.Visible = isVisible;
            screen.Size = rect.Size;
            screen.Location = rect.Location;
          }
          else
          {
            InitializeLayout();
            break;
          }
        }
      }
      else
      {
        // Used when the caller wants no saved layout or none exists for this file.
        InitializeLayout();
      }

      this.openedFileName = fileName;
      this.OnPropertyChanged("ScreenCaptions");
      this.OnPropertyChanged("ScreenVisibles");
      this.OnPropertyChanged("OpenedFileName");
      return true;
    }

    /// <summary>
    /// Restores every panel's default visibility and rectangle, scaled from nativeContainerSize to
    /// the current container. For a 1200x800 container and a native 1000x700 the factors are 1.2
    /// and about 1.143, so a default rectangle at 100,50 sized 400x300 moves to 120,57 at 480x342,
    /// the casts cutting off the fractions.
    /// </summary>
    public void InitializeLayout()
    {
      double scalingFactorW = (double)screensContainer.Width / (double)nativeContainerSize.Width;
      double scalingFactorH = (double)screensContainer.Height / (double)nativeContainerSize.Height;
      var screens = this.screensContainer.Screens;
      foreach (ScreenBounds s in screens)
      {
        s.Visible = s.DefaultVisible;
        s.Size = new Size((int)(s.DefaultRect.Width * scalingFactorW),
          (int)(s.DefaultRect.Height * scalingFactorH));
        s.Location = new Point((int)(s.DefaultRect.Left * scalingFactorW),
          (int)(s.DefaultRect.Top * scalingFactorH));
      }
    }

    #endregion

    #region プロパティ・メソッド

    public string OpenedFileName
    {
      get
      {
        return this.openedFileName;
      }
    }

    /// <summary>
    /// Duration, position and volume all belong to the main video; the other screens follow it
    /// through its events.
    /// </summary>
    public TimeSpan Duration
    {
      get
      {
        return mainVideoScreen.Duration;
      }
    }

    public TimeSpan CurrentPosition
    {
      get
      {
        return mainVideoScreen.CurrentPosition;
      }
      set
      {
        mainVideoScreen.CurrentPosition = value;
      }
    }

    public double Volume
    {
      get
      {
        return mainVideoScreen.Volume;
      }
      set
      {
        mainVideoScreen.Volume = value;
      }
    }

    /// <summary>
    /// True only while the main video's filter is running; paused and stopped both read as not
    /// playing.
    /// </summary>
    public bool IsPlaying
    {
      get
      {
        return mainVideoScreen.FilterState == TorraRex._FilterState.State_Running;
      }
    }

    /// <summary>
    /// Captions are listed in the container's Screens order.
    /// </summary>
    public List<string> ScreenCaptions
    {
      get
      {
        var result = new List<string>();
        foreach (ScreenBounds s in screensContainer.Screens)
        {
          result.Add(s.Caption);
        }
        return result;
      }
    }

    /// <summary>
    /// Keyed by caption, so Dictionary.Add needs every caption to be distinct, which ChangeCaption
    /// keeps by refusing one already in use.
    /// </summary>
    public Dictionary<string, bool> ScreenVisibles
    {
      get
      {
        var result = new Dictionary<string, bool>();
        foreach (ScreenBounds s in screensContainer.Screens)
        {
          result.Add(s.Caption, s.Visible);
        }
        return result;
      }
    }

    public void SwitchScreenVisible(string caption)
    {
      ScreenBounds b = screensContainer.Screens.Where(b2 => b2.Caption == caption).FirstOrDefault();
      if (b != null)
      {
        // The panel's VisibleChanged then republishes ScreenVisibles.
        b.Visible = !b.Visible;
      }
    }

    /// <summary>
    /// Only the main video is driven; its Played, Paused and Stopped events pass the command on to
    /// the sub videos.
    /// </summary>
    public void Play()
    {
      mainVideoScreen.Play();
    }

    public void Pause()
    {
      mainVideoScreen.Pause();
    }

    public void Stop()
    {
      mainVideoScreen.Stop();
    }

    /// <summary>
    /// Focus on the container lets its KeyDown reach screen_KeyDown, so Space toggles playback.
    /// </summary>
    public void SelectContainer()
    {
      this.screensContainer.Focus();
    }

    #endregion

    #region イベント

    /// <summary>
    /// Subtitles are not started here; they follow the main video's position instead.
    /// </summary>
    void mainVideoScreen_Played(object sender, EventArgs e)
    {
      foreach (SubVideoScreen s in subVideoScreens)
      {
        s.Play();
      }
      this.OnPropertyChanged("IsPlaying");
    }

    void mainVideoScreen_Paused(object sender, EventArgs e)
    {
      foreach (SubVideoScreen s in this.subVideoScreens)
      {
        s.Pause();
      }
      this.OnPropertyChanged("IsPlaying");
    }

    void mainVideoScreen_Stopped(object sender, EventArgs e)
    {
      foreach (SubVideoScreen s in this.subVideoScreens)
      {
        s.Stop();
      }
      this.OnPropertyChanged("IsPlaying");
    }

    /// <summary>
    /// On a position change, such as a seek, every sub video and subtitle is set from the main
    /// video's position through its OffsettedCurrentPosition.
    /// </summary>
    void mainVideoScreen_CurrentPositionChanged(object sender, EventArgs e)
    {
      TimeSpan currentPosition = mainVideoScreen.CurrentPosition;
      foreach (SubVideoScreen s in subVideoScreens)
      {
        s.OffsettedCurrentPosition = currentPosition;
      }
      foreach (SubtitleScreen s in subtitleScreens)
      {
        s.OffsettedCurrentPosition = currentPosition;
      }
      this.OnPropertyChanged("CurrentPosition");
    }

    /// <summary>
    /// On a regular position update sub videos are only given the position through
    /// CheckBeMinusCurrentPosition, while subtitles are set the same way as on a change.
    /// </summary>
    void mainVideoScreen_CurrentPositionUpdated(object sender, EventArgs e)
    {
      TimeSpan currentPosition = mainVideoScreen.CurrentPosition;
      foreach (SubVideoScreen s in subVideoScreens)
      {
        s.CheckBeMinusCurrentPosition(currentPosition);
      }
      foreach (SubtitleScreen s in subtitleScreens)
      {
        s.OffsettedCurrentPosition = currentPosition;
      }
      this.OnPropertyChanged("CurrentPosition");
    }

    #endregion
  }
}
