namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class EmpInfoForm
    {
        public static string getEmpNotesMail(string empNo)
        {
            return string.Empty;
        }
    }
}
