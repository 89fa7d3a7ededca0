/*
 * Singleton that holds the program's settings and its manager objects, and runs the whole session.
 * The single instance is built when the class is first used, and its constructor reads the
 * settings from CalriLixConfiguration. Run calls Init, which loads an Application from
 * res\App.xaml and creates the OID, discovery, poller and updater managers. Run then shows the
 * discovery dialog modally and, once the dialog closes, saves the layout and configuration and
 * shuts the managers down. The manager properties stay null until Init has run, so they must not
 * be used before Run.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.IO;

namespace CalriLix.Cobramon
{
    internal class CobramonApp
    {
        /// <summary>
        /// Each path is BaseDirectory with a relative part appended, so the icons and the res
        /// folder sit under the program's own folder.
        /// </summary>
        public static readonly string ActiveIcon = AppDomain.CurrentDomain.BaseDirectory + @"res\Active.ico";
        public static readonly string DeadIcon = AppDomain.CurrentDomain.BaseDirectory + @"res\Dead.ico";
        public static readonly string ResourcePath = AppDomain.CurrentDomain.BaseDirectory + @"res\";
        public static readonly string DefaultDBLocation = AppDomain.CurrentDomain.BaseDirectory + @"firmware";

        /// <summary>
        /// Built once, when the class is first used; with a protected constructor, GetApp returns
        /// this same object on every call.
        /// </summary>
        protected static CobramonApp instance = new CobramonApp();
        public static CobramonApp GetApp()
        {
            return instance;
        }

        public void Run()
        {
            CalriLixDiscoveryDialog dialog = null;

            // Init must come first, since it creates the managers that the dialog and the shutdown
            // steps below depend on.
            Init();

            dialog = new CalriLixDiscoveryDialog();

            MainWindow = dialog.GetWindow();

            // ShowDialog blocks until the dialog closes, so everything after it is the shutdown
            // sequence.
            dialog.ShowDialog();
            dialog.SaveLayout();

            CalriLixConfiguration.Save();

            // The discovery manager is closed first; the poller is then stopped before it is
            // disposed.
            DManager.Close();
            PManager.Poller.stop();
            IDisposable disposable = PManager.Poller;
            if (disposable != null)
            {
                disposable.Dispose();
            }

        }

        private Window mainWindow;
        protected Application app;
        public Application App { get { return app;  } }

        public Window MainWindow
        {
            get { return mainWindow; }
            set { mainWindow = value; }
        }
        
        private OidManager oManager;
        public OidManager OManager
        {
            get { return oManager; }
            set { oManager = value; }
        }
        
        private DiscoManager dManager;
        public DiscoManager DManager
        {
            get { return dManager; }
            set { dManager = value; }
        }
        
        private PollerManager pManager;
        public PollerManager PManager
        {
            get { return pManager; }
            set { pManager = value; }
        }
        
        private UpdaterManager uManager;
        public UpdaterManager UManager
        {
            get { return uManager; }
            set { uManager = value; }
        }
        
        private string databaseLocation;
        public string DatabaseLocation
        {
            get { return databaseLocation; }
            set { databaseLocation = value; }
        }
        
        private int scrRefreshPeriod;
        public int ScrRefreshPeriod
        {
            get { return scrRefreshPeriod; }
            set { scrRefreshPeriod = value; }
        }
        
        private int advancedFeature;
        public int AdvancedFeature
        {
            get { return advancedFeature; }
            set { advancedFeature = value; }
        }
        
        private int cobramonLog;
        public int CobramonLog
        {
            get { return cobramonLog; }
            set { cobramonLog = value; }
        }
        
        private int cobramonDebug;
        public int CobramonDebug
        {
            get { return cobramonDebug; }
            set { cobramonDebug = value; }
        }
        private int ageToDie;
        public int AgeToDie
        {
            get { return ageToDie; }
            set { ageToDie = value; }
        }
        protected CobramonApp()
        {
            // Each setting comes from the "CommonSetting" section, and the third argument is the
            // fallback passed in, e.g. 2000 for the refresh period and 5000 for Age To Die.
            DatabaseLocation = CalriLixConfiguration.GetValue("CommonSetting", "Firmware Location", CobramonApp.DefaultDBLocation);
            ScrRefreshPeriod = CalriLixConfiguration.GetValue("CommonSetting", "SCR Refresh Period", 2000);
            AdvancedFeature = CalriLixConfiguration.GetValue("CommonSetting", "Advanced Feature", 0);
            CobramonLog = CalriLixConfiguration.GetValue("CommonSetting", "cobramon log", 0);
            CobramonDebug = CalriLixConfiguration.GetValue("CommonSetting", "cobramon debug", 0);
            AgeToDie = CalriLixConfiguration.GetValue("CommonSetting", "Age To Die", 5000);

            // The managers and window stay null here; Init and Run fill them in.
            app = null;
            OManager = null;
            DManager = null;
            PManager = null;
            UManager = null;
            MainWindow = null;

        }

        protected void Init()
        {
            FileStream fs = null;

            

            fs = File.OpenRead(ResourcePath + "App.xaml");
            if (fs == null)
            {
                return;
            }

            // The XAML is parsed into the Application object, and the stream is closed only after
            // Load has finished reading it.
            app = (Application)XamlReader.Load(fs);
            fs.Close(); 

            // The managers are created only after the Application has loaded.
            OManager = new OidManager();
            DManager = new DiscoManager();
            PManager = new PollerManager();
            UManager = new UpdaterManager();

        }

    }
}
