/*
 * Puts a timeout on every request made through a WebClient. GetWebRequest copies the configured
 * span, 30 seconds unless the constructor is given another, into each request's Timeout, and half
 * of it into ReadWriteTimeout for HTTP requests. A separate one-shot System.Timers.Timer, built by
 * InitTimeOutTimer, restarted by ResetTimer and torn down by DisposeTimer, cancels any pending
 * async operation when it fires.
 */
using System;
using System.Net;
using System.Timers;

namespace GalnoRex.Model
{
    class WebClientEx : WebClient
    {
        private TimeSpan timeOut = new TimeSpan(0, 0, 30);
        private Timer Timer;
        private ElapsedEventHandler TimerHandler;

        public WebClientEx() : this(new TimeSpan(0, 0, 30)) { }
        public WebClientEx(TimeSpan timeout)
        {
            this.timeOut = timeout;
            InitHandler();
        }
        #region Timer implementation
        private void InitHandler()
        {
            // The lambda is built once and kept in a field so that every -= removes the same
            // delegate instance that += attached; a new lambda would not match and would stay
            // subscribed.
            TimerHandler = ((sender, args) =>
            {
                Timer.Elapsed -= TimerHandler;
                CancelAsync();
            });
        }
        private void InitTimeOutTimer()
        {
            // Disposes any earlier timer first, so at most one timer holds the handler.
            DisposeTimer();
            Timer = new Timer(timeOut.TotalMilliseconds);
            Timer.AutoReset = false;
            Timer.Enabled = true;
            Timer.Elapsed += TimerHandler;
        }

        /// <summary>
        /// Needs InitTimeOutTimer to have run first, since Timer is not checked for null here; Stop
        /// then Start restarts the countdown from the full interval.
        /// </summary>
        void ResetTimer()
        {
            Timer.Elapsed -= TimerHandler;
            Timer.Stop();
            Timer.Elapsed += TimerHandler;
            Timer.Start();
        }
        void DisposeTimer()
        {
            if (Timer != null)
            {
                Timer.Elapsed -= TimerHandler;
                Timer.Stop();
                Timer.Dispose();
            }
        }
        #endregion

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var wr = base.GetWebRequest(uri);
            if (wr == null)
            {
                return wr;
            }
            // Example: 30 s gives Timeout 30000 ms and ReadWriteTimeout 15000 ms; the int cast
            // drops any fractional millisecond.
            var timeMs = (int)timeOut.TotalMilliseconds;
            wr.Timeout = timeMs;
            if (wr is HttpWebRequest)
            {
                ((HttpWebRequest)wr).ReadWriteTimeout = timeMs / 2;
            }

            return wr;
        }

        protected override void OnDownloadProgressChanged(DownloadProgressChangedEventArgs e)
        {
            base.OnDownloadProgressChanged(e);
        }
        protected override void OnDownloadFileCompleted(System.ComponentModel.AsyncCompletedEventArgs e)
        {
            base.OnDownloadFileCompleted(e);
        }

        void OnTimerElapsed(object sender, ElapsedEventArgs args)
        {
            Timer.Elapsed -= TimerHandler;
            CancelAsync();
        }
    }
}
