/*
 * Checks how tagged subtitle text is parsed into lines and styled inlines, and how SubtitleScreen
 * loads timed pages and shows the one under the current time. Page wraps tagged text in a
 * one-second page, and Texts flattens a line's inlines into their strings. The screen test reads
 * the private pages list by reflection and then moves the position, directly and through the time
 * offset, checking the shown text after each move.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Xunit;

namespace MultiLang.Tests
{
    public class SubtitleTests
    {
        static SubtitlePage Page(string taggedText)
        {
            return new SubtitlePage(taggedText, TimeSpan.Zero, TimeSpan.FromSeconds(1));
        }

        /// <summary>
        /// Cast fails on any inline that is not a SubtitleText, so this suits only lines made of
        /// plain text runs.
        /// </summary>
        static string[] Texts(SubtitleLine line)
        {
            return line.Inlines.Cast<SubtitleText>().Select(t => t.Text).ToArray();
        }

        [Fact]
        public void EscapesSplitLinesAndGiveTheirCharacters()
        {
            // \, gives a comma, \\ a backslash, \N starts a new line and \D becomes a dash drawn
            // 1.5 times as wide.
            var page = Page(@"a\,b\\c\Nd\De");

            Assert.Equal(2, page.Lines.Count);
            Assert.Equal(new[] { @"a,b\c" }, Texts(page.Lines[0]));
            Assert.Equal(new[] { "d", "―", "e" }, Texts(page.Lines[1]));
            Assert.Equal(1.5f, ((SubtitleText)page.Lines[1].Inlines[1]).Scale.Width);
        }

        [Fact]
        public void ItalicAndColourTagsStyleTheTextAfterThem()
        {
            var texts = Page(@"a{\i1}b{\c255}c{\c0xFF00FF00}d{\i0}e").Lines.Single().Inlines.Cast<SubtitleText>().ToArray();

            Assert.Equal(new[] { "a", "b", "c", "d", "e" }, texts.Select(t => t.Text));
            Assert.Equal(new[] { false, true, true, true, false }, texts.Select(t => t.IsItalic));
            // Untagged runs keep the default colour, whose ARGB is -1 (0xFFFFFFFF); a colour tag
            // lasts past {\i0}, so "e" keeps the last one.
            Assert.Equal(new[] { -1, -1, 255, unchecked((int)0xFF00FF00), unchecked((int)0xFF00FF00) }, texts.Select(t => t.Color.ToArgb()));
        }

        [Fact]
        public void RubyMarksMakeASpanAndFallBackWithoutRubyText()
        {
            // The second line's ruby marks have empty ruby text, so "本" comes out as a plain run,
            // not a span.
            var page = Page(@"x{\r1}漢字{\r2}かんじ{\r0}y\N{\r1}本{\r2}{\r0}");

            var inlines = page.Lines[0].Inlines;
            var span = (SubtitleRubySpan)inlines[1];
            Assert.Equal("漢字", span.MainChildren.Single().Text);
            Assert.Equal("かんじ", span.RubyChildren.Single().Text);
            Assert.True(span.RubyChildren.Single().IsRuby);
            Assert.False(span.MainChildren.Single().IsRuby);
            Assert.Equal("y", ((SubtitleText)inlines[2]).Text);
            Assert.False(((SubtitleText)inlines[2]).IsRuby);
            Assert.Equal(new[] { "本" }, Texts(page.Lines[1]));
        }

        [Fact]
        public void OpenKeepsTimedPagesAndShowsTheOneUnderTheOffsetPosition()
        {
            var screen = new SubtitleScreen { Size = new Size(320, 60) };
            screen.CurrentPosition = TimeSpan.FromSeconds(0.5);
            Assert.Null(Ui.PageText(screen));
            // Hidden, it has no window yet, so a fault of the resize below reaches this test.
            screen.Visible = false;
            screen.Open(Ui.Data("subtitles.xml"), Ui.Url("subtitles.xml"), TimeSpan.Zero);
            // Looked up by name, so renaming the private pages field breaks this test.
            var pages = (IList)typeof(SubtitleScreen).GetField("pages", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(screen);

            // Of eight entries, no text, an unreadable end, no end and no length are dropped.
            Assert.Equal(4, pages.Count);
            // The font size is fitted to every page, one that starts with an empty line as well.
            screen.Size = new Size(300, 60);
            screen.Visible = true;
            screen.CurrentPosition = TimeSpan.FromSeconds(0.5);
            Assert.Equal("one", Ui.PageText(screen));
            screen.CurrentPosition = TimeSpan.FromSeconds(1);
            Assert.Equal("two", Ui.PageText(screen));
            // No kept page covers 2.5 s, so nothing is shown.
            screen.CurrentPosition = TimeSpan.FromSeconds(2.5);
            Assert.Null(Ui.PageText(screen));

            screen.TimeOffset = TimeSpan.FromSeconds(3);
            // The position is the offsetted one minus TimeOffset: 6.5 − 3 = 3.5 s.
            screen.OffsettedCurrentPosition = TimeSpan.FromSeconds(6.5);
            Assert.Equal(TimeSpan.FromSeconds(3.5), screen.CurrentPosition);
            Assert.Equal("four", Ui.PageText(screen));
            // A page whose first line is empty draws too.
            screen.CurrentPosition = TimeSpan.FromSeconds(5.5);
        }
    }
}
