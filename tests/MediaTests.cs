/*
 * Each test opens or builds a project on a fresh Host container, drives it through MainModel or
 * MainViewModel, and checks panel bounds, screen positions and graph states. Project writes a
 * plain XML project whose native container is 1600x1200, so opening it on the host halves every
 * rectangle. Dialogs are answered with Ui.Answer before the call that shows them. Dispose frees
 * whichever of the model and the view model a test made, then the host.
 */
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Xml;
using System.Xml.Linq;
using System.Windows.Forms;
using Xunit;

namespace MultiLang.Tests
{
    /// <summary>
    /// What the player and the editor do, through MainModel and MainViewModel over a shown
    /// container, with the DirectShow stand-in behind the video screens.
    /// </summary>
    public class MediaTests : IDisposable
    {
        /// <summary>
        /// The values Ui.State returns for a video's graph state.
        /// </summary>
        const int Stopped = 0, Paused = 1, Running = 2;

        readonly Host host = new Host();
        /// <summary>
        /// Null until a test makes one; Dispose frees only what exists.
        /// </summary>
        MainModel model;
        MainViewModel viewModel;

        public void Dispose()
        {
            if (this.model != null)
            {
                this.model.Dispose();
            }
            if (this.viewModel != null)
            {
                this.viewModel.DisposeCommand.Execute();
            }
            this.host.Dispose();
        }

        /// <summary>
        /// A plain project saved from a container twice the size of the host's.
        /// </summary>
        static string Project(string name)
        {
            var path = Ui.Temp(name);
            // The rects are in the 1600x1200 native space, so the subtitle's 0,900,1600,300 opens
            // at 0,450,800,150. The extra video starts hidden, with a 1 s offset, and the subtitle
            // has none.
            new XDocument(new XElement("Oxm", new XAttribute("NativeContainerSize", "1600,1200"),
                new XElement("MainVideo", new XAttribute("Caption", "Main"), new XAttribute("Url", Ui.Url("main.mp4")),
                    new XAttribute("IsVisible", "True"), new XAttribute("Rect", "0,0,800,450")),
                new XElement("Video", new XAttribute("Caption", "Video"), new XAttribute("Url", Ui.Url("sub.mp4")),
                    new XAttribute("IsVisible", "False"), new XAttribute("Rect", "800,0,800,600"), new XAttribute("Offset", "0:00:01")),
                new XElement("Subtitle", new XAttribute("Caption", "Subtitle"), new XAttribute("Url", Ui.Url("subtitles.xml")),
                    new XAttribute("IsVisible", "True"), new XAttribute("Rect", "0,900,1600,300"), new XAttribute("Offset", "0:00:00")))).Save(path);
            return path;
        }

        MainModel Open(string name)
        {
            this.model = new MainModel(this.host.Container);
            // Passes false; the layout test passes true and gets a layout kept from an earlier
            // session back.
            Assert.True(this.model.OpenOxm(Project(name), false));
            return this.model;
        }

        [Fact]
        public void OpenPlacesEveryScreenAtItsScaledDefault()
        {
            var model = this.Open("open.oxm");

            Assert.Equal(new[] { "Main", "Video", "Subtitle" }, model.ScreenCaptions);
            Assert.False(model.ScreenVisibles["Video"]);
            // The duration is the main video's, 4 s.
            Assert.Equal(TimeSpan.FromSeconds(4), model.Duration);
            Assert.Equal(new Rectangle(0, 0, 400, 225), this.host.Panel("Main").Bounds);
            Assert.Equal(new Rectangle(0, 450, 800, 150), this.host.Panel("Subtitle").Bounds);
            // The project's Offset of 0:00:01 reaches the screen as its TimeOffset.
            Assert.Equal(TimeSpan.FromSeconds(1), this.host.Screen<SubVideoScreen>("Video").TimeOffset);
        }

        [Fact]
        public void SpacePlaysAndPausesEveryScreenAndReturnGoesBackToTheStart()
        {
            var model = this.Open("play.oxm");
            var video = this.host.Screen<SubVideoScreen>("Video");
            var subtitle = this.host.Screen<SubtitleScreen>("Subtitle");

            this.host.Container.Press(Keys.Space);
            Assert.True(model.IsPlaying);
            // Ui.Until waits up to the given seconds for the condition and tells whether it held.
            Assert.True(Ui.Until(() => model.CurrentPosition > TimeSpan.FromSeconds(0.5), 3));
            // The extra video waits at its start until the main video reaches its offset.
            Assert.NotEqual(Running, Ui.State(video));
            // At about 0.5 s of main time the video, offset by 1 s, still sits at zero, and the
            // subtitle shows its first page.
            Assert.Equal(TimeSpan.Zero, video.CurrentPosition);
            Assert.Equal("one", Ui.PageText(subtitle));

            // Once main passes 1 s the video runs and the subtitle moves on to its second page.
            Assert.True(Ui.Until(() => Ui.State(video) == Running, 3));
            Assert.Equal("two", Ui.PageText(subtitle));
            // Seeks before its start and past it again while playing make it wait, then go on.
            model.CurrentPosition = TimeSpan.FromSeconds(0.5);
            // 0.5 s lies before the video's 1 s start, so it pauses there; 2 s lies past it, so it
            // runs again.
            Assert.Equal(Paused, Ui.State(video));
            model.CurrentPosition = TimeSpan.FromSeconds(2);
            Assert.Equal(Running, Ui.State(video));

            this.host.Container.Press(Keys.Space);
            Assert.False(model.IsPlaying);
            Assert.Equal(Paused, Ui.State(video));
            var paused = model.CurrentPosition;
            // A condition that never holds makes this a plain 0.2 s wait, long enough to see the
            // position stand still while paused.
            Ui.Until(() => false, 0.2);
            Assert.Equal(paused, model.CurrentPosition);

            model.CurrentPosition = TimeSpan.Zero;
            Assert.Equal(TimeSpan.Zero, model.CurrentPosition);
            Assert.Equal(TimeSpan.Zero, video.CurrentPosition);
            Assert.Equal("one", Ui.PageText(subtitle));

            // A seek past its start while paused leaves the waiting extra video paused till play.
            model.CurrentPosition = TimeSpan.FromSeconds(2);
            Assert.Equal(Paused, Ui.State(video));
            // Main at 2 s minus the 1 s offset puts the video at 1 s, yet it stays paused until
            // Space plays every screen.
            Assert.Equal(TimeSpan.FromSeconds(1), video.CurrentPosition);
            this.host.Container.Press(Keys.Space);
            Assert.Equal(Running, Ui.State(video));
        }

        [Fact]
        public void TheEndOfTheMainVideoStopsPlayback()
        {
            var model = this.Open("end.oxm");
            var video = this.host.Screen<SubVideoScreen>("Video");
            video.TimeOffset = TimeSpan.FromSeconds(-1);
            // Starting 0.3 s before the 4 s end lets the end arrive well within the 3 s wait
            // below.
            model.CurrentPosition = model.Duration - TimeSpan.FromSeconds(0.3);
            model.Play();

            Assert.True(Ui.Until(() => !model.IsPlaying, 3));
            // At the end the position goes back to zero and the extra video is stopped, not
            // paused.
            Assert.Equal(TimeSpan.Zero, model.CurrentPosition);
            Assert.Equal(Stopped, Ui.State(video));
            // Return to start puts the extra video ahead of its own start, still stopped.
            model.CurrentPosition = TimeSpan.Zero;
            Assert.Equal(Stopped, Ui.State(video));
        }

        /// <summary>
        /// Sets a screen's offset in whole seconds, with its sign, through TimeOffsetForm, as the
        /// editor does.
        /// </summary>
        void Shift(string caption, int seconds)
        {
            Ui.Answer<TimeOffsetForm>(f =>
            {
                // The dialog takes the magnitude in the seconds box and the sign from a radio
                // button, so -2 becomes 2 with minus checked.
                Ui.Find<NumericUpDown>(f, "newSecondsNumericUpDown").Value = Math.Abs(seconds);
                Ui.Find<RadioButton>(f, seconds < 0 ? "newMinusRadioButton" : "newPlusRadioButton").Checked = true;
                Ui.Find<Button>(f, "okButton").PerformClick();
            });
            // ChangeTimeOffset shows the dialog answered above and applies its result to the named
            // screen.
            this.model.ChangeTimeOffset(caption);
        }

        [Fact]
        public void AChangedOffsetKeepsTheScreenInStepWithTheMainVideo()
        {
            var model = this.Open("offset.oxm");
            var video = this.host.Screen<SubVideoScreen>("Video");
            var subtitle = this.host.Screen<SubtitleScreen>("Subtitle");
            this.Shift("Subtitle", 1);
            // With the subtitle at +1 s, main moves to 3 s before the two offsets change below.
            model.CurrentPosition = TimeSpan.FromSeconds(3);

            this.Shift("Video", 2);
            this.Shift("Subtitle", 2);
            // Each new offset re-seeks its screen against the current main position: 3 s - 2 s = 1
            // s for both, and the video waits since nothing plays.
            Assert.Equal(TimeSpan.FromSeconds(1), video.CurrentPosition);
            Assert.NotEqual(Running, Ui.State(video));
            Assert.Equal(TimeSpan.FromSeconds(1), subtitle.CurrentPosition);
        }

        [Fact]
        public void SaveAsWritesAnEncryptedProjectThatOpensToTheSameScreens()
        {
            var model = this.Open("save.oxm");
            // Set on the screen itself rather than through the dialog, so saving must read offsets
            // from the screens.
            this.host.Screen<SubtitleScreen>("Subtitle").TimeOffset = TimeSpan.FromMilliseconds(-1500);
            var saved = Ui.Temp("saved.oxm");
            model.SaveOxm(saved);

            // The saved file does not load as XML, yet OpenOxm reads it back with every caption
            // and offset.
            Assert.ThrowsAny<XmlException>(() => XDocument.Load(saved));
            Assert.True(model.OpenOxm(saved, false));
            Assert.Equal(new[] { "Main", "Video", "Subtitle" }, model.ScreenCaptions);
            Assert.Equal(TimeSpan.FromSeconds(1), this.host.Screen<SubVideoScreen>("Video").TimeOffset);
            Assert.Equal(TimeSpan.FromMilliseconds(-1500), this.host.Screen<SubtitleScreen>("Subtitle").TimeOffset);
        }

        [Fact]
        public void ExitKeepsTheLayoutForTheNextOpenUntilItIsReset()
        {
            var project = Project("layout.oxm");
            this.model = new MainModel(this.host.Container);
            // true: a layout kept from an earlier session is applied on open, and the moved panel
            // and hidden subtitle below become that layout.
            this.model.OpenOxm(project, true);
            this.host.Panel("Main").Location = new Point(30, 40);
            this.model.SwitchScreenVisible("Subtitle");

            // Opening another project whose download is cancelled keeps this layout all the same.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var stalled = Ui.Temp("stalled.oxm");
            new XDocument(new XElement("Oxm", new XAttribute("NativeContainerSize", "800,600"), new XElement("MainVideo",
                new XAttribute("Url", "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port + "/main.mp4")))).Save(stalled);
            Ui.Answer<DownloadProgressForm>(f => Ui.Find<Button>(f, "cancelButton").PerformClick());
            // A cancelled download makes OpenOxm return false without touching the open project's
            // layout.
            Assert.False(this.model.OpenOxm(stalled, true));
            listener.Stop();

            this.model.Dispose();
            // After Dispose, the temp folder under local application data holds no files.
            var temp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "QUADENO", "oxmtmp");
            Assert.Empty(Directory.GetFiles(temp));

            this.model = new MainModel(this.host.Container);
            // Reopening with true brings back the moved panel and the hidden subtitle kept when
            // the model was disposed.
            this.model.OpenOxm(project, true);
            Assert.Equal(new Point(30, 40), this.host.Panel("Main").Location);
            Assert.False(this.model.ScreenVisibles["Subtitle"]);

            // InitializeLayout drops the kept layout and goes back to the project's own rects and
            // visibility.
            this.model.InitializeLayout();
            Assert.Equal(new Point(0, 0), this.host.Panel("Main").Location);
            Assert.True(this.model.ScreenVisibles["Subtitle"]);

            // A new project saves its videos before its subtitles, whatever order they came in.
            this.model.CreateNew(Ui.Url("main.mp4"), "Main");
            this.model.AddSubtitle(Ui.Url("subtitles.xml"), "Subtitle");
            this.model.AddVideo(Ui.Url("sub.mp4"), "Video");
            // The subtitle was added before the video, yet after save and reopen its moved
            // location still lands on the subtitle panel.
            this.host.Panel("Subtitle").Location = new Point(30, 40);
            var saved = Ui.Temp("reordered.oxm");
            this.model.SaveOxm(saved);
            this.model.OpenOxm(saved, true);
            Assert.Equal(new Point(30, 40), this.host.Panel("Subtitle").Location);
        }

        [Fact]
        public void RemovedRenamedAndShiftedScreensAreSavedSo()
        {
            var model = this.Open("edit.oxm");
            // Only Main and Video remain; the loop first tries to rename Video to Main, which is
            // refused, then to Extra, which is taken.
            model.RemoveScreen("Subtitle");
            // A caption that another screen has is not taken.
            foreach (var caption in new[] { "Main", "Extra" })
            {
                Ui.Answer<CaptionForm>(f =>
                {
                    Ui.Find<TextBox>(f, "captionTextBox").Text = caption;
                    Ui.Find<Button>(f, "okButton").PerformClick();
                });
                model.ChangeCaption("Video");
            }
            this.Shift("Extra", -2);
            // The offset is read back from the screen now known as Extra.
            Assert.Equal(TimeSpan.FromSeconds(-2), this.host.Screen<SubVideoScreen>("Extra").TimeOffset);

            var saved = Ui.Temp("edited.oxm");
            model.SaveOxm(saved);
            model.OpenOxm(saved, false);
            Assert.Equal(new[] { "Main", "Extra" }, model.ScreenCaptions);
            // The removal, the rename and the -2 s offset all survive a save and reopen.
            Assert.Equal(TimeSpan.FromSeconds(-2), this.host.Screen<SubVideoScreen>("Extra").TimeOffset);
        }

        [Fact]
        public void KeepAwakeReachesTheSystemCalls()
        {
            // Prevent sets the thread's execution state; the call below reaches the same private
            // method through reflection.
            SleepPreventer.Prevent();
            // Each call answers with the state set before it, so this one tells the last Prevent set.
            var set = typeof(SleepPreventer).GetMethod("SetThreadExecutionState", BindingFlags.NonPublic | BindingFlags.Static);
            // Builds the enum argument from the raw value by the parameter's own type, since that
            // type is not public.
            var continuous = Enum.ToObject(set.GetParameters()[0].ParameterType, 0x80000000u);
            Assert.Equal(2u, Convert.ToUInt32(set.Invoke(null, new[] { continuous })));
        }

        [Fact]
        public void VersionInformationShowsInItsOwnBox()
        {
            this.viewModel = new MainViewModel(this.host.Container, true);
            var shown = false;
            // Answers the form carrying this title by recording that it appeared and closing it,
            // so the command returns.
            Ui.Answer<Form>("バージョン情報", f =>
            {
                shown = true;
                f.Close();
            });
            this.viewModel.ShowVersionInfoCommand.Execute();
            Assert.True(shown);
        }

        /// <summary>
        /// Makes a new project from main.mp4, on a view model made the first time.
        /// </summary>
        MainViewModel NewProject()
        {
            // Made only once, so a second NewProject keeps the view model's volume and mute.
            if (this.viewModel == null)
            {
                this.viewModel = new MainViewModel(this.host.Container, true);
            }
            // Fills the add-screen dialog with main.mp4 and the caption Main when CreateNewCommand
            // shows it.
            Ui.Answer<AddScreenForm>(f => Ui.Fill(f, Ui.Url("main.mp4"), "Main"));
            this.viewModel.CreateNewCommand.Execute();
            return this.viewModel;
        }

        [Fact]
        public void NewProjectTakesAVideoAndASubtitleSizedFromTheMainVideo()
        {
            var viewModel = this.NewProject();
            Assert.True(viewModel.IsOpened);
            Assert.Equal(TimeSpan.FromSeconds(4), viewModel.Duration);
            Ui.Answer<AddScreenForm>(f => Ui.Fill(f, Ui.Url("sub.mp4"), "Video"));
            viewModel.AddVideoScreenCommand.Execute();
            Ui.Answer<AddScreenForm>(f => Ui.Fill(f, Ui.Url("subtitles.xml"), "Subtitle"));
            viewModel.AddSubtitleScreenCommand.Execute();
            // Reset layout puts each panel back where it was made, in the container as it is.
            viewModel.InitializeLayoutCommand.Execute();

            Assert.Equal(new[] { "Main", "Video", "Subtitle" }, viewModel.ScreenCaptions);
            var grip = ScreenBounds.GripWidth;
            // The main panel holds the main video's 160x90 frame plus GripWidth each way, centred
            // in the 800x600 container: x = (800 - 160 - grip) / 2.
            Assert.Equal(new Rectangle((800 - 160 - grip) / 2, (600 - 90 - grip) / 2, 160 + grip, 90 + grip), this.host.Panel("Main").Bounds);
            Assert.Equal(new Size(48 + grip, 36 + grip), this.host.Panel("Video").Size);
            // The subtitle panel takes the main panel's width and 3/16 of it as height; with a
            // grip of 4 that would be 164 by 164 * 3 / 16 = 30, by integer division.
            Assert.Equal(new Size(160 + grip, (160 + grip) * 3 / 16), this.host.Panel("Subtitle").Size);
        }

        [Fact]
        public void DraggingTheSeekSliderPausesPlaybackSeeksAndPlaysOn()
        {
            var viewModel = this.NewProject();
            viewModel.PlayCommand.Execute();

            // Starting a slider drag pauses; setting the slider seeks the main video; ending the
            // drag resumes because playback was on before.
            viewModel.IsDraggingSeekSlider = true;
            Assert.False(viewModel.IsPlaying);
            viewModel.SeekSliderCurrentPosition = TimeSpan.FromSeconds(2);
            Assert.Equal(TimeSpan.FromSeconds(2), this.host.Screen<MainVideoScreen>("Main").CurrentPosition);
            viewModel.IsDraggingSeekSlider = false;
            Assert.True(viewModel.IsPlaying);
        }

        [Fact]
        public void VolumeAndMuteReachTheMainVideo()
        {
            var viewModel = this.NewProject();
            var main = this.host.Screen<MainVideoScreen>("Main");

            viewModel.Volume = 0.5;
            // Compared to two decimal places.
            Assert.Equal(0.5, main.Volume, 2);
            viewModel.MuteCommand.Execute();
            Assert.Equal(0, main.Volume, 4);
            // A new project's graph takes the volume and the mute the control bar holds.
            this.NewProject();
            Assert.Equal(0, main.Volume, 4);
            viewModel.MuteCommand.Execute();
            Assert.Equal(0.5, main.Volume, 2);
        }
    }
}
