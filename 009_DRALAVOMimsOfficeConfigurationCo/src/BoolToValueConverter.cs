/*
 * Converts a boolean to one of two configurable values and back. The non-generic subclasses fix
 * the value type so the converter can be declared as a XAML resource.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    public class BoolToValueConverter<T> : IValueConverter
    {
        public T FalseValue { get; set; }

        public T TrueValue { get; set; }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null maps to FalseValue; a non-boolean value throws on the cast.
            if (value == null)
                return FalseValue;

            return (bool)value ? TrueValue : FalseValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only a value equal to TrueValue converts back to true. Example: with TrueValue
            // Visible, both Collapsed and Hidden give false.
            return value == null ? false : value.Equals(TrueValue);
        }
    }

    public class BoolToStringConverter : BoolToValueConverter<string> { }
    public class BoolToBrushConverter : BoolToValueConverter<Brush> { }
    public class BoolToVisibilityConverter : BoolToValueConverter<Visibility> { }
    public class BoolToObjectConverter : BoolToValueConverter<object> { }
}
