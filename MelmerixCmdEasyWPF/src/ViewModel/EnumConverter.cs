/*
 * Converts between enum values and their names or numbers for WPF bindings, using the enum Type
 * passed as the converter parameter.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Melmerix.CmdEasy.WPF.ViewModel
{
    public class EnumConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Enum myEnum = null;

            if (parameter is Type enumType)
            {
                // Without a Type parameter, Convert yields null and ConvertBack yields 0.
                myEnum = (Enum)Enum.Parse(enumType, value.ToString());
            }
            return myEnum;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            int myEnumValue = 0;

            if (parameter is Type enumType)
            {
                // Enum.Parse accepts either a member name or a numeric string, so both map to the
                // member's integer, provided the enum is int-backed.
                myEnumValue = (int)Enum.Parse(enumType, value.ToString());
            }
            return myEnumValue;
        }
    }
}
