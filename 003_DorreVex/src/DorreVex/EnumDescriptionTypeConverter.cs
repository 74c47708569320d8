using System;
using System.ComponentModel;
using System.Globalization;
using System.Reflection;

namespace DorreVex
{
    /// <summary>
    /// Shows an enum member as the text of its Description attribute (in property grids, combo
    /// boxes and logs) and turns that text back into the member. A member without a Description
    /// shows its name.
    /// </summary>
    public class EnumDescriptionTypeConverter<T> : EnumConverter
    {
        public EnumDescriptionTypeConverter()
            : base(typeof(T))
        {
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is T)
                return GetDescription((T)value);
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                foreach (T member in Enum.GetValues(typeof(T)))
                {
                    if (GetDescription(member) == text)
                        return member;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public static string GetDescription(T value)
        {
            FieldInfo fieldInfo = typeof(T).GetField(value.ToString());
            if (fieldInfo != null)
            {
                DescriptionAttribute[] attributes = (DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (attributes.Length > 0)
                    return attributes[0].Description;
            }
            return value.ToString();
        }
    }
}
