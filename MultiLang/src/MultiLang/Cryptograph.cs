/*
 * Saves an XDocument to a file as Rijndael-encrypted bytes and reads such a file back into an
 * XDocument. Encrypt and Decrypt both build their cipher through CreateRijndael. It derives the
 * key and IV with PBKDF2 from the same fixed password and salt, so every call gets the same key
 * and a file written by Encrypt can be read by Decrypt.
 */
using System.Security.Cryptography;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;

namespace MultiLang
{
  public static class Cryptograph
  {
    #region GetRijndael
    /// <summary>
    /// Rijndaelクラスを作成します。
    /// </summary>
    /// <returns>Rijndaelクラス</returns>
    private static RijndaelManaged CreateRijndael()
    {
      // ソルト
      var key = Encoding.UTF8.GetBytes("<salt-placeholder>");

      // Rijndaelクラスを作成
      var rijndael = new RijndaelManaged();

      // 共通鍵を共有鍵から生成
      var rfc2898 = new Rfc2898DeriveBytes("<password-placeholder>", key);
      // Key and IV are read one after the other from a single derivation stream, so the iteration
      // count and the order of these two reads must stay as they are or earlier files no longer
      // decrypt.
      rfc2898.IterationCount = 1000; // 反復処理回数を設定
      // KeySize and BlockSize are in bits, and dividing by 8 gives bytes: a 256-bit key takes 32
      // bytes and a 128-bit block takes 16 bytes for the IV.
      rijndael.Key = rfc2898.GetBytes(rijndael.KeySize / 8); // 共通鍵を生成
      rijndael.IV = rfc2898.GetBytes(rijndael.BlockSize / 8);

      return rijndael;
    }
    #endregion

    #region サブルーチン

    /// <summary>
    /// XMLデータ暗号化
    /// </summary>
    /// <param name="xml">暗号化するXML</param>
    /// <param name="fileName">ファイル名</param>
    public static void Encrypt(XDocument xml, string fileName)
    {
      // ファイルを開く
      using (var outputFileStream = new FileStream(fileName, FileMode.Create))
      {

        //Rijndaelクラスを取得
        using (var rijndael = CreateRijndael())
        {
          using (var transform = rijndael.CreateEncryptor())
          {
            // 暗号化メソッド
            using (var crypto = new CryptoStream(outputFileStream, transform, CryptoStreamMode.Write))
            {
              // The XML is written through the CryptoStream, and the final padded block reaches
              // the file only when that stream is closed. FileMode.Create overwrites an existing
              // file.
              xml.Save(crypto);

              // 後始末
              crypto.Close();
              outputFileStream.Close();

              crypto.Dispose();
              transform.Dispose();
              rijndael.Dispose();
              outputFileStream.Dispose();
            }
          }
        }
      }
    }

    /// <summary>
    /// XMLファイル復号化
    /// </summary>
    /// <param name="fileName">復号化するファイル名</param>
    /// <returns>復号化されたXML</returns>
    public static XDocument Decrypt(string fileName)
    {
      // ファイルを開く
      using (var inputFileStream = new FileStream(fileName, FileMode.Open))
      {

        // Rijndaelクラスを取得
        using (var rijndael = CreateRijndael())
        {
          using (var transform = rijndael.CreateDecryptor())
          {
            // 復号化メソッド
            using (var crypto = new CryptoStream(inputFileStream, transform, CryptoStreamMode.Read))
            {
              // Only errors raised while decrypting and parsing are caught here; a missing file
              // fails earlier at FileMode.Open, and that exception reaches the caller.
              try
              {
                return XDocument.Load(crypto);
              }
              catch
              {
                // On a read failure the user sees a message box and the caller receives null, so
                // callers must check the result for null.
                MessageBox.Show("ファイルを読み込むことができません。");
                return null;
              }
              finally
              {
                // 後始末
                crypto.Close();
                inputFileStream.Close();

                crypto.Dispose();
                transform.Dispose();
                rijndael.Dispose();
                inputFileStream.Dispose();
              }
            }
          }
        }
      }
    }

    #endregion
  }
}
