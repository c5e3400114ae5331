/*
 * Runs a speech service either as a Windows service or from the console, and also installs,
 * uninstalls, starts or stops that service. Main builds the settings in order: app config values
 * and a built-in Phonexia client come first, then settings.xml replaces everything if it loads,
 * then command-line arguments override on top. A Program instance holds the settings, creates the
 * speech engine and a WCF host in Start, and closes them in Stop. The static Instance and Service
 * fields let the static logging helpers reach the current instance and the service's event log.
 */
using System;
using System.ServiceModel;
using SpeechService;
using QuadaZa;
using System.Configuration;
using System.ServiceProcess;
using System.Collections.Generic;
using System.IO;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Reflection;
using SpeechClient.Models;
using SpeechClient.Phonexia;


namespace SpeechService
{
    partial class Program
    {
        /// <summary>
        /// Set by the constructor to the most recently created Program. WriteToLogFile reads
        /// settings through it, so a Program must exist before that is called.
        /// </summary>
        public static Program Instance = null;
        public SpeechServiceSettings SpeechServiceSettings;
        public List<SpeechClient.Models.SpeechClientSettings> SpeechClientSettings;
        /// <summary>
        /// Shared static, set by the constructor and null in console debug mode. Start, Stop and
        /// ReportError use it to choose between console-only and event-log behaviour.
        /// </summary>
        protected static SpeechService Service = null;
        public SpeechEngine SpeechEngine;
        /// <summary>
        /// Created and opened by Start, closed and cleared by Stop.
        /// </summary>
        public ServiceHost ServiceHost;

        /// <summary>
        /// Whitespace-only input counts as empty after trimming, e.g. "  " gives true and " a "
        /// gives false.
        /// </summary>
        public static bool IsNullOrWhiteSpace(string value)
        {
            if (value == null) return true;
            return string.IsNullOrEmpty(value.Trim());
        }

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            // App config values go in first, and they only survive if settings.xml is absent or
            // fails to load.
            var MySpeechServiceSettings = new SpeechServiceSettings {
                ServiceSettings = GetServiceSettings()
            };

            var phxPhonexiaClientSettings = GetPhonexiaClientSettings();
            MySpeechServiceSettings.SpeechClientSettings.Add(phxPhonexiaClientSettings);

            // A loaded settings.xml replaces the whole object, so the app config values and the
            // default Phonexia client above are discarded. Command-line arguments below still
            // override it.
            SpeechServiceSettings systemSettings = GetSettings();
            if (systemSettings != null)
            {
                MySpeechServiceSettings = systemSettings;
            }

            bool bInstall = false;
            bool bUnInstall = false;
            bool bStart = false;
            bool bStop = false;

            foreach (string arg in args)
            {
                string argument = arg;
                // A leading '/' is rewritten to '-', so "/debug" and "-debug" are handled alike.
                if (argument.Length > 0 && argument[0] == '/')
                {
                    // Win32 varients:
                    // -logpath:<dir>
                    // -talvavan:<ip|fqdn|service_name[:port]>
                    argument = "-" + argument.Substring(1);
                }

                // Each test is a case-insensitive prefix match, so "-DEBUG" and "-debugger" both
                // set debug. Unrecognised arguments are ignored without any message.
                if (argument.StartsWith("-talvavan:", true, null))
                {
                    MySpeechServiceSettings.ServiceSettings.TalvavanFull = argument.Substring("-talvavan:".Length);
                    // Splits into host and port. For example, "host" gives port 975 and
                    // "host:1234" gives 1234. With more than two parts, Talvavan and TalvavanPort keep their
                    // earlier values.
                    String[] Settings = MySpeechServiceSettings.ServiceSettings.TalvavanFull.Split(':');
                    if (Settings.Length == 1)
                    {
                        MySpeechServiceSettings.ServiceSettings.Talvavan = Settings[0];
                        MySpeechServiceSettings.ServiceSettings.TalvavanPort = 975;
                    }
                    else if (Settings.Length == 2)
                    {
                        MySpeechServiceSettings.ServiceSettings.Talvavan = Settings[0];
                        int iPort = MySpeechServiceSettings.ServiceSettings.TalvavanPort;
                        // A port that does not parse leaves TalvavanPort as it was.
                        if (int.TryParse(Settings[1], out iPort))
                        {
                            MySpeechServiceSettings.ServiceSettings.TalvavanPort = iPort;
                        }
                    }
                }
                else if (argument.StartsWith("-logpath:", true, null))
                {
                    // Nine is the length of "-logpath:", so "/logpath:C:\x.log" stores "C:\x.log".
                    MySpeechServiceSettings.ServiceSettings.LogPath = argument.Substring(9);
                }
                else if (argument.StartsWith("-debug", true, null))
                {
                    MySpeechServiceSettings.ServiceSettings.Debug = true;
                }
                else if (argument.StartsWith("-install", true, null))
                {
                    bInstall = true;
                }
                else if (argument.StartsWith("-uninstall", true, null))
                {
                    bUnInstall = true;
                }
                else if (argument.StartsWith("-start", true, null))
                {
                    bStart = true;
                }
                else if (argument.StartsWith("-stop", true, null))
                {
                    bStop = true;
                }
            }

            // Every mode needs Talvavan, because the service name below is built from it.
            if (String.IsNullOrEmpty(MySpeechServiceSettings.ServiceSettings.Talvavan))
            {
                Console.WriteLine("Invalid command line (Talvavan path is missing)!");
                return;
            }
            // With no mode flag the process runs as a Windows service. Otherwise the exclusive-or
            // of the five flags must be true, which holds when an odd number of them are set:
            // -install alone passes, while -install with -stop is rejected. When several flags
            // pass, the branches below take debug first, then start, stop, install and uninstall.
            if ((MySpeechServiceSettings.ServiceSettings.Debug || bInstall || bUnInstall || bStart || bStop) &&
                !(MySpeechServiceSettings.ServiceSettings.Debug ^ bInstall ^ bUnInstall ^ bStart ^ bStop))
            {
                Console.WriteLine("Invalid command line!");
                return;
            }

            // Install registers the service under this name. Start, stop and uninstall look it up
            // by this name, with start and stop comparing case-insensitively.
            string strServiceName = "ContactCenterSpeechService " + MySpeechServiceSettings.ServiceSettings.Talvavan;

            try
            {
                if (MySpeechServiceSettings.ServiceSettings.Debug)
                {
                    Console.CursorVisible = false;
                    // A null service makes Start build the engine without an event log.
                    var oMyProgram = new Program(null, MySpeechServiceSettings);
                    oMyProgram.Start();
                    // If Start left no socket handler, the key loop is skipped and the program
                    // stops at once.
                    if (oMyProgram.SpeechEngine.SocketHandler != null)
                    {
                        while (true)
                        {
                            // Polls every 100 ms, pumping socket events only while a socket
                            // exists, until a key is pressed or the handler becomes null.
                            while (!Console.KeyAvailable && oMyProgram.SpeechEngine.SocketHandler != null)
                            {
                                if (oMyProgram.SpeechEngine.SocketHandler.HasSocket)
                                {
                                    oMyProgram.SpeechEngine.SocketHandler.DoEvents();
                                }
                                System.Threading.Thread.Sleep(100);
                            }

                            ConsoleKeyInfo cki = Console.ReadKey(true);
                            // T runs DoTest and resumes polling, and any other key ends debug
                            // mode. If the handler became null, ReadKey still waits for a key
                            // before stopping.
                            if (cki.Key != ConsoleKey.T)
                            {
                                break;
                            }
                            else
                            {
                                oMyProgram.DoTest();
                            }
                        }
                    }

                    oMyProgram.Stop();
                }
                else if (bStart)
                {
                    // Description: Starts an installed Contact Center Speech Service (after reboot of the server)										
                    bool bFound = false;
                    foreach (ServiceController service in ServiceController.GetServices())
                    {
                        if (service.ServiceName.Equals(strServiceName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            bFound = true;
                            // Only a Stopped service is started. Any other status, including
                            // pending ones, is reported as already running.
                            if (service.Status == ServiceControllerStatus.Stopped)
                            {
                                service.Start();
                            }
                            else
                            {
                                Console.WriteLine("Failed to start service: Service '{0}' already running", strServiceName);
                            }
                            break;
                        }
                    }
                    if (!bFound)
                    {
                        Console.WriteLine("Failed to start service: Service '{0}' doesn't exist", strServiceName);
                    }
                }
                else if (bStop)
                {
                    bool bFound = false;
                    foreach (ServiceController service in ServiceController.GetServices())
                    {
                        if (service.ServiceName.Equals(strServiceName, StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Stop is requested whatever the current status is.
                            service.Stop();
                            bFound = true;
                            break;
                        }
                    }
                    if (!bFound)
                    {
                        Console.WriteLine("Failed to stop service: Service '{0}' doesn't exist", strServiceName);
                    }
                }
                else if (bInstall)
                {
                    string strAssenblyLoc = Assembly.GetExecutingAssembly().Location;
                    // The registered command line carries only -talvavan. Log path and debug are not
                    // stored, and the service reads other values from settings.xml and app config
                    // when it starts.
                    string strPath = string.Format(string.Format("\"{0}\" -talvavan:{1}", strAssenblyLoc, MySpeechServiceSettings.ServiceSettings.TalvavanFull));
                    string strDisplayName = "Contact Center Speech Service for " + MySpeechServiceSettings.ServiceSettings.Talvavan;
                    string strDescription = "Speech Service for QuadaZa/Syvonix Contact Center Administrator at " + MySpeechServiceSettings.ServiceSettings.Talvavan;
                    // The installer reports failure through its return value, which is printed
                    // here.
                    if (!SvcInstaller.ServiceInstaller.InstallService(strPath, strServiceName, strDisplayName, strDescription))
                    {
                        Console.WriteLine("Failed to install the service");
                    }
                }
                else if (bUnInstall)
                {
                    if (!SvcInstaller.ServiceInstaller.UnInstallService(strServiceName))
                    {
                        Console.WriteLine("Failed to uninstall the service");
                    }
                }
                else
                {
                    // ServiceBase.Run hands control to the service control manager and blocks
                    // until the service stops. The SpeechService constructor creates the Program
                    // that does the work.
                    ServiceBase[] ServicesToRun = new ServiceBase[]
                    {
                         new SpeechService(MySpeechServiceSettings)
                    };
                    ServiceBase.Run(ServicesToRun);
                }
            }
            catch (Exception e)
            {
                // Any exception from the chosen mode ends up here. In debug mode the console waits
                // for a key so the message stays readable.
                Console.WriteLine("Error: {0}", e.Message);
                if (MySpeechServiceSettings.ServiceSettings.Debug)
                {
                    Console.WriteLine("Press any key to close after fatal error ...");
                    Console.ReadKey();
                }
            }
        }

        /// <summary>
        /// Reads three appSettings keys. A key that is missing, empty or not an integer leaves the
        /// ServiceSettings default in place.
        /// </summary>
        private static ServiceSettings GetServiceSettings()
        {
            var result = new ServiceSettings();

            // FfmpegPath sets the transcode engine path.
            string tcPath = ConfigurationManager.AppSettings.Get("FfmpegPath");
            if (!String.IsNullOrEmpty(tcPath))
            {
                result.TranscodeEnginePath = tcPath;
            }

            int timeOut;
            if (Int32.TryParse(ConfigurationManager.AppSettings.Get("TranscodeTimeoutSeconds"), out timeOut))
            {
                result.TranscodeTimeoutSeconds = timeOut;
            }

            string strNrOfDaysToKeepLogFiles = ConfigurationManager.AppSettings.Get("NrOfDaysToKeepLogFiles");
            int iNrOfDaysToKeepLogFiles = 0;
            if (!String.IsNullOrEmpty(strNrOfDaysToKeepLogFiles) && Int32.TryParse(strNrOfDaysToKeepLogFiles, out iNrOfDaysToKeepLogFiles))
            {
                result.NrOfDaysToKeepLogFiles = iNrOfDaysToKeepLogFiles;
            }

            return result;
        }

        /// <summary>
        /// Builds the default engine client, which maps two-letter selectors to the engine's
        /// language names, e.g. "es" to SPANISH_AMERICAN. It is kept only when settings.xml does
        /// not load.
        /// </summary>
        private static PhonexiaClientSettings GetPhonexiaClientSettings()
        {
            var phxClientSettings = new PhonexiaClientSettings();
            phxClientSettings.ClientId = "DefaultEngine";
            phxClientSettings.Languages = new List<SpeechClient.Models.SpeechClientLanguage>()
            {
                new SpeechClient.Models.SpeechClientLanguage { Selector = "en", ClientLanguage = "ENGLISH" },
                new SpeechClient.Models.SpeechClientLanguage { Selector = "fr", ClientLanguage =  "FRENCH" },
                new SpeechClient.Models.SpeechClientLanguage { Selector = "cs", ClientLanguage =  "CZECH" },
                new SpeechClient.Models.SpeechClientLanguage { Selector = "nl", ClientLanguage =  "NL_NL" },
                new SpeechClient.Models.SpeechClientLanguage { Selector = "de", ClientLanguage =  "GERMAN" },
                new SpeechClient.Models.SpeechClientLanguage { Selector = "ru", ClientLanguage =  "RUSSIAN" },
                new SpeechClient.Models.SpeechClientLanguage { Selector = "sk", ClientLanguage =  "SLOVAK" },
                new SpeechClient.Models.SpeechClientLanguage { Selector = "hu", ClientLanguage =  "HUNGARIAN" },
                new SpeechClient.Models.SpeechClientLanguage { Selector = "pl", ClientLanguage =  "POLISH" },
                new SpeechClient.Models.SpeechClientLanguage { Selector = "es", ClientLanguage =  "SPANISH_AMERICAN" },
                new SpeechClient.Models.SpeechClientLanguage { Selector = "it", ClientLanguage =  "IT_IT" }
            };
            return phxClientSettings;
        }

        private static string GetSettingsFile()
        {
            // The file is looked for next to the entry assembly, so the lookup does not depend on
            // the working directory.
            return Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), "settings.xml");
        }

        /// <summary>
        /// Writes result, or a new default object when it is null, as XML to the given path,
        /// overwriting the file, and returns that same object.
        /// </summary>
        private static SpeechServiceSettings CreateSettings(string settings, SpeechServiceSettings result = null)
        {
            if (result == null)
            {
                result = new SpeechServiceSettings();
            }
            XmlSerializer serializer = new XmlSerializer(typeof(SpeechServiceSettings));
            StreamWriter writer = new StreamWriter(settings);
            serializer.Serialize(writer, result);
            writer.Close();
            return result;
        }

        /// <summary>
        /// Returns null when settings.xml is absent or cannot be read or deserialized, which tells
        /// Main to keep the settings it built.
        /// </summary>
        private static SpeechServiceSettings GetSettings()
        {
            SpeechServiceSettings result = null;

            try
            {
                string SettingsFile = GetSettingsFile();
                if (File.Exists(SettingsFile))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SpeechServiceSettings));
                    using (StreamReader reader = new StreamReader(SettingsFile))
                    {
                        result = (SpeechServiceSettings)serializer.Deserialize(reader);
                    }
                }
            }
            catch (Exception)
            {
                //Do nothing and simply return empty result
            }

            return result;
        }

        /// <summary>
        /// Each construction overwrites both statics, so the last Program created is the one the
        /// static helpers use.
        /// </summary>
        public Program(SpeechService Service, SpeechServiceSettings Settings)
        {
            Instance = this;
            Program.Service = Service;
            this.SpeechServiceSettings = Settings;
        }

        public void Start()
        {
            // Without a service the engine is built without an event log, and the start message is
            // not traced.
            if (Service == null)
            {
                this.SpeechEngine = new SpeechEngine(this.SpeechServiceSettings);
            }
            else
            {
                this.SpeechEngine = new SpeechEngine(this.SpeechServiceSettings, Service.EventLog);
                TraceMessage(
                    String.Format("Starting Speech engine with these settings: \nTalvavan: {0}\nPort:{1}",
                    SpeechServiceSettings.ServiceSettings.Talvavan,
                    SpeechServiceSettings.ServiceSettings.TalvavanPort));
            }

            // Closing an existing host first lets Start run again without leaving the old host
            // open.
            if (ServiceHost != null)
            {
                ServiceHost.Close();
            }
            // The WCF host serves this single engine-bound instance and is opened before the
            // engine starts.
            SpeechServiceWCF wCF = new SpeechServiceWCF(this.SpeechEngine);
            ServiceHost = new ServiceHost(wCF);
            ServiceHost.Open();

            this.SpeechEngine.Start();
        }

        public void Stop()
        {
            // The engine is stopped only when running under the service. In console debug mode
            // only the host is closed.
            if (Service != null)
            {
                this.SpeechEngine.Stop();
            }
            if (ServiceHost != null)
            {
                ServiceHost.Close();
                ServiceHost = null;
            }
        }

        public void TraceMessage(string Msg, bool debugOnly = false, EventLogEntryType msgtpe = EventLogEntryType.Information)
        {
            // Console output follows the Debug setting. The event log entry is written unless
            // debugOnly is set, using the given entry type, which defaults to Information.
            if (SpeechServiceSettings.ServiceSettings.Debug)
            {
                System.Console.WriteLine(Msg);
            }
            if (Program.Service.EventLog != null)
            {
                if (!debugOnly)
                {
                    Program.Service.EventLog.WriteEntry(Msg, msgtpe);
                }
            }
        }

        public static void ReportError(long lExportTaskID = -1, string Error = "", params object[] args)
        {
            // Error is a composite format string filled from args, e.g. ("Job {0} failed", 7)
            // gives "Job 7 failed". The text goes to the event log as an Error when running as a
            // service, and always to the console.
            string txt = string.Format(Error, args);
            if (Program.Service != null)
            {
                Program.Service.EventLog.WriteEntry(txt, EventLogEntryType.Error);
            }

            System.Console.WriteLine(txt);
        }

        public static void WriteToLogFile(string strMessage)
        {

            // LogPath is opened as a file and appended to, one line per call, and a null LogPath
            // writes nothing. Write failures are printed to the console and not rethrown.
            if (!(Program.Instance.SpeechServiceSettings.ServiceSettings.LogPath == null))
            {
                try
                {
                    using (StreamWriter sw = File.AppendText(Program.Instance.SpeechServiceSettings.ServiceSettings.LogPath))
                    {
                        sw.WriteLine(strMessage);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Cannot write to logfile {0}: {1}", Program.Instance.SpeechServiceSettings.ServiceSettings.LogPath, ex.Message);
                    return;
                }
            }
        }
    }
}
