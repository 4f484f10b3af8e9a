/*
 * Declares a mail service contract: login takes a client IP, credentials and a session factory and
 * returns a session entity, which the list, org-tree, send and logout calls then take as input.
 */
using SessionManage = vs.com.dalbero.evdalor.telrerel.dci.wse.SessionManage;


namespace vs.com.dalbero.quabenex.telrerel.dci.mail.itf
{
    public interface IDCIMail
    {
        /// <summary>
        /// Attachment bytes are requested by mail ID and file name alone, with no session entity.
        /// </summary>
        byte[] getAttachmentFromDB(string IsReceivedNotSent, string sMailID, string sFileName);
        string getMailAttachmentList(SessionManage.SessionEntity se, string IsReceivedNotSent, string sMailID);
        string getSentMailList(SessionManage.SessionEntity se);
        string getReceivedMailList(SessionManage.SessionEntity se);
        string getOrgTree(SessionManage.SessionEntity se);
        int sendMail(SessionManage.SessionEntity se, string sTargetUsers, string sSubject, string sMemo);
        int logout(SessionManage.SessionEntity se, SessionManage.SessionFactory sf);
        SessionManage.SessionEntity login(string sClientIP, string sUserName, string sPassword, SessionManage.SessionFactory sf);
    }
}
