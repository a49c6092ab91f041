/*
 * Maps a basemap type to an icon loaded by pack URI from a shared images assembly. Conversion is
 * one-way.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace DRALAVO.Mims.Office.Configuration.Core
{
    public class BasemapTypeToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            BasemapType basemapType = BasemapType.None;

            // A null value is shown with the None icon; a value that is not a BasemapType throws
            // on the cast.
            if (value != null)
                basemapType = (BasemapType) value;

            // Each case appends a file name to this folder; a value outside the five listed cases
            // leaves the path ending at the folder.
            string path = "pack://application:,,,/DRALAVO.Common.Ui.Configurable.Images;component/o_collection/green_dark_grey/";

            switch (basemapType)
            {
                case BasemapType.None:
                    path += "mail_bug.png";
                    break;
                case BasemapType.MobileMapPackage:
                    path += "mail_cloud.png";
                    break;
                case BasemapType.TilePackage:
                    path += "mail_earth.png";
                    break;
                case BasemapType.VectorTilePackage:
                    path += "mail_sealed.png";
                    break;
                case BasemapType.OnlineBasemap:
                    path += "earth.png";
                    break;
            }

            return new BitmapImage(new Uri(path, UriKind.Absolute));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Throws if used in a two-way binding.
            throw new NotImplementedException();
        }
    }
}
