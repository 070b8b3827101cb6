/*
 * Drives the editor's dialogs directly, finding their controls by name: the OK rules of the
 * add-screen and caption dialogs, the sign handling of the offset dialog, and a download run to
 * completion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace MultiLang.Tests
{
    public class DialogTests
    {
        [Fact]
        public void OkWaitsForAnAbsoluteUrlAndANewNonEmptyCaption()
        {
            using (var form = new AddScreenForm(new List<string> { "Main" }))
            {
                var ok = Ui.Find<Button>(form, "okButton");
                var url = Ui.Find<TextBox>(form, "urlTextBox");
                var caption = Ui.Find<TextBox>(form, "captionTextBox");
                Assert.False(ok.Enabled);
                caption.Text = "Video";
                Assert.False(ok.Enabled);
                url.Text = "not a url";
                Assert.False(ok.Enabled);
                // OK needs both an absolute URL and a non-empty caption; the caption alone, or
                // with "not a url", kept it off.
                url.Text = Ui.Url("sub.mp4");
                Assert.True(ok.Enabled);
                // Main is in the list passed to the constructor, so a caption another screen
                // already has turns OK off again.
                caption.Text = "Main";
                Assert.False(ok.Enabled);
                caption.Text = "";
                Assert.False(ok.Enabled);
            }
            using (var form = new CaptionForm("Main"))
            {
                var ok = Ui.Find<Button>(form, "okButton");
                Assert.True(ok.Enabled);
                Ui.Find<TextBox>(form, "captionTextBox").Text = "";
                Assert.False(ok.Enabled);
            }
        }

        [Fact]
        public void TimeOffsetFormShowsTheOldOffsetAndBuildsTheNewOneWithItsSign()
        {
            using (var form = new TimeOffsetForm(TimeSpan.FromMilliseconds(-1500)))
            {
                Assert.True(Ui.Find<RadioButton>(form, "oldMinusRadioButton").Checked);
                // Before any edit, NewOffset equals the old offset, -1500 ms with its sign.
                Assert.Equal(TimeSpan.FromMilliseconds(-1500), form.NewOffset);

                Ui.Find<NumericUpDown>(form, "newMinutesNumericUpDown").Value = 2;
                Ui.Find<RadioButton>(form, "newPlusRadioButton").Checked = true;
                // The 2 minutes join the 1 s 500 ms already in the new fields, and plus flips the
                // sign: -1.5 s becomes new TimeSpan(0, 0, 2, 1, 500).
                Assert.Equal(new TimeSpan(0, 0, 2, 1, 500), form.NewOffset);
            }
        }

        [Fact]
        public void DownloadLandsEachUrlUnderItsNumberAndClosesWithOk()
        {
            var directory = Ui.Temp("download");
            Directory.CreateDirectory(directory);
            var urls = new List<Uri> { new Uri(Ui.Url("main.mp4")), new Uri(Ui.Url("subtitles.xml")) };

            // The third argument is the number the first file is saved under, and each later URL
            // takes the next number, so main.mp4 lands as 3 and subtitles.xml as 4.
            using (var form = new DownloadProgressForm(urls, directory, 3))
            {
                // ShowDialog returns only after the downloads end and the form closes itself with
                // OK.
                Assert.Equal(DialogResult.OK, form.ShowDialog());
            }
            Assert.Equal(File.ReadAllBytes(Ui.Data("main.mp4")), File.ReadAllBytes(Path.Combine(directory, "3")));
            Assert.Equal(File.ReadAllBytes(Ui.Data("subtitles.xml")), File.ReadAllBytes(Path.Combine(directory, "4")));
        }
    }
}
