/*
 * Shows a basemap type as the text of its Description attribute, or its enum name if it has none.
 * Values that do not parse as the enum are passed through unchanged.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    public class BasemapTypeToStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Parsing the string form accepts both enum values and their names. A null value
            // becomes an empty string, fails to parse and is returned as null.
            if (Enum.TryParse(System.Convert.ToString(value), out BasemapType basemapType))
            {
                return GetEnumDescription(basemapType);
            }
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing leaves the source untouched when the target changes.
            return Binding.DoNothing;
        }

        private string GetEnumDescription(Enum enumObj)
        {
            var enumString = enumObj.ToString();

            var attribute = enumObj.GetType().GetField(enumString)
                .GetCustomAttributes(false).OfType<System.ComponentModel.DescriptionAttribute>()
                .FirstOrDefault();

            if (attribute != null)
            {
                return attribute.Description;
            }
            
            return enumString;
        }
    }
}
