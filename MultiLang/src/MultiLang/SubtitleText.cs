/*
 * Holds one styled run of subtitle text and draws it as a black-outlined, colour-filled glyph
 * path. Its style comes from the constructor and the settable properties, which SubtitlePage's
 * parser adjusts as it reads tags. Scale stretches both the measured size and the drawing. Italic
 * is made by shearing the path, not by choosing an italic font.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MultiLang
{
  /// <summary>
  /// 字幕テキストを表します。
  /// </summary>
  public class SubtitleText : SubtitleInlineBase
  {
    #region メンバ変数

    /// <summary>
    /// テキストを斜めに装飾するかを表します。
    /// </summary>
    private bool isItalic;
    /// <summary>
    /// ルビを表記するかを表します。
    /// </summary>
    private bool isRuby;
    /// <summary>
    /// テキストを表します。
    /// </summary>
    private string text = string.Empty;
    /// <summary>
    /// 表示色を定義します。
    /// </summary>
    private Color color = Color.White;
    /// <summary>
    /// 大きさを定義します。
    /// </summary>
    private SizeF scale = new SizeF(1.0f, 1.0f);

    #endregion

    #region コンストラクタ

    public SubtitleText(bool isItalic, Color color, bool isRuby)
    {
      this.isItalic = isItalic;
      this.color = color;
      this.isRuby = isRuby;
    }
    #endregion

    #region プロパティ
    /// <summary>
    /// テキストを取得または設定をします。
    /// </summary>
    public string Text
    {
      get { return this.text; }
      set { this.text = value; }
    }
    /// <summary>
    /// テキストを斜めに装飾するか取得または設定をします。
    /// </summary>
    public bool IsItalic
    {
      get { return this.isItalic; }
      set { this.isItalic = value; }
    }
    /// <summary>
    /// 表示色を取得または設定をします。
    /// </summary>
    public Color Color
    {
      get { return this.color; }
      set { this.color = value; }
    }
    /// <summary>
    /// サイズを取得または設定をします。
    /// </summary>
    public SizeF Scale
    {
      get { return this.scale; }
      set { this.scale = value; }
    }
    /// <summary>
    /// ルビを表記するか取得または設定をします。
    /// </summary>
    public bool IsRuby
    {
      get { return this.isRuby; }
      set { this.isRuby = value; }
    }

    #endregion

    #region SubtitleInlineBase メソッド

    /// <summary>
    /// 指定されたグラフィックスオブジェクトと要素の設定及び座標に基づいて要素の大きさを計測します。
    /// </summary>
    /// <param name="graphics">Graphicsオブジェクトを指定します。</param>
    /// <param name="fontFamily">FontFamilyオブジェクトを指定します。</param>
    /// <param name="fontSize">フォントのサイズを指定します。</param>
    /// <returns>要素の大きさが返されます。</returns>
    public override SizeF MeasureSize(Graphics graphics, FontFamily fontFamily, float fontSize)
    {
      SizeF size;
      using (var font = CreateFont(fontFamily, fontSize))
      using (var format = new StringFormat(StringFormat.GenericTypographic))
      {
        // A very large layout box keeps MeasureString from wrapping. MeasureTrailingSpaces counts
        // trailing spaces, which GenericTypographic would leave out, so runs placed side by side
        // keep their spaces. A Scale of 1.5 x 1 turns a 20 px wide dash into 30 px.
        var maxSize = new SizeF(int.MaxValue, int.MaxValue);
        format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        size = graphics.MeasureString(Text, font, maxSize, format);
        size.Width *= this.scale.Width;
        size.Height *= this.scale.Height;
      }

      return size;
    }

    /// <summary>
    /// 指定されたグラフィックスオブジェクトと要素の設定及び座標に基づいて要素を描写します。
    /// </summary>
    /// <param name="graphics">Graphicsオブジェクトを指定します。</param>
    /// <param name="fontFamily">FontFamilyオブジェクトを指定します。</param>
    /// <param name="fontSize">フォントのサイズを指定します。</param>
    /// <param name="point">描写し始める座標を指定します。</param>
    /// <param name="isTopLine">最初の行であるかを指定します。</param>
    public override void Draw(Graphics graphics, FontFamily fontFamily, float fontSize, PointF point, bool isTopLine)
    {
      float emSize; // em幅(描画される文字列の高さと近い値)
      float baselineHeight; // 文字を描く位置からベースラインまでの高さ
      using (var font = CreateFont(fontFamily, fontSize))
      {
        // The font is in pixels, so SizeInPoints converts to points and this line converts back to
        // pixels for this Graphics. At 96 DPI a 24 px font is 18 pt, and 18 * 96 / 72 gives an em
        // size of 24 again.
        emSize = font.SizeInPoints * graphics.DpiY / 72;
        // GetHeight gives the font's line spacing in pixels for this Graphics; below it sets the
        // italic pivot and the ruby offset.
        baselineHeight = font.GetHeight(graphics);
      }
      using (var path = new GraphicsPath())
      {
        using (var format = new StringFormat(StringFormat.GenericTypographic))
        {
          format.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
          // The path is built at point in the regular style (0), so the look comes only from the
          // transform and brush below.
          path.AddString(Text, fontFamily, 0, emSize, point, format);
        }

        using (var mtx = new Matrix())
        {
          // Appended transforms run in order: move point to the origin, scale there so scaling
          // does not shift the run, optionally slant, then move back to point.
          mtx.Translate(-point.X, -point.Y, MatrixOrder.Append);
          mtx.Scale(scale.Width, scale.Height, MatrixOrder.Append);
          if (IsItalic)
          {
            // アセントの高さを求める
            var ascent = baselineHeight * fontFamily.GetCellAscent(FontStyle.Regular) / fontFamily.GetEmHeight(FontStyle.Regular);
            mtx.Translate(0, -ascent, MatrixOrder.Append);
            // Shifting up by the ascent puts that pivot line at y = 0, and the shear then maps x
            // to x - 0.30 y. A point 10 px above the line moves 3 px right, points on it stay put,
            // and the next translate restores the vertical position.
            mtx.Shear(-0.30f, 0, MatrixOrder.Append);
            mtx.Translate(0, ascent, MatrixOrder.Append);

            if (this.IsRuby)
            {
              // Italic ruby text is also shifted by a fraction of the line height: right by 0.6 on
              // the top line and left by 0.3 otherwise, which is 12 px right or 6 px left for a 20
              // px line.
              mtx.Translate(baselineHeight * (isTopLine ? 0.6f : -0.3f), 0, MatrixOrder.Append);
            }
          }
          mtx.Translate(point.X, point.Y, MatrixOrder.Append);
          path.Transform(mtx);
        }


        // The 5 px black outline is drawn before the fill, so the fill covers its inner half and
        // leaves a 2.5 px border outside the glyphs. Drawing in the reverse order would paint
        // black over the letters.
        using (var pen = new Pen(Color.Black, 5))
        {
          graphics.DrawPath(pen, path);
        }
        using (var brush = new SolidBrush(this.Color))
        {
          graphics.FillPath(brush, path);
        }
      }
    }
    #endregion
  }
}
