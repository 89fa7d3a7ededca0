// Stand-in for the firmware update library CalriLix.PACNFirm, which cannot be had.
using System;
using System.Threading;

namespace CalriLix.PACNFirm
{
    /// <summary>
    /// Work on its own thread. done is 0 while it runs, 1 on success, 2 on failure (status says
    /// why) and 3 once cancelled.
    /// </summary>
    public class Job
    {
        public volatile int done;
        public volatile int percent;
        public volatile string status;
        internal volatile bool cancelled;
        private Unit unit;

        internal Job(string status, Func<Job, Unit> work)
        {
            this.status = status;
            Thread thread = new Thread(() => run(work));
            thread.IsBackground = true;
            thread.Start();
        }

        private void run(Func<Job, Unit> work)
        {
            try
            {
                unit = work(this);
                percent = 100;
                done = 1;
            }
            catch (Exception e)
            {
                status = cancelled ? "Cancelled" : e.Message;
                done = cancelled ? 3 : 2;
            }
        }

        public Unit result() { return done == 1 ? unit : null; }
        public void cancel() { cancelled = true; }
    }
}
