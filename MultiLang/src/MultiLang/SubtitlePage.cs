/*
 * Parses a tagged subtitle string into SubtitleLine objects, then measures and draws them as one
 * block shown between ViewStart and ViewEnd. SetTaggedText walks the text one position at a time,
 * turning escape sequences and brace tags into line breaks, literal characters, style changes and
 * ruby spans. Plain characters gather in a current SubtitleText run, and flushText places that run
 * once a style or structure change ends it. MeasureSize stacks the line sizes, and Draw paints the
 * lines top to bottom using the same per-line heights.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;

namespace MultiLang
{
  /// <summary>
  /// 字幕ページを表します。
  /// </summary>
  public class SubtitlePage
  {
    #region メンバ変数

    /// <summary>
    /// 行を格納します。
    /// </summary>
    private List<SubtitleLine> lines;

    /// <summary>
    /// 表示を開始する時間を格納します。
    /// </summary>
    private TimeSpan viewStart;

    /// <summary>
    /// 表示を終了した時間を格納します。
    /// </summary>
    private TimeSpan viewEnd;

    #endregion

    #region コンストラクタ

    /// <summary>
    /// SubtitlePageクラスの新しいインスタンスを初期化します。
    /// </summary>
    /// <param name="taggedText">テキストを指定します。</param>
    /// <param name="viewStart">表示を開始する時間を指定します。</param>
    /// <param name="viewEnd">表示を終了する時間を指定します。</param>
    public SubtitlePage(string taggedText, TimeSpan viewStart, TimeSpan viewEnd)
    {
      // Parsing happens in the constructor, so Lines is filled before any measure or draw call. A
      // null taggedText throws in the parsing loop.
      SetTaggedText(taggedText);
      this.viewStart = viewStart;
      this.viewEnd = viewEnd;
    }

    #endregion

    #region プロパティ
    /// <summary>
    /// 行付きのテキストを取得または設定します。
    /// </summary>
    public List<SubtitleLine> Lines
    {
      get { return this.lines; }
      set { this.lines = value; }
    }

    /// <summary>
    /// 表示を開始する時間を取得または設定します。
    /// </summary>
    public TimeSpan ViewStart
    {
      get { return this.viewStart; }
      set { this.viewStart = value; }
    }

    /// <summary>
    /// 表示を終了する時間を取得または設定します。
    /// </summary>
    public TimeSpan ViewEnd
    {
      get { return this.viewEnd; }
      set { this.viewEnd = value; }
    }
    #endregion

    #region メソッド
    /// <summary>
    /// タグ付きテキストを解析して行を設定します。
    /// </summary>
    /// <param name="taggedText">タグ付きテキストを指定します。</param>
    private void SetTaggedText(string taggedText)
    {
      // Recognised syntax: \N starts a new line and \D makes a wide dash, while \, and \\ give a
      // literal comma and backslash. {\i0} and {\i1} turn italic off and on, {\cN} sets the colour
      // as a decimal or 0x hex ARGB value, {\r0}, {\r1} and {\r2} set the ruby mode, and {\h0} and
      // {\h1} complete the list.
      var lnRegex = new Regex(@"\\N");
      var dashRegex = new Regex(@"\\D");
      var commaRegex = new Regex(@"\\,");
      var backSlashRegex = new Regex(@"\\\\");
      var fontItalicRegex = new Regex(@"\{\\i(0|1)\}");
      var fontColorRegex = new Regex(@"\{\\c(0x[0-9A-Fa-f]+|\-?[0-9]+)\}");
      var rubyRegex = new Regex(@"\{\\r(0|1|2)\}");
      var rubyAlignRegex = new Regex(@"\{\\h(0|1)\}");

      var lines = new List<SubtitleLine>();
      var line = new SubtitleLine();
      var rubySpan = new SubtitleRubySpan();
      var text = new SubtitleText(false, Color.White, false);
      // fontItalic and ruby hold the last tag values. fontColor -1 passed to Color.FromArgb has
      // all bits set, which is opaque white and matches the first run's Color.White. Ruby mode 0
      // puts runs straight on the line, 1 collects base text into rubySpan, and 2 collects the
      // annotation.
      var fontItalic = 0;
      var fontColor = -1;
      var ruby = 0;
      var index = 0;
      // flushText closes over text, line, rubySpan, ruby and the style variables, so it always
      // sees their latest values. It files the current run where the ruby mode says, drops an
      // empty run, and starts a new run in the current style.
      var flushText = new Action(() =>
        {
          if (!string.IsNullOrEmpty(text.Text))
          {
            switch (ruby)
            {
              case 1:
                rubySpan.MainChildren.Add(text);
                break;
              case 2:
                rubySpan.RubyChildren.Add(text);
                break;
              default:
                line.Inlines.Add(text);
                break;
            }
          }
          text = new SubtitleText(fontItalic > 0, Color.FromArgb(fontColor), ruby == 2);
        });

      // Each step tries every pattern from index but accepts only a match that starts exactly at
      // index, and the order of the else-if checks settles ties. For the input \\N, the \N pattern
      // first matches at index 1, so the backslash escape wins at index 0 and the result is the
      // text \N, not a line break.
      while (index < taggedText.Length)
      {
        var lnMatch = lnRegex.Match(taggedText, index);
        var dashMatch = dashRegex.Match(taggedText, index);
        var commaMatch = commaRegex.Match(taggedText, index);
        var backSlashMatch = backSlashRegex.Match(taggedText, index);
        var fontItalicMatch = fontItalicRegex.Match(taggedText, index);
        var fontColorMatch = fontColorRegex.Match(taggedText, index);
        var rubyMatch = rubyRegex.Match(taggedText, index);
        var rubyAlignMatch = rubyAlignRegex.Match(taggedText, index);

        if (lnMatch.Success && lnMatch.Index == index)
        {
          // A line break closes any open ruby span but keeps the ruby mode, so text after the
          // break still goes into a fresh span. In mode 1 the collected base text has no
          // annotation yet, so it goes onto the line as plain runs.
          flushText();
          switch (ruby)
          {
            case 1:
              if (rubySpan.MainChildren.Count > 0)
              {
                line.Inlines.AddRange(rubySpan.MainChildren);
              }
              rubySpan = new SubtitleRubySpan();
              break;
            case 2:
              if (rubySpan.MainChildren.Count > 0)
              {
                if (rubySpan.RubyChildren.Count > 0)
                {
                  line.Inlines.Add(rubySpan);
                }
                else
                {
                  line.Inlines.AddRange(rubySpan.MainChildren);
                }
              }
              rubySpan = new SubtitleRubySpan();
              break;
          }
          // A break always adds the line, even an empty one, so \N\N leaves a blank line between
          // its neighbours.
          lines.Add(line);
          line = new SubtitleLine();
          index += lnMatch.Length;
        }
        else if (dashMatch.Success && dashMatch.Index == index)
        {
          // The dash gets a run of its own, widened 1.5 times horizontally. The second flush emits
          // it and starts a new run at normal scale for the text that follows.
          flushText();
          text.Text = "―";
          text.Scale = new SizeF(text.Scale.Width * 1.5f, text.Scale.Height);
          flushText();
          index += dashMatch.Length;
        }
        else if (commaMatch.Success && commaMatch.Index == index)
        {
          // Commas and backslashes join the current run without a flush, so they keep its style.
          text.Text += ",";
          index += commaMatch.Length;
        }
        else if (backSlashMatch.Success && backSlashMatch.Index == index)
        {
          text.Text += @"\";
          index += backSlashMatch.Length;
        }
        else if (fontItalicMatch.Success && fontItalicMatch.Index == index)
        {
          // flushText built the next run with the old setting, so the new italic value is applied
          // to that run here. Colour and ruby below follow the same pattern.
          flushText();
          fontItalic = int.Parse(fontItalicMatch.Groups[1].Value);
          text.IsItalic = fontItalic > 0;
          index += fontItalicMatch.Length;
        }
        else if (fontColorMatch.Success && fontColorMatch.Index == index)
        {
          flushText();
          // A decimal value parses directly. Otherwise the text starts with 0x and the digits
          // after it are read as hexadecimal, so {\c0xFFFF0000} gives opaque red and {\c-16777216}
          // gives opaque black.
          if (!int.TryParse(fontColorMatch.Groups[1].Value, out fontColor))
          {
            fontColor = int.Parse(fontColorMatch.Groups[1].Value.Substring(2), System.Globalization.NumberStyles.HexNumber);
          }
          text.Color = Color.FromArgb(fontColor);
          index += fontColorMatch.Length;
        }
        else if (rubyMatch.Success && rubyMatch.Index == index)
        {
          flushText();
          ruby = int.Parse(rubyMatch.Groups[1].Value);
          text.IsRuby = ruby == 2;
          switch (ruby)
          {
            case 0:
              // When a span closes, base text with an annotation stays one ruby span and base text
              // alone becomes plain runs. An empty span is dropped.
              if (rubySpan.MainChildren.Count > 0)
              {
                if (rubySpan.RubyChildren.Count > 0)
                {
                  line.Inlines.Add(rubySpan);
                }
                else
                {
                  line.Inlines.AddRange(rubySpan.MainChildren);
                }
              }
              rubySpan = new SubtitleRubySpan();
              break;
            case 1:
              // Opening a span replaces rubySpan with an empty one, so the content of a span not
              // closed with {\r0} is not added to the line.
              rubySpan = new SubtitleRubySpan();
              break;
            case 2:
              if (!string.IsNullOrEmpty(text.Text))
              {
                rubySpan.MainChildren.Add(text);
              }
              break;
          }
          index += rubyMatch.Length;
        }
        else if (rubyAlignMatch.Success && rubyAlignMatch.Index == index)
        {
          int.Parse(rubyAlignMatch.Groups[1].Value);
          index += rubyAlignMatch.Length;
        }
        else
        {
          // Any other character, including a lone backslash or brace that matches no tag, is
          // copied one at a time into the current run.
          text.Text += taggedText.Substring(index, 1);
          index++;
        }
      }
      // After the loop the last run and any open span are placed as at {\r0}, and the last line is
      // kept only if it has content. So a trailing \N adds no empty line, "A\NB" gives two lines
      // and an empty string gives none.
      flushText();

      if (rubySpan.MainChildren.Count > 0)
      {
        if (rubySpan.RubyChildren.Count > 0)
        {
          line.Inlines.Add(rubySpan);
        }
        else
        {
          line.Inlines.AddRange(rubySpan.MainChildren);
        }
      }
      if (line.Inlines.Count > 0)
      {
        lines.Add(line);
      }
      this.Lines = lines;
    }

    public SizeF MeasureSize(Graphics graphics, FontFamily fontFamily, float fontSize)
    {
      // The block is as wide as its widest line and as tall as all its lines together; lines of
      // 100 x 20 and 80 x 24 give 100 x 44.
      var size = SizeF.Empty;
      foreach (var line in Lines)
      {
        var lineSize = line.MeasureSize(graphics, fontFamily, fontSize);
        size.Width = Math.Max(size.Width, lineSize.Width);
        size.Height += lineSize.Height;
      }

      return size;
    }

    public void Draw(Graphics graphics, FontFamily fontFamily, float fontSize, PointF point)
    {
      var isTopLine = true;
      foreach (var line in Lines)
      {
        // point is a struct copy, so advancing Y moves only this loop's origin. Each line starts
        // below the previous one by the same height MeasureSize adds, and only the first line gets
        // isTopLine true.
        line.Draw(graphics, fontFamily, fontSize, point, isTopLine);
        point.Y += line.MeasureSize(graphics, fontFamily, fontSize).Height;
        isTopLine = false;
      }
    }
    #endregion
  }
}
