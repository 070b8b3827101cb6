/*
 * Lays out a run of main text together with a ruby reading drawn above or below it. The main
 * pieces are measured and drawn side by side at the given font size, and the ruby pieces at half
 * that size. The ruby line sits above the main line when isTopLine is true and below it otherwise.
 * It is centred across the main text, with spare width spread between ruby pieces when the ruby is
 * narrower.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace MultiLang
{
    /// <summary>
    /// ルビ付き文字列
    /// </summary>
    public class SubtitleRubySpan : SubtitleInlineBase
    {
        // フィールド
        /// <summary>
        /// 本文の文字列
        /// </summary>
        List<SubtitleText> mainChildren = new List<SubtitleText>();
        /// <summary>
        /// ルビのふりがな文字列
        /// </summary>
        List<SubtitleText> rubyChildren = new List<SubtitleText>();
        // プロパティ
        /// <summary>
        /// 本文の文字列
        /// </summary>
        public List<SubtitleText> MainChildren
        {
            // プロパティ
            get
            {
                return mainChildren;
            }
            set
            {
                // The setter replaces the list object itself, so a caller still holding the old
                // list no longer affects this span.
                mainChildren = value;
            }
        }
        /// <summary>
        /// ルビのふりがな文字列
        /// </summary>
        public List<SubtitleText> RubyChildren
        {
            // プロパティ
            get
            {
                return rubyChildren;
            }
            set
            {
                rubyChildren = value;
            }
        }

        /// <summary>
        /// 描画に必要なサイズを計測する
        /// </summary>
        /// <param name="graphics">GDI+ の描画先</param>
        /// <param name="fontFamily">フォントファミリ</param>
        /// <param name="fontSize">フォントサイズ</param>
        /// <returns>描画に必要なサイズ (横はピクセル単位の幅、縦はフォント毎の領域の高さ)</returns>
        public override SizeF MeasureSize(Graphics graphics, FontFamily fontFamily, float fontSize)
        {
            // The full height is the main text height plus the height of the ruby line, drawn at
            // half size. The width is the main text width only.
            SizeF size = MeasureMainSize(graphics, fontFamily, fontSize);
            size.Height += MeasureRubySize(graphics, fontFamily, fontSize / 2).Height;
            return size;
        }

        /// <summary>
        /// 描画に必要なサイズを計測する (本文だけ)
        /// </summary>
        /// <param name="graphics">GDI+ の描画先</param>
        /// <param name="fontFamily">フォントファミリ</param>
        /// <param name="fontSize">フォントサイズ</param>
        /// <returns>描画に必要なサイズ (横はピクセル単位の幅、縦はフォント毎の領域の高さ)</returns>
        public SizeF MeasureMainSize(Graphics graphics, FontFamily fontFamily, float fontSize)
        {
            // The widths of the pieces add up and the height is that of the tallest piece, so no
            // pieces give 0x0. For example, pieces of 40x20 and 30x24 give 70x24.
            SizeF size = SizeF.Empty;
            SizeF textSize;
            foreach (SubtitleText text in MainChildren)
            {
                textSize = text.MeasureSize(graphics, fontFamily, fontSize);
                size.Width += textSize.Width;
                size.Height = Math.Max(size.Height, textSize.Height);
            }
            return size;
        }

        /// <summary>
        /// 描画に必要なサイズを計測する (ルビだけ)
        /// </summary>
        /// <param name="graphics">GDI+ の描画先</param>
        /// <param name="fontFamily">フォントファミリ</param>
        /// <param name="fontSize">フォントサイズ</param>
        /// <returns>描画に必要なサイズ (横はピクセル単位の幅、縦はフォント毎の領域の高さ)</returns>
        public SizeF MeasureRubySize(Graphics graphics, FontFamily fontFamily, float fontSize)
        {
            // Uses the same sum-and-max rule as MeasureMainSize. MeasureSize and Draw call it with
            // half the main font size.
            SizeF size = SizeF.Empty;
            SizeF textSize;
            foreach (SubtitleText text in RubyChildren)
            {
                textSize = text.MeasureSize(graphics, fontFamily, fontSize);
                size.Width += textSize.Width;
                size.Height = Math.Max(size.Height, textSize.Height);
            }
            return size;
        }

        /// <summary>
        /// Draws the main pieces left to right from point, then the ruby pieces from the same
        /// starting X. The ruby is shifted up by its own font height for a top line, or down by the
        /// main font height otherwise.
        /// </summary>
        public override void Draw(Graphics graphics, FontFamily fontFamily, float fontSize, PointF point, bool isTopLine)
        {
            // 描画の起点
            PointF p = point;

            // 本文を描画する
            foreach (SubtitleText text in MainChildren)
            {
                // 本文を描画する
                text.Draw(graphics, fontFamily, fontSize, p, isTopLine);

                // 次の位置
                p.X += text.MeasureSize(graphics, fontFamily, fontSize).Width;
            }

            // 描画の起点
            PointF rp = point;

            // ルビの文字サイズ
            float fontSizeRuby = fontSize / 2;

            // 本文とルビの文字の高さ
            float mainFontHeight;
            // Each font is created only to read its line height for this graphics target and is
            // disposed straight away.
            using (Font mainFont = CreateFont(fontFamily, fontSize))
            {
                mainFontHeight = mainFont.GetHeight(graphics);
            }
            float rubyFontHeight;
            using (Font rubyFont = CreateFont(fontFamily, fontSizeRuby))
            {
                rubyFontHeight = rubyFont.GetHeight(graphics);
            }

            // ルビの文字位置
            rp.Y += isTopLine ? -rubyFontHeight : mainFontHeight;

            // 本文とルビの間隔
            float xGapOfMainAndRuby = MeasureMainSize(graphics, fontFamily, fontSize).Width - MeasureRubySize(graphics, fontFamily, fontSizeRuby).Width;

            // 本文とルビの間隔が空いている場合
            float xGapOfEveryRubyChars = 0;
            // If the main text is wider, the spare width is divided by the ruby's total character
            // count. Half a share goes before the first piece and a full share after each piece;
            // for example, main 100 and ruby 60 over four one-character pieces give gaps of 10 and
            // a start at +5. Otherwise the ruby starts half its overflow to the left, so it
            // overhangs both ends equally: main 60 and ruby 80 start at -10.
            if (xGapOfMainAndRuby > 0)
            {
                // ルビの間隔を計算する
                xGapOfEveryRubyChars = xGapOfMainAndRuby / RubyChildren.Sum(t => t.Text.Length);

                // ルビの始点を真ん中にする
                rp.X += xGapOfEveryRubyChars / 2;
            }
            else
            {
                // ルビの始点を真ん中にする
                rp.X += xGapOfMainAndRuby / 2;
            }

            // ルビを描画する
            foreach (SubtitleText text in RubyChildren)
            {
                // ルビを描画する
                text.Draw(graphics, fontFamily, fontSizeRuby, rp, isTopLine);

                // 次の位置
                rp.X += text.MeasureSize(graphics, fontFamily, fontSizeRuby).Width + xGapOfEveryRubyChars;
            }
        }
    }
}
