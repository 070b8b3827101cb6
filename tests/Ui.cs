using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// Every test shares the settings file and the temp folder of MainModel, and one X display.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MultiLang.Tests
{
    /// <summary>
    /// What the tests need to drive WinForms under Xvfb: the data files, a message loop that runs
    /// until something happens, and answers to dialogs.
    /// </summary>
    static class Ui
    {
        public static string Data(string name)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name);
        }

        public static string Url(string name)
        {
            return new Uri(Data(name)).AbsoluteUri;
        }

        public static string Temp(string name)
        {
            var directory = Path.Combine(Path.GetTempPath(), "multilang-tests");
            Directory.CreateDirectory(directory);
            return Path.Combine(directory, name);
        }

        public static bool Until(Func<bool> condition, double seconds)
        {
            var end = DateTime.UtcNow.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.UtcNow > end)
                {
                    return false;
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        /// <summary>
        /// Answers the next dialog of type T, with that title if one is given, once it shows,
        /// from inside its modal loop.
        /// </summary>
        public static void Answer<T>(Action<T> answer) where T : Form
        {
            Answer<T>(null, answer);
        }

        public static void Answer<T>(string title, Action<T> answer) where T : Form
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible && (title == null || f.Text == title));
                if (form != null)
                {
                    timer.Dispose();
                    answer(form);
                }
            };
            timer.Start();
        }

        public static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// The first text of the page a subtitle screen shows, or null when it shows none.
        /// </summary>
        public static string PageText(SubtitleScreen screen)
        {
            var field = typeof(SubtitleScreen).GetField("viewingPage", BindingFlags.NonPublic | BindingFlags.Instance);
            var page = (SubtitlePage)field.GetValue(screen);
            return page == null ? null : ((SubtitleText)page.Lines[0].Inlines[0]).Text;
        }

        /// <summary>
        /// A video screen's graph state, 0 stopped, 1 paused, 2 running; its type is an embedded
        /// interop type, which no other assembly can name.
        /// </summary>
        public static int State(VideoScreenBase screen)
        {
            return Convert.ToInt32(typeof(VideoScreenBase).GetProperty("FilterState").GetValue(screen));
        }

        public static void Fill(Control form, string url, string caption)
        {
            Find<TextBox>(form, "urlTextBox").Text = url;
            Find<TextBox>(form, "captionTextBox").Text = caption;
            Find<Button>(form, "okButton").PerformClick();
        }
    }

    /// <summary>
    /// A container whose key and mouse handlers a test can call.
    /// </summary>
    class TestContainer : ScreensContainer
    {
        public void Press(Keys key)
        {
            this.OnKeyDown(new KeyEventArgs(key));
        }

        public void Hover(Point at)
        {
            this.OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, at.X, at.Y, 0));
        }

        public void Drag(Point from, Point to)
        {
            this.OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, from.X, from.Y, 0));
            this.OnMouseMove(new MouseEventArgs(MouseButtons.Left, 0, to.X, to.Y, 0));
            this.OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, to.X, to.Y, 0));
        }
    }

    /// <summary>
    /// A shown window of 800 x 600 filled by the container, as the player's form holds it.
    /// </summary>
    class Host : IDisposable
    {
        public readonly Form Form = new Form { ClientSize = new Size(800, 600) };
        public readonly TestContainer Container = new TestContainer { Dock = DockStyle.Fill };

        public Host()
        {
            this.Form.Controls.Add(this.Container);
            this.Form.Show();
        }

        public ScreenBounds Panel(string caption)
        {
            return this.Container.Screens.Single(b => b.Caption == caption);
        }

        public T Screen<T>(string caption) where T : ScreenBase
        {
            return (T)this.Panel(caption).Controls[0];
        }

        public void Dispose()
        {
            this.Form.Dispose();
        }
    }
}
