/*
 * Lays out one subtitle line as a horizontal run of inlines. MeasureSize sums the inline widths
 * and takes the tallest height. Draw places each inline at an X position advanced by the same
 * per-inline widths, so measuring and drawing stay aligned.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MultiLang
{
    public class SubtitleLine
    {
        public List<SubtitleInlineBase> Inlines
        {
            get { return this.inlines; }
            set { this.inlines = value; }
        }
        private List<SubtitleInlineBase> inlines = new List<SubtitleInlineBase>();

        public SizeF MeasureSize(Graphics graphics, FontFamily fontFamily, float fontSize)
        {
            SizeF size = SizeF.Empty;
            SizeF inlineSize;
            foreach (var inline in this.Inlines)
            {
                inlineSize = inline.MeasureSize(graphics, fontFamily, fontSize);
                size.Width += inlineSize.Width;
                // E.g. inlines of 30×20 and 50×24 measure 80×24.
                size.Height = Math.Max(size.Height, inlineSize.Height);
            }
            return size;
        }

        public void Draw(Graphics graphics, FontFamily fontFamily, float fontSize, PointF point, bool isTopLine)
        {
            // The top line is pushed down by the tallest ruby text, drawn at half size, so the ruby
            // fits above it; a line with no inlines isn't pushed.
            if (isTopLine)
            {
                // DefaultIfEmpty supplies one null element so Max doesn't throw on an empty list;
                // the as-cast maps that null to 0.
                point.Y += this.Inlines.DefaultIfEmpty().Max((inline) =>
                {
                    var rubySpan = inline as SubtitleRubySpan;
                    if (rubySpan == null)
                    {
                        return 0f;
                    }
                    return rubySpan.MeasureRubySize(graphics, fontFamily, fontSize / 2).Height;
                });
            }

            foreach (var inline in this.Inlines)
            {
                inline.Draw(graphics, fontFamily, fontSize, point, isTopLine);
                // Each inline is measured again after drawing to find where the next one starts.
                point.X += inline.MeasureSize(graphics, fontFamily, fontSize).Width;
            }
        }
    }
}
