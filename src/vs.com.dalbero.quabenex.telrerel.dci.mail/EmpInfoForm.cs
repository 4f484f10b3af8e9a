/*
 * Looks up one employee's NOTES_MAIL with a bound parameter, on a connection from MailMemoryStone.
 * It returns the value trimmed, or an empty string when the row is missing or the column is null.
 */
using System;
using System.Data;
using vs.com.dalbero.evdalor.telrerel.dci.ped.itf;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class EmpInfoForm
    {
        /// <summary>
        /// 取得員工的 NOTES 郵件地址 (沒有時為空字串)
        /// </summary>
        public static string getEmpNotesMail(string empNo)
        {
            IDCIDBAccess myDBAccess = MailMemoryStone.getConnection();
            try
            {
                myDBAccess.clearParameters();
                myDBAccess.addParameter("EMP_NO", DbType.String, empNo);
                object notesMail = myDBAccess.executeScalar(@"
SELECT NOTES_MAIL FROM MES1.C_EMP_DETAIL WHERE EMP_NO = :EMP_NO
", null);
                if (notesMail == null || notesMail == DBNull.Value)
                    return string.Empty;
                return notesMail.ToString().Trim();
            }
            finally
            {
                // Releases the connection whether the query succeeds or throws; errors still
                // propagate to the caller.
                myDBAccess.release();
            }
        }
    }
}
