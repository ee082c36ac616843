using System;
using System.IO;
using System.Text.RegularExpressions;

namespace ZALTELIO.Player.Helpers
{
    public class FileHelper
    {
        /// <summary>
        /// 判斷另一支影像檔案是否存在
        /// </summary>
        /// <param name="front"></param>
        /// <returns></returns>
        public string IsBackVideoExist(string front)
        {
            string checkPath = string.Empty;

            // The split is on the "A." before the extension. Names must end in "_", a six-digit serial,
            // "A." and the extension, so ..._000123A.mp4 gives serial 000123 and extension mp4.
            string[] _spilt = Regex.Split(front, "A\\.(?=[^.]*$)");

            string _Path = _spilt[0].Substring(0, _spilt[0].Length - 7);
            string _SerialNo = _spilt[0].Substring(_spilt[0].Length - 6, 6);

            // Checks serials +0, +1 and +2. A later match overwrites an earlier one, so the
            // highest existing serial wins. Returns empty if none exists.
            for (int i = 0; i < 3; i++)
            {
                string _result = combineBackName(_Path, Convert.ToInt32(_SerialNo), i, _spilt[1]);
                if (_result != string.Empty)
                {
                    checkPath = _result;
                }
            }
            return checkPath;
        }

        /// <summary>
        ///<see cref="IsBackVideoExist"/>
        /// </summary>
        /// <param name="path"></param>
        /// <param name="serialNo"></param>
        /// <param name="odd">0,1,2</param>
        /// <param name="ext"></param>
        /// <returns></returns>
        private string combineBackName(string path, int serialNo, int odd, string ext)
        {
            try
            {
                int _i = serialNo + odd;
                // For example, path "x", serial 123 and odd 1 give "x_000124B.mp4". Any exception
                // counts as not found.
                string _path = $"{path}_{_i.ToString("D6")}B.{ext}";
                if (File.Exists(_path))
                {
                    return _path;
                }
                return string.Empty;
            }
            catch
            {
                return string.Empty;
            }
        }
    }
}
