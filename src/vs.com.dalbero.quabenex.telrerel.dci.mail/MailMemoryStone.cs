/*
 * Keeps the mail program's shared state in static fields, which start empty or null, and builds a
 * new database access object on each getConnection call, so each caller's object holds its own
 * parameters and transaction. log forwards to the assigned logger and drops the message while none
 * is set.
 */
using System;
using System.Data.Common;
using vs.com.dalbero.evdalor.telrerel.dci.ped.impl;
using vs.com.dalbero.evdalor.telrerel.dci.ped.itf;

namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    /// <summary>
    /// 郵件程序的共用資料: 登入的工號, 設定檔目錄, 主窗體, 數據庫連接與日志
    /// </summary>
    public static class MailMemoryStone
    {
        public static string emp_id = string.Empty;
        public static string EffectiveUID = string.Empty;
        public static string ConfigPath = string.Empty;
        public static string ConnectionString = string.Empty;
        public static Form1 form1 = null;
        public static Action<int, string> logger = null;

        /// <summary>
        /// 取得數據庫連接 (sDBName 為 null 時是設定的數據庫, 否則是設定連接上名為 sDBName 的數據庫)
        /// </summary>
        public static IDCIDBAccess getConnection(string sDBName = null)
        {
            if (sDBName == null) return new DCIDBAccess(ConnectionString);
            DbConnectionStringBuilder csb = new DbConnectionStringBuilder();
            csb.ConnectionString = ConnectionString;
            // Only the Database key changes; e.g. sDBName "mes4" keeps the server and credentials
            // but points at mes4.
            csb["Database"] = sDBName;
            return new DCIDBAccess(csb.ConnectionString);
        }

        public static void log(int level, string msg)
        {
            if (logger != null) logger(level, msg);
        }
    }
}
