/*
 * Converts enum members to their Description text and back, falling back to the member name.
 */
namespace DRALAVO.Mims.Common.Configuration
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Shows an enum member as its [Description] text (the member name when it has none) and
    /// converts that text back to the member.
    /// </summary>
    public class EnumDescriptionTypeConverter : EnumConverter
    {
        public EnumDescriptionTypeConverter(Type type)
            : base(type)
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && this.EnumType.IsInstanceOfType(value))
            {
                // value.ToString() gives the member name, and for a value with no matching field,
                // such as an undefined number, GetDescription returns that text unchanged.
                return GetDescription(this.EnumType, value.ToString());
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Looks for a member whose description equals the text: "Tile Package" becomes
            // BasemapType.TilePackage, and "None", which has no description, becomes None. Text
            // that matches no description goes to EnumConverter, which still accepts plain member
            // names such as "TilePackage".
            var name = Enum.GetNames(this.EnumType).FirstOrDefault(n => GetDescription(this.EnumType, n) == value as string);
            return name != null ? Enum.Parse(this.EnumType, name) : base.ConvertFrom(context, culture, value);
        }

        private static string GetDescription(Type enumType, string name)
        {
            var field = enumType.GetField(name);
            var description = field?.GetCustomAttributes(typeof(DescriptionAttribute), false).OfType<DescriptionAttribute>().FirstOrDefault();
            return description?.Description ?? name;
        }
    }
}
