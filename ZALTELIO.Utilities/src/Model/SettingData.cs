/*
 * Holds settings as a Language string, a SpeedUnit string and a PIPEnable flag.
 */
namespace ZALTELIO.Utilities.Model
{
    public class SettingData
    {
        public string Language { get; set; }

        public string SpeedUnit { get; set; }

        public bool PIPEnable { get; set; }
    }
}
