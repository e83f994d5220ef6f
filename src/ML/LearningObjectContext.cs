using GenIA.Helpers;
using System.Text.Json;

namespace GenIA.ML
{
    /// <summary>
    /// A machine-learning context: a named set of learning data the user creates from the
    /// flowcharts container (FrmMLAddContext). Contexts do not belong to a project: each is kept
    /// as one JSON file in the user's application data (ContextsFolder) and all are loaded at
    /// start into LearningObjectContexts.
    /// </summary>
    public class LearningObjectContext
    {
        private const string FILE_EXTENSION = ".json";

        private static readonly JsonSerializerOptions _jsonOptions = new() { WriteIndented = true };

        #region Class properties

        /// <summary>
        /// The contexts known to the program, oldest first (Program.Main fills it at start).
        /// </summary>
        public static List<LearningObjectContext> LearningObjectContexts { get; set; } = new();

        /// <summary>
        /// Where the context files are kept: %AppData%/GenIA/MLContexts (~/.config/GenIA/MLContexts
        /// on Linux).
        /// </summary>
        public static string ContextsFolder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "GenIA", "MLContexts");

        #endregion

        #region Properties

        /// <summary>
        /// Names the context's file, so renaming a context never renames a file and any name the
        /// user types is allowed.
        /// </summary>
        public Guid Id { get; set; }

        public string FriendlyName { get; set; }

        public DateTime CreationDate { get; set; }

        #endregion

        #region Class methods

        /// <summary>
        /// Reads every context file of ContextsFolder. A missing folder gives an empty list; a
        /// file that cannot be read or is not a context is skipped, so one damaged file does not
        /// stop the program from starting.
        /// </summary>
        public static List<LearningObjectContext> LoadContexts()
        {
            var contexts = new List<LearningObjectContext>();
            if (!Directory.Exists(ContextsFolder))
                return contexts;

            foreach (var filePath in Directory.GetFiles(ContextsFolder, "*" + FILE_EXTENSION))
            {
                try
                {
                    var context = JsonSerializer.Deserialize<LearningObjectContext>(File.ReadAllText(filePath), _jsonOptions);
                    if (context != null && context.FriendlyName.IsValidString() && context.Id != Guid.Empty)
                        contexts.Add(context);
                }
                catch (Exception ex) when (ex is JsonException || ex is IOException || ex is UnauthorizedAccessException)
                {
                    // Skipped: the other contexts are still usable.
                }
            }

            return contexts.OrderBy(c => c.CreationDate).ToList();
        }

        /// <summary>
        /// Whether a context already has this name (ignoring case and surrounding spaces, so two
        /// contexts cannot look alike).
        /// </summary>
        public static bool Exists(string friendlyName)
        {
            var name = friendlyName?.Trim();
            return LearningObjectContexts.Any(c => string.Equals(c.FriendlyName?.Trim(), name, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Creates a context with the name (checked by FrmMLAddContext: valid and not a
        /// duplicate), saves it and adds it to LearningObjectContexts.
        /// </summary>
        public static LearningObjectContext Create(string friendlyName)
        {
            var context = new LearningObjectContext
            {
                Id = Guid.NewGuid(),
                FriendlyName = friendlyName.Trim(),
                CreationDate = DateTime.Now
            };
            context.Save();
            LearningObjectContexts.Add(context);

            return context;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Writes the context to its file, creating the folder when needed.
        /// </summary>
        public void Save()
        {
            Directory.CreateDirectory(ContextsFolder);
            File.WriteAllText(GetFilePath(), JsonSerializer.Serialize(this, _jsonOptions));
        }

        private string GetFilePath() => Path.Combine(ContextsFolder, Id.ToString("N") + FILE_EXTENSION);

        #endregion
    }
}
