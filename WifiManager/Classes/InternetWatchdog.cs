/*
 * Polls internet reachability by opening a TCP connection, and reports changes through an event.
 * The constructor starts the first check on a BackgroundWorker. When a check completes, the timer
 * is started; five seconds later its Elapsed handler stops it and runs the worker again. Checks
 * therefore never overlap, and each pause runs from the end of the previous check. Connected and
 * NetworkDelay are written from the worker thread, and InternetConnectionChanged is raised there
 * only when the result differs from the last one.
 */
namespace WifiManager.Classes {
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Net.Sockets;
    using System.Timers;

    public sealed class InternetWatchdog : IDisposable {
        #region Constants

        /// <summary>
        /// Seconds between the end of one check and the start of the next; the constructor
        /// multiplies by 1000 for the timer's milliseconds, giving 5000.
        /// </summary>
        private const int INTERVAL = 5;

        #endregion Constants

        #region Events

        public event ConnectionChangedHandler InternetConnectionChanged;

        #endregion Events

        #region Fields

        private bool isDisposed;
        private readonly Timer myTimer;
        private readonly BackgroundWorker myWorker;

        #endregion Fields

        #region Constructors

        public InternetWatchdog() {
            myTimer = new Timer(INTERVAL * 1000);
            myTimer.Elapsed += myTimer_Elapsed;
            myWorker = new BackgroundWorker();
            myWorker.DoWork += myWorker_DoWork;
            myWorker.RunWorkerCompleted += myWorker_RunWorkerCompleted;
            myWorker.RunWorkerAsync();
        }

        #endregion Constructors

        #region Private methods

        private void myTimer_Elapsed(object sender, ElapsedEventArgs e) {
            // The timer repeats by default, so it is stopped here; RunWorkerAsync throws if the
            // worker is still busy, and the completed handler restarts the timer afterwards.
            myTimer.Stop();
            myWorker.RunWorkerAsync();
        }

        private void myWorker_DoWork(object sender, DoWorkEventArgs e) {
            bool connection;

            try {
                checkConnection();
                connection = true;
            }
            catch (Exception) {
                connection = false;
            }

            // Connected starts false, so a failed first check raises nothing while a successful
            // one raises the event with true.
            if (connection != Connected) {
                Connected = connection;
                if (InternetConnectionChanged != null)
                    InternetConnectionChanged(Connected);
            }
        }

        private void myWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e) {
            // After Dispose sets the flag, a check still running finishes but does not restart the
            // timer.
            if (!isDisposed)
                myTimer.Start();
        }

        private void checkConnection() {
            Stopwatch stopwatch = Stopwatch.StartNew();
            using (TcpClient client = new TcpClient()) {
                IAsyncResult result = client.BeginConnect("www.google.com", 80, null, null);
                using (result.AsyncWaitHandle) {
                    // Waits up to 20 seconds for the connect; EndConnect then throws if it failed,
                    // which DoWork treats as no connection.
                    bool success = result.AsyncWaitHandle.WaitOne(TimeSpan.FromSeconds(20));
                    if (!success) {
                        client.Close();
                        stopwatch.Stop();
                        // Delay in seconds, so 350 ms gives 0.35; on this timeout path it is about
                        // 20, since the wait used the full 20 seconds.
                        NetworkDelay = ((float)stopwatch.ElapsedMilliseconds / 1000);
                        throw new TimeoutException();
                    }
                    client.EndConnect(result);
                }
            }
            stopwatch.Stop();
            // Not reached when EndConnect throws, so a refused connection leaves the previous delay
            // in place.
            NetworkDelay = ((float)stopwatch.ElapsedMilliseconds / 1000);
        }

        #endregion Private methods

        #region IDisposable implementation

        public void Dispose() {
            isDisposed = true;
            myTimer.Dispose();
            myWorker.Dispose();
        }

        #endregion IDisposable implementation

        #region Properties

        public bool Connected { get; private set; }
        public float NetworkDelay { get; private set; }

        #endregion Properties
    }
}
