using System;
using System.Windows.Data;
using System.Globalization;

namespace MultiLang
{
    /// <summary>
    /// スライダーの値の秒数と TimeSpan との変換
    /// </summary>
    [ValueConversion(typeof(TimeSpan), typeof(double))]
    public class SecondsTimeSpanConverter : System.Windows.Data.IValueConverter
    {
        /// <summary>
        /// 値をソース ソースからターゲットに変換する
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 指定できる型
            if (value is TimeSpan && targetType == typeof(double))
            {
                // 秒数で返す
                return ((TimeSpan)value).TotalSeconds;
            }

            // 結果
            return targetType.IsValueType ? Activator.CreateInstance(targetType) : null;
        }

        /// <summary>
        /// 値を、バインディング ターゲットからバインディング ソースに変換する
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 指定できる型
            if (value is double && targetType == typeof(TimeSpan))
            {
                // TimeSpan で返す
                return TimeSpan.FromSeconds((double)value);
            }

            // 結果
            return targetType.IsValueType ? Activator.CreateInstance(targetType) : null;
        }
    }
}
