using System;
using System.Windows.Data;
using System.Globalization;

namespace MultiLang
{
    /// <summary>
    /// 時分秒で書いた時間と TimeSpan との変換
    /// </summary>
    [ValueConversion(typeof(TimeSpan), typeof(string))]
    public class HmsTimeSpanConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// 値をソース ソースからターゲットに変換する
        /// </summary>
        /// <param name="value">変換する値。</param>
        /// <param name="targetType">変換先の型。</param>
        /// <param name="parameter">使用する変換子パラメーター。</param>
        /// <param name="culture">変換子で使用するカルチャ。</param>
        /// <returns>指定された value から変換された値。</returns>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 指定できる型
            if (value is TimeSpan && targetType == typeof(string))
            {
                // 時分秒で返す
                return ((TimeSpan)value).ToString(@"%h':'mm':'ss");
            }

            // 結果
            if (targetType.IsValueType)
            {
                return Activator.CreateInstance(targetType);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 値を、バインディング ターゲットからバインディング ソースに変換する
        /// </summary>
        /// <param name="value">変換する値。</param>
        /// <param name="targetType">変換後に返す型。</param>
        /// <param name="parameter">使用する変換子パラメーター。</param>
        /// <param name="culture">変換子で使用するカルチャ。</param>
        /// <returns>バインディング ターゲットに変換する値 value からバインディング ソースの値に変換された値。</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 指定できる型
            TimeSpan timeSpan;
            // Text that TimeSpan.TryParse cannot read gives the default TimeSpan of zero, not an
            // error.
            if (value is string && targetType == typeof(TimeSpan) && TimeSpan.TryParse((string)value, out timeSpan))
            {
                // TimeSpan で返す
                return timeSpan;
            }


            // 結果
            if (targetType.IsValueType)
            {
                return Activator.CreateInstance(targetType);
            }
            else
            {
                return null;
            }
        }
    }
}
