// Stand-in for the DCI platform's configuration and log, as the host hands them to a plug-in:
// settings read from a plain "name=value" file, log lines written to the console.
using System;
using System.Collections.Generic;
using System.IO;
using vs.com.dalbero.evdalor.telrerel.dci.dccp;

namespace vs.com.dalbero.evdalor.telrerel.dci.ped.impl
{
    public class DCIConfiguration : IDCIConfiguration
    {
        private readonly Dictionary<string, string> m_props = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public DCIConfiguration(IDictionary<string, string> props)
        {
            foreach (KeyValuePair<string, string> kv in props) m_props[kv.Key] = kv.Value;
        }

        /// <summary>Reads "name=value" lines; '#' starts a comment line.</summary>
        public static DCIConfiguration load(string sFile)
        {
            Dictionary<string, string> props = new Dictionary<string, string>();
            foreach (string sLine in File.ReadAllLines(sFile))
            {
                string s = sLine.Trim();
                int i = s.IndexOf('=');
                if (s.StartsWith("#") || i <= 0) continue;
                props[s.Substring(0, i).Trim()] = s.Substring(i + 1).Trim();
            }
            return new DCIConfiguration(props);
        }

        public string getProperty(string sName)
        {
            string s;
            return m_props.TryGetValue(sName, out s) ? s : null;
        }
    }

    public class DCIConsoleLog : IDCILog
    {
        public void log(int iLevel, string sMessage, object oDetail)
        {
            Console.Out.WriteLine("[{0:HH:mm:ss}] {1}: {2}{3}", DateTime.Now, iLevel, sMessage, oDetail == null ? "" : " " + oDetail);
        }
    }
}
