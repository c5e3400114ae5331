/*
 * Wraps the speech program as a Windows service. The constructor builds a Program bound to this
 * service, OnStart runs Program.Start on its own thread so OnStart does not wait for it, and
 * OnStop signals shutdown, stops the program and waits for that thread.
 */
using System;
using System.ServiceProcess;
using System.Threading;

namespace SpeechService
{
    public partial class SpeechService : ServiceBase
    {

        private ManualResetEvent m_shutdownEvent;
        private Thread m_thread;
        private TimeSpan m_delay = new TimeSpan(0, 0, 1);
        private Program m_Program;

        public SpeechService(SpeechServiceSettings Settings)
        {
            InitializeComponent();
            // Each center server gets its own service, so the name carries the Talvavan host.
            this.ServiceName = "Contact Center Speech Service for " + Settings.ServiceSettings.Talvavan;
            this.EventLog.Log = "Application";
            // AutoLog makes ServiceBase log start and stop to the Application log. Creating
            // Program here sets Program.Service, so Start takes the event-log path.
            this.AutoLog = true;

            this.CanPauseAndContinue = false;
            this.CanShutdown = false;
            this.CanStop = true;
            m_Program = new Program(this, Settings);
        }

        protected override void OnStart(string[] args)
        {
            m_shutdownEvent = new ManualResetEvent(false);
            m_thread = new Thread(ServiceMain);
            m_thread.Start();
            base.OnStart(args);
        }

        protected override void OnStop()
        {
            m_shutdownEvent.Set();
            if (m_Program != null)
            {
                m_Program.Stop();
            }
            // Waits at most ten seconds for the start thread.
            m_thread.Join(10000);
            base.OnStop();
        }

        protected void ServiceMain()
        {
            // code of service goes here
            m_Program.Start();
        }
    }
}
