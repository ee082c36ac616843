using Newtonsoft.Json;
using System;
using System.IO;
using ZALTELIO.Utilities.Model;

namespace ZALTELIO.Player
{
    public static class SettingHelper
    {
        /// <summary>
        /// Reads setting.json from the program's folder; a new SettingData when it is absent.
        /// </summary>
        public static SettingData GetSetting()
        {
            var path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "setting.json");
            return File.Exists(path) ? JsonConvert.DeserializeObject<SettingData>(File.ReadAllText(path)) : new SettingData();
        }

        /// <summary>
        /// Speeds are km/h: 1, or the miles in a kilometre when SpeedUnit is "MPH".
        /// </summary>
        public static decimal GetSettingSpeedUnit()
        {
            return GetSetting().SpeedUnit == "MPH" ? 0.621371M : 1M;
        }
    }
}
