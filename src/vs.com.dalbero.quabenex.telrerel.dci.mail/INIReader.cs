namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public static class INIReader
    {
        public static string[] getSectionNames(string path)
        {
            return new string[0];
        }
    }
}
