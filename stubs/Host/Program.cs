// The host example: does the DCI platform host's part for the DCI Mail plug-in and no more.
// Usage: mono DCIMailHost.exe [settings file]   (run with MONO_IOMAP=all)
using System;
using vs.com.dalbero.evdalor.telrerel.dci.ped.impl;
using vs.com.dalbero.quabenex.telrerel.dci.mail;

namespace DCIMailHost
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string sSettings = args.Length > 0 ? args[0] : "stubs/Host/host.settings";
            EntryPoint app = new EntryPoint(DCIConfiguration.load(sSettings), new DCIConsoleLog());
            app.init();
            app.start();
            app.stop();
            return 0;
        }
    }
}
