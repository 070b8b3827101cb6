using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace MultiLang.Example
{
    /// <summary>
    /// The library's editing calls in one run, each with its real dialog: a new project, a video,
    /// a subtitle, the subtitle's time offset, save as, then play.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "MultiLang example", ClientSize = new Size(800, 600) };
            var container = new ScreensContainer { Dock = DockStyle.Fill };
            form.Controls.Add(container);
            var viewModel = new MainViewModel(container, false);

            form.Shown += (sender, e) =>
            {
                viewModel.CreateNewCommand.Execute();
                // A project needs its main video before anything can be added to it.
                if (!viewModel.IsOpened)
                {
                    return;
                }
                viewModel.AddVideoScreenCommand.Execute();
                viewModel.AddSubtitleScreenCommand.Execute();
                viewModel.ChangeTimeOffset(viewModel.ScreenCaptions.Last());
                viewModel.SaveAsCommand.Execute();
                viewModel.PlayCommand.Execute();
            };
            form.FormClosing += (sender, e) => viewModel.DisposeCommand.Execute();
            Application.Run(form);
        }
    }
}
