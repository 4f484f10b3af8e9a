/*
 * Opens an ini file with the system default encoding and collects, in file order, the text between
 * a leading '[' and the first ']' of each trimmed line.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    /// <summary>
    /// 讀取 ini 設定檔
    /// </summary>
    public static class INIReader
    {
        /// <summary>
        /// 取得檔案中所有節名 ([ 與 ] 之間的文字), 依檔案中的順序
        /// </summary>
        public static string[] getSectionNames(string path)
        {
            List<string> SectionNames = new List<string>();
            StreamReader sr = new StreamReader(path, Encoding.Default);
            string line;
            while ((line = sr.ReadLine()) != null)
            {
                line = line.Trim();
                if (line.StartsWith("[") && line.IndexOf("]") > 0)
                {
                    // For "[Mail] x", IndexOf gives 5 and Substring(1, 4) yields "Mail". Text
                    // after the first ']' is dropped, and "[]" yields an empty name.
                    SectionNames.Add(line.Substring(1, line.IndexOf("]") - 1));
                }
            }
            sr.Close();
            return SectionNames.ToArray();
        }
    }
}
