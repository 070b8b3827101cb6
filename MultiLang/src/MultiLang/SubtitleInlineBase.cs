/*
 * Sets the shared contract for pieces of a subtitle line. Each piece measures and draws itself
 * from a font family and a pixel size chosen by the caller, and Draw also learns whether it sits
 * on the first line. Derived classes build their font through the shared CreateFont helper, so
 * every piece is sized the same way.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MultiLang
{
  /// <summary>
  /// SubtitleLineに含まれる要素の基本クラスです。
  /// </summary>
  public abstract class SubtitleInlineBase
  {
    /// <summary>
    /// 指定されたグラフィックスオブジェクトと要素の設定及び座標に基づいて要素の大きさを計測します。
    /// </summary>
    /// <param name="graphics">Graphicsオブジェクトを指定します。</param>
    /// <param name="fontFamily">FontFamilyオブジェクトを指定します。</param>
    /// <param name="fontSize">フォントのサイズを指定します。</param>
    public abstract SizeF MeasureSize(Graphics graphics, FontFamily fontFamily, float fontSize);

    /// <summary>
    /// 指定されたグラフィックスオブジェクトと要素の設定及び座標に基づいて要素を描写します。
    /// </summary>
    /// <param name="graphics">Graphicsオブジェクトを指定します。</param>
    /// <param name="fontFamily">FontFamilyオブジェクトを指定します。</param>
    /// <param name="fontSize">フォントのサイズを指定します。</param>
    /// <param name="point">描写し始める座標を指定します。</param>
    /// <param name="isTopLine">最初の行であるかを指定します。</param>
    public abstract void Draw(Graphics graphics, FontFamily fontFamily, float fontSize, PointF point, bool isTopLine);

    #region protected static メソッド

    /// <summary>
    /// 派生クラスが要素を計測及び描写するに際してフォントを作るのに使用するメソッドです。
    /// </summary>
    /// <param name="fontFamily">使用するフォントファミリを指定します。</param>
    /// <param name="fontSize">フォントの大きさを指定します。</param>
    protected static Font CreateFont(FontFamily fontFamily, float fontSize)
    {
      // GraphicsUnit.Pixel makes fontSize a size in pixels, not points. Each call returns a new
      // Font that the caller owns, so callers must dispose it, as SubtitleText does with using.
      return new Font(fontFamily, fontSize, FontStyle.Regular, GraphicsUnit.Pixel);
    }

    #endregion
  }
}
