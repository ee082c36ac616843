/*
 * Exposes three values read from the application's appSettings section on every access, with no
 * caching. A key absent from the config gives null for the two file paths.
 */
using System;

namespace ZALTELIO.Utilities
{
    public static class AppConfig
    {
        public static string GoogleMapHtmlFile
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["GoogleMapHtmlFile"];
            }
        }

        public static string BaiduMapHtmlFile
        {
            get
            {
                return System.Configuration.ConfigurationManager.AppSettings["BaiduMapHtmlFile"];
            }
        }

        public static int ForwardSecond 
        {
            get 
            {
                // Convert.ToInt32 turns an absent key's null into 0 and throws FormatException on
                // non-numeric text.
                return Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["ForwardSecond"]);
            }
        }
    }
}
