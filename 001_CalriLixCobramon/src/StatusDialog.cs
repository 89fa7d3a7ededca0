/*
 * Shows a modal progress window for a running Job. A DispatcherTimer polls the job's percent and
 * status text every 100 ms on the UI thread. The window closes itself once the job reports done as
 * nonzero; Cancel asks the job to stop and then waits for that same signal.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Controls;
using CalriLix;
using CalriLix.PACNDisco;
using CalriLix.PACNFirm;

namespace CalriLix.Cobramon
{
    internal class StatusDialog
    {
        public StatusDialog(string title, Job job)
        { 
            this.title = title;
            this.job = job;
            isCanceled = false;

            InitComponent();
        }

        public void ShowDialog(Window owner)
        {
            InitDialog();
            window.Owner = owner;
            window.ShowDialog();
        }

        protected virtual void InitComponent()
        {
            FileStream stream = null;
            stream = System.IO.File.OpenRead(CobramonApp.ResourcePath + "StatusDialog.xaml");
            window = XamlReader.Load(stream) as Window;
            stream.Close();

            // get all the items need to be sync
            status = window.FindName("Status") as Label;
            progress = window.FindName("Progress") as ProgressBar;
            cancel = window.FindName("Cancel") as Button;

            timer = new System.Windows.Threading.DispatcherTimer();
            timer.Tick += new EventHandler(this.OnTimer);   

            cancel.Click += new RoutedEventHandler(this.OnCancel); 
        }

        protected void InitDialog()
        {
            progress.Minimum = 0.0; 
            progress.Maximum = 100.0;
            progress.Value = 0.0; 

            // The timer is started on each ShowDialog and ticks on the dispatcher thread, so
            // OnTimer can update the controls directly.
            timer.Interval = new TimeSpan(0, 0, 0, 0, 100);
            timer.Start();
            window.Title = title;
            isCanceled = false;
        }

        /// <summary>
        /// Cancel only requests a stop; the window stays until the job reports done, and disabling
        /// the button means the request is sent once.
        /// </summary>
        protected void OnCancel(object sender, RoutedEventArgs e)
        {
            isCanceled = true;
            job.cancel();
            status.Content = "Canceling . . .";

            cancel.IsEnabled = false;
        }

        protected void OnTimer(object sender, EventArgs e)
        {
            // After a cancel, updates stop so the Canceling text is not overwritten by the job's
            // status.
            if (isCanceled == false)
            {
                progress.Value = job.percent; 
                status.Content = job.status;
            }

            // done is checked even after a cancel, and that is what closes the window once the job
            // stops.
            if (job.done != 0)
            { 
                timer.Stop();
                if (timer is IDisposable)
                    ((IDisposable)timer).Dispose();
                window.Close();
            }
        }

        private Window window;
        private Label status;
        private ProgressBar progress;
        private Button cancel;
         
        private string title;
        private Job job;
        private System.Windows.Threading.DispatcherTimer timer;
        private bool isCanceled;        
    }
}
