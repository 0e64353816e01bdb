/*
 * Turns a bound byte array into an Xamarin.Forms ImageSource, or null when the value is null; the
 * cast throws for any other type.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace CyleRa.CommonUtlity
{
    public class ByteArrayToImageSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            ImageSource imageSource = null;
            if (value != null)
            {
                byte[] imageAsBytes = (byte[])value;
                // Each call of the factory wraps the array in a new MemoryStream, so the image can
                // be read again.
                imageSource = ImageSource.FromStream(() => new MemoryStream(imageAsBytes));
            }
            return imageSource;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
