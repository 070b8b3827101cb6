/*
 * Shows timed subtitle pages read from an XML file, drawing the page whose time range covers the
 * current position straight onto the control in large centred text. Setting CurrentPosition,
 * directly or through the offset properties, redraws only when the covering page changes, and
 * painting forces a full redraw. The font size is refitted on each size change, so the largest
 * page fills at most 90% of the control in each direction.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using TorraRex;

namespace MultiLang
{
    public class SubtitleScreen : ScreenBase
    {
        FontFamily fontFamily = SystemFonts.DefaultFont.FontFamily;
        float fontSize = 72;

        TimeSpan currentPosition = TimeSpan.Zero;
        TimeSpan timeOffset = TimeSpan.Zero;

        public void Open(string fileName, string url, TimeSpan timeOffset)
        {
            this.pages = new List<SubtitlePage>();

            // Each SubEvent needs non-empty Text, plus Start and End seconds that parse in the
            // current culture with Start < End. Any other entry is dropped, so Start 2 with End 2
            // gives no page.
            XDocument doc = XDocument.Load(fileName, LoadOptions.PreserveWhitespace);
            foreach (var item in doc.Descendants("SubEvent"))
            {
                string text = (string)item.Element("Text");
                double start, end;
                if (!String.IsNullOrEmpty(text) && double.TryParse((string)item.Element("Start"), out start) && double.TryParse((string)item.Element("End"), out end) && start < end)
                {
                    SubtitlePage page = new SubtitlePage(text, TimeSpan.FromSeconds(start), TimeSpan.FromSeconds(end));
                    pages.Add(page);
                }
            }

            // Set after the new pages are loaded, so the redraw its setter triggers searches them.
            this.TimeOffset = timeOffset;

            this.openedFileName = fileName;
            this.openedUrl = url;
        }
        public override void Close()
        {

        }
        public TimeSpan CurrentPosition
        {
            get { return this.currentPosition; }
            set
            {
                this.currentPosition = value;
                this.UpdateSubtitle();
            }
        }
        /// <summary>
        /// Setting the offset keeps OffsettedCurrentPosition, the main position, as it is and
        /// redraws.
        /// </summary>
        public TimeSpan TimeOffset
        {
            get { return this.timeOffset; }
            set
            {
                // With CurrentPosition 10 s and an offset of 2 s, the kept value is 12 s; a new
                // offset of 5 s then moves CurrentPosition to 7 s.
                var offsettedCurrentPosition = OffsettedCurrentPosition;
                this.timeOffset = value;
                this.OffsettedCurrentPosition = offsettedCurrentPosition;
            }
        }
        public TimeSpan OffsettedCurrentPosition
        {
            get
            {
                return CurrentPosition + TimeOffset;
            }
            set
            {
                CurrentPosition = value - TimeOffset;
            }
        }

        List<SubtitlePage> pages = new List<SubtitlePage>();
        SubtitlePage viewingPage;
        void UpdateSubtitle()
        {
            if (!this.Visible || this.Width <= 0 || this.Height <= 0) return;

            // ViewEnd is exclusive, so a page is gone at exactly its ViewEnd. If ranges overlap,
            // the earliest page in file order wins.
            var q = from p in pages
                    where p.ViewStart <= CurrentPosition && p.ViewEnd > CurrentPosition
                    select p;
            SubtitlePage viewPage = q.FirstOrDefault();
            if (viewPage != viewingPage)
            {
                using (var g = CreateGraphics())
                {
                    // The whole area is cleared first, so moving to no page leaves the control
                    // black.
                    g.Clear(Color.Black);
                    if (viewPage != null)
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.InterpolationMode = InterpolationMode.High;
                        g.CompositingMode = CompositingMode.SourceOver;
                        g.CompositingQuality = CompositingQuality.HighQuality;
                        g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                        g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

                        var pageSize = viewPage.MeasureSize(g, fontFamily, fontSize);
                        // Centres the page inside the middle 90% box: width 1000 and page width
                        // 600 give x = 50 + (900 - 600) / 2 = 200.
                        var pt = new PointF(this.Width * 0.05f + (this.Width * 0.9f - pageSize.Width) / 2, this.Height * 0.05f + (this.Height * 0.9f - pageSize.Height) / 2);
                        viewPage.Draw(g, fontFamily, fontSize, pt);

                    }
                }
                viewingPage = viewPage;
            }
        }
        void UpdateFontSize()
        {
            if (this.Width <= 0 || this.Height <= 0) return;
            if (pages == null || pages.Count == 0) return;

            // A line whose inlines include ruby with children counts 1.5 lines, making room for
            // the ruby text, and an empty line counts 1; the page with the largest sum sets the
            // first guess.
            var maxLineCount = pages.Max(page => page.Lines.Sum(line=> line.Inlines.DefaultIfEmpty().Max(inline=> (inline as SubtitleRubySpan) != null && ((SubtitleRubySpan) inline).RubyChildren.Count > 0 ? 1.5f : 1f)));

            // First guess: a height of 500 and a largest count of 2.5 lines give 500 * 0.9 / 2.5 =
            // 180.
            float fontSize = this.Height * 0.9f / maxLineCount;
            SizeF maxSizeF = SizeF.Empty;
            using (var g = this.CreateGraphics())
            {
                foreach (var page in pages)
                {
                    var sizeF = page.MeasureSize(g, fontFamily, fontSize);
                    maxSizeF.Width = Math.Max(maxSizeF.Width, sizeF.Width);
                    maxSizeF.Height = Math.Max(maxSizeF.Height, sizeF.Height);
                }
                g.Dispose();
            }
            // The width and height maxima may come from different pages. The smaller ratio scales
            // the font, treating measured size as proportional to font size. Width 1000 with
            // widest page 1200 and height 500 with tallest page 400 give min(0.75, 1.125) = 0.75,
            // so 180 becomes 135.
            float ratio = Math.Min(this.Width * 0.9f / maxSizeF.Width, this.Height * 0.9f / maxSizeF.Height);
            this.fontSize = fontSize * ratio;

            this.Invalidate();
        }

        #region event

        protected override void OnSizeChanged(EventArgs e)
        {
            this.UpdateFontSize();
            base.OnSizeChanged(e);
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Painting may have wiped the drawn text, so the cached page is forgotten, which makes
            // UpdateSubtitle redraw even when the page hasn't changed.
            this.viewingPage = null;
            this.UpdateSubtitle();
        }

        #endregion
    }
}
