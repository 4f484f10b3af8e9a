/*
 * Hosts the mail form inside the DCI application lifecycle: init starts a thread that runs
 * Form1.DDS_Main, start then blocks and sends a process heartbeat every three seconds, and stop
 * aborts and joins that thread. The form thread's lifetime also ends the loop, and init must run
 * before start.
 */
using System;
using System.Reflection;

using vs.com.dalbero.evdalor.telrerel.dci.ped.impl;
using vs.com.dalbero.evdalor.telrerel.dci.ped.itf;
using vs.com.dalbero.evdalor.telrerel.dci.util;
using vs.com.dalbero.evdalor.telrerel.dci.dccp;
using vs.com.dalbero.evdalor.telrerel.dci.wse;
using vs.com.dalbero.evdalor.telrerel.dci.wse.itf;

using System.Runtime.InteropServices;
using System.Threading;


namespace vs.com.dalbero.quabenex.telrerel.dci.mail
{
    public class EntryPoint : DCIApplicationBase, ISessionUser
    {
        public EntryPoint(IDCIConfiguration idcic, IDCILog idcil) : base(idcic, idcil)
        {
        }

        /// <summary>
        /// Created in init and set back to null by stop; start reads IsAlive on it, so calling
        /// start without init throws on null.
        /// </summary>
        Thread thdDCIMail;
        IDCIDBAccess m_idcidba;

        #region ISessionUser Members

        public SessionManage.SessionEntity attachResource(
            SessionManage.SessionEntity seUsr, string sResGroup)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public string decorateSessionID(SessionManage.SessionEntity seUsr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void releaseSessionResource(SessionManage.SessionEntity seUsr)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        #endregion

        /// <summary>
        /// Runs on thdDCIMail. It hands the configuration and this object's log method to
        /// Form1.DDS_Main with an empty argument list. Any exception is logged at level 1 and not
        /// rethrown, so the thread ends and start's loop then exits.
        /// </summary>
        private void DoNPIMail()
        {
            try
            {
                log(5, "DDSApp.EntryPoint.init(): 3-1", null);
                Form1.DDS_Main(new string[0], m_idcic, new Action<int, string>(this.log));
            }
            catch (Exception exc)
            {
                log(1,
                    "DCIMail/EntryPoint.init(): failed.\n" + exc);
            }
        }

        public override bool init()
        {
            log(5, "DDSApp.EntryPoint.init(): 1", null);
            base.init();
            log(5, "DDSApp.EntryPoint.init(): 2", null);
            Console.Out.WriteLine(
                Assembly.GetExecutingAssembly().FullName + ": init() is called.");
            // Windows Forms needs a single-threaded apartment, so the form gets its own STA thread
            // and init returns true at once.
            thdDCIMail = new Thread(DoNPIMail);
            thdDCIMail.Name = "DCIMail-Form";
            thdDCIMail.ApartmentState = ApartmentState.STA;
            thdDCIMail.Start();
            return true;
        }

        public override bool start()
        {
            base.start();
            System.Console.Out.WriteLine(
                Assembly.GetExecutingAssembly().FullName + ": start() is called.");
            log(5, "DDSApp.EntryPoint.start()", null);
            // Stops when IsStopped is set or the form thread has ended; either way start returns
            // true.
            while (!IsStopped)
            {
                DCIProcessLife.onHeartBeating();
                if (!thdDCIMail.IsAlive) break;
                Thread.Sleep(3000);
            }

            System.Console.Out.WriteLine("DCIMail/EntryPoint.Intertimer_Tick(): down.");
            return true;
        }

        public override void stop()
        {
            // The null check skips this block on a repeated stop or when init never ran.
            if ((thdDCIMail != null) && (thdDCIMail.IsAlive))
            {
                thdDCIMail.Abort();
                thdDCIMail.Join();
                thdDCIMail = null;
            }
            base.stop();
        }
    }
}
