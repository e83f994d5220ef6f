/*
 * Stores user preferences in the application's Settings.Default behind static properties. Each
 * value is read once into a private static field when the class is first used, and the getters
 * return that cached copy. Every setter updates the field, writes the value to Settings.Default
 * and saves at once, so each assignment is its own save. Enum settings are stored as numbers and
 * cast back on load. ResetToDefaults assigns through these same setters to restore window
 * placement, stage and general preferences.
 */
namespace GenIA.Helpers {
    using GenIA.Properties;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    public class SettingsHelper {
        #region Class Fields

        /// <summary>
        /// Used by ResetToDefaults both as the size of the main and stage windows and to center
        /// them on screen.
        /// </summary>
        public static readonly Size DEFAULT_NORMAL_WINDOWS_SIZE = new(800, 600);

        /// <summary>
        /// Filled when the type is first initialized. Changes made straight on Settings.Default,
        /// not through these properties, are not picked up later.
        /// </summary>
        private static bool _Application_IsFirstTime = GenIA.Properties.Settings.Default.Application_IsFirstTime;
        private static bool _FrmMain_IsFirstTime = GenIA.Properties.Settings.Default.FrmMain_IsFirstTime;
        private static Point _FrmMain_Location = GenIA.Properties.Settings.Default.FrmMain_Location;
        private static Size _FrmMain_Size = GenIA.Properties.Settings.Default.FrmMain_Size;
        /// <summary>
        /// The stored number is cast straight to FormWindowState, and the setter writes it back as
        /// ushort.
        /// </summary>
        private static FormWindowState _FrmMain_WindowState = (FormWindowState)GenIA.Properties.Settings.Default.FrmMain_WindowState;
        private static bool _FrmStage_IsFirstTime = GenIA.Properties.Settings.Default.FrmStage_IsFirstTime;
        private static Point _FrmStage_Location = GenIA.Properties.Settings.Default.FrmStage_Location;
        private static Size _FrmStage_Size = GenIA.Properties.Settings.Default.FrmStage_Size;
        private static FormWindowState _FrmStage_WindowState = (FormWindowState)GenIA.Properties.Settings.Default.FrmStage_WindowState;
        private static bool _General_AutoSave = GenIA.Properties.Settings.Default.General_AutoSave;
        /// <summary>
        /// The stored number is cast to GraphicsQualities in the same way, and the setters write it
        /// back as ushort.
        /// </summary>
        private static GraphicsHelper.GraphicsQualities _General_GraphicsQuality = (GraphicsHelper.GraphicsQualities)GenIA.Properties.Settings.Default.General_GraphicsQuality;
        private static string _General_Language = GenIA.Properties.Settings.Default.General_Language;
        private static string _General_LastDialogDirectory = GenIA.Properties.Settings.Default.General_LastDialogDirectory;
        private static bool _General_TextToSpeech = GenIA.Properties.Settings.Default.General_TextToSpeech;
        private static bool _Stage_IsEmbedded = GenIA.Properties.Settings.Default.Stage_IsEmbedded;
        private static int _Stage_Fps = GenIA.Properties.Settings.Default.Stage_Fps;
        private static GraphicsHelper.GraphicsQualities _Stage_GraphicsQuality = (GraphicsHelper.GraphicsQualities)GenIA.Properties.Settings.Default.Stage_GraphicsQuality;

        #endregion Class Fields

        #region Class Properties

        public static bool Application_IsFirstTime {
            get {
                return _Application_IsFirstTime;
            }
            set {
                _Application_IsFirstTime = value;
                GenIA.Properties.Settings.Default.Application_IsFirstTime = _Application_IsFirstTime;
                // Saving inside every setter means a run of assignments does one save per
                // property.
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static bool FrmMain_IsFirstTime {
            get {
                return _FrmMain_IsFirstTime;
            }
            set {
                _FrmMain_IsFirstTime = value;
                GenIA.Properties.Settings.Default.FrmMain_IsFirstTime = _FrmMain_IsFirstTime;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static Point FrmMain_Location {
            get {
                return _FrmMain_Location;
            }
            set {
                _FrmMain_Location = value;
                GenIA.Properties.Settings.Default.FrmMain_Location = _FrmMain_Location;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static Size FrmMain_Size {
            get {
                return _FrmMain_Size;
            }
            set {
                _FrmMain_Size = value;
                GenIA.Properties.Settings.Default.FrmMain_Size = _FrmMain_Size;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static FormWindowState FrmMain_WindowState {
            get {
                return _FrmMain_WindowState;
            }
            set {
                _FrmMain_WindowState = value;
                GenIA.Properties.Settings.Default.FrmMain_WindowState = (ushort)_FrmMain_WindowState;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static bool FrmStage_IsFirstTime {
            get {
                return _FrmStage_IsFirstTime;
            }
            set {
                _FrmStage_IsFirstTime = value;
                GenIA.Properties.Settings.Default.FrmStage_IsFirstTime = _FrmStage_IsFirstTime;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static Point FrmStage_Location {
            get {
                return _FrmStage_Location;
            }
            set {
                _FrmStage_Location = value;
                GenIA.Properties.Settings.Default.FrmStage_Location = _FrmStage_Location;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static Size FrmStage_Size {
            get {
                return _FrmStage_Size;
            }
            set {
                _FrmStage_Size = value;
                GenIA.Properties.Settings.Default.FrmStage_Size = _FrmStage_Size;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static FormWindowState FrmStage_WindowState {
            get {
                return _FrmStage_WindowState;
            }
            set {
                _FrmStage_WindowState = value;
                GenIA.Properties.Settings.Default.FrmStage_WindowState = (ushort)_FrmStage_WindowState;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static bool General_AutoSave {
            get {
                return _General_AutoSave;
            }
            set {
                _General_AutoSave = value;
                GenIA.Properties.Settings.Default.General_AutoSave = _General_AutoSave;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static GraphicsHelper.GraphicsQualities General_GraphicsQuality {
            get {
                return _General_GraphicsQuality;
            }
            set {
                _General_GraphicsQuality = value;
                GenIA.Properties.Settings.Default.General_GraphicsQuality = (ushort)_General_GraphicsQuality;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// On read, the codes "1" and "2" are turned into "pt-BR" and "en-US" in the cached field
        /// only. Settings.Default keeps the code until the setter runs, and any other value is
        /// returned unchanged.
        /// </summary>
        public static string General_Language {
            get {
                if (_General_Language == "1") {
                    _General_Language = "pt-BR";
                }
                else if (_General_Language == "2") {
                    _General_Language = "en-US";
                }
                return _General_Language;
            }
            set {
                _General_Language = value;
                GenIA.Properties.Settings.Default.General_Language = _General_Language;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Returns the stored folder only while it exists. A missing, deleted or null path falls
        /// back to the user's Documents folder, and the stored value is left as it was.
        /// </summary>
        public static string General_LastDialogDirectory {
            get {
                if (Directory.Exists(_General_LastDialogDirectory)) {
                    return _General_LastDialogDirectory;
                }
                return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
            }
            set {
                _General_LastDialogDirectory = value;
                GenIA.Properties.Settings.Default.General_LastDialogDirectory = _General_LastDialogDirectory;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static bool General_TextToSpeech {
            get {
                return _General_TextToSpeech;
            }
            set {
                _General_TextToSpeech = value;
                GenIA.Properties.Settings.Default.General_TextToSpeech = _General_TextToSpeech;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static bool Stage_IsEmbedded {
            get {
                return _Stage_IsEmbedded;
            }
            set {
                _Stage_IsEmbedded = value;
                GenIA.Properties.Settings.Default.Stage_IsEmbedded = _Stage_IsEmbedded;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static int Stage_Fps {
            get {
                return _Stage_Fps;
            }
            set {
                _Stage_Fps = value;
                GenIA.Properties.Settings.Default.Stage_Fps = _Stage_Fps;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        public static GraphicsHelper.GraphicsQualities Stage_GraphicsQuality {
            get {
                return _Stage_GraphicsQuality;
            }
            set {
                _Stage_GraphicsQuality = value;
                GenIA.Properties.Settings.Default.Stage_GraphicsQuality = (ushort)_Stage_GraphicsQuality;
                GenIA.Properties.Settings.Default.Save();
            }
        }

        #endregion Class Properties

        #region Class Methods

        /// <summary>
        /// Assigns 16 properties through their setters, so each one saves on its own, and
        /// Stage_IsEmbedded is left unchanged. Both window IsFirstTime flags become true, while
        /// Application_IsFirstTime ends as false.
        /// </summary>
        public static void ResetToDefaults() {
            FrmMain_WindowState = FormWindowState.Normal;
            FrmMain_Size = DEFAULT_NORMAL_WINDOWS_SIZE;
            // Centers the default window on the primary screen. On a 1920x1080 screen this gives
            // (960 - 400, 540 - 300) = (560, 240).
            FrmMain_Location = new Point((Screen.PrimaryScreen.Bounds.Width / 2) - (DEFAULT_NORMAL_WINDOWS_SIZE.Width / 2), (Screen.PrimaryScreen.Bounds.Height / 2) - (DEFAULT_NORMAL_WINDOWS_SIZE.Height / 2));
            FrmMain_IsFirstTime = true;
            FrmStage_WindowState = FormWindowState.Normal;
            FrmStage_Size = DEFAULT_NORMAL_WINDOWS_SIZE;
            FrmStage_Location = new Point((Screen.PrimaryScreen.Bounds.Width / 2) - (DEFAULT_NORMAL_WINDOWS_SIZE.Width / 2), (Screen.PrimaryScreen.Bounds.Height / 2) - (DEFAULT_NORMAL_WINDOWS_SIZE.Height / 2));
            FrmStage_IsFirstTime = true;
            Stage_Fps = 30;
            Stage_GraphicsQuality = GraphicsHelper.GraphicsQualities.Medium;
            General_AutoSave = true;
            General_GraphicsQuality = GraphicsHelper.GraphicsQualities.Medium;
            General_Language = "pt-BR";
            // Null makes the getter fall back to Documents, because Directory.Exists returns false
            // for null.
            General_LastDialogDirectory = null;
            General_TextToSpeech = false;
            Application_IsFirstTime = false;
        }

        #endregion Class Methods
    }
}
