// Stand-in for the DCI platform (the host program's library, which can't be had here):
// the types that EntryPoint, ReadMail, NewMail, EditGroup and Itf use, with only the members they call.
using System;
using System.Data;
using System.Data.OracleClient;
using System.Threading;

namespace vs.com.dalbero.evdalor.telrerel.dci.dccp
{
    /// <summary>The plug-in's settings, as the host hands them in.</summary>
    public interface IDCIConfiguration
    {
        string getProperty(string sName);
    }

    /// <summary>The host's log.</summary>
    public interface IDCILog
    {
        void log(int iLevel, string sMessage, object oDetail);
    }
}

namespace vs.com.dalbero.evdalor.telrerel.dci.ped.itf
{
    /// <summary>Database access: parameters are bound by name, kept by reference and read when a statement runs.</summary>
    public interface IDCIDBAccess
    {
        void clearParameters();
        void addParameter(string sName, DbType dbType, object oValue);
        void addParameter(OracleParameter oParam);
        DataSet executeQuery(string sSql);
        DataSet executeQuery(string sSql, OracleParameter[] oParams);
        object executeScalar(string sSql, OracleParameter[] oParams);
        int executeUpdate(string sSql, OracleParameter[] oParams);
        bool isExisted(string sSql, OracleParameter[] oParams);
        object executeFunction(string sFunction, int iTimeout, int iRetry, OracleParameter[] oParams);
        void beginTX();
        void commit();
        void rollback();
        void release();
    }

    /// <summary>A message sent through another mail system (Lotus Notes).</summary>
    public interface IDCIMessage
    {
        string Subject { get; set; }
        string Body { get; set; }
        string[] Attachments { get; set; }
        string[] SentTo { get; set; }
        void send(bool bSaveMessageOnSend);
    }
}

namespace vs.com.dalbero.evdalor.telrerel.dci.ped.impl
{
    using vs.com.dalbero.evdalor.telrerel.dci.dccp;

    /// <summary>Base of every plug-in: the host calls init(), start() (which returns when the plug-in is done), then stop().</summary>
    public abstract class DCIApplicationBase
    {
        protected IDCIConfiguration m_idcic;
        protected IDCILog m_idcil;
        private volatile bool m_bStopped;

        protected DCIApplicationBase(IDCIConfiguration idcic, IDCILog idcil)
        {
            m_idcic = idcic;
            m_idcil = idcil;
        }

        public bool IsStopped { get { return m_bStopped; } }

        public virtual bool init() { m_bStopped = false; return true; }

        public virtual bool start() { return true; }

        public virtual void stop() { m_bStopped = true; }

        public void log(int iLevel, string sMessage) { log(iLevel, sMessage, null); }

        public void log(int iLevel, string sMessage, object oDetail)
        {
            if (m_idcil != null) m_idcil.log(iLevel, sMessage, oDetail);
        }
    }
}

namespace vs.com.dalbero.evdalor.telrerel.dci.util
{
    /// <summary>The host watches its plug-ins through their heartbeats.</summary>
    public static class DCIProcessLife
    {
        private static long s_lLastBeat;

        public static void onHeartBeating()
        {
            Interlocked.Exchange(ref s_lLastBeat, DateTime.Now.Ticks);
        }
    }
}

namespace vs.com.dalbero.evdalor.telrerel.dci.wse
{
    public class SessionManage
    {
        public class SessionEntity { }
        public class SessionFactory { }
    }
}

namespace vs.com.dalbero.evdalor.telrerel.dci.wse.itf
{
    using vs.com.dalbero.evdalor.telrerel.dci.wse;

    public interface ISessionUser
    {
        SessionManage.SessionEntity attachResource(SessionManage.SessionEntity seUsr, string sResGroup);
        string decorateSessionID(SessionManage.SessionEntity seUsr);
        void releaseSessionResource(SessionManage.SessionEntity seUsr);
    }
}
