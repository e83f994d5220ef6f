/*
 * Keeps one project's descriptive data and, through static members, runs the whole project
 * lifecycle: a temporary workspace folder, loading and saving controls, undo snapshots, and a
 * status that the main form reflects. A .GenIA file is a zip of that folder. It holds project.json
 * (one JSON line with the properties below), progcontrols.json (one "{TypeName:json}" line per
 * control) and a Media folder. Open extracts the archive into TempPath, LoadProgControls rebuilds
 * the controls from it in three phases, and Save zips the folder again. Path, FileName, TempPath,
 * the undo stack and CurrentStatus are static, so every method works on the one open workspace,
 * and SetupBaseFolders must have set TempPath before anything reads or writes files there.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text.Json.Serialization;
using System.Windows.Forms;

namespace GenIA
{
    /// <summary>
    /// Instances carry only the metadata stored in project.json; the static members below act on
    /// the workspace shared by the whole program.
    /// </summary>
    public class Project
    {
        #region Concrete Auto-Properties

        public string                   Title        { get; set; }
        public string                   Description  { get; set; }
        public string                   Authorship   { get; set; }
        public string                   Keywords     { get; set; }
        public DateTime                 CreationDate { get; set; }
        public string                   Language     { get; set; }
        /// <summary>
        /// Compared with the application version in Open; its Major part decides how many legacy
        /// update passes UpdateObjectFromLegacy runs.
        /// </summary>
        public Version                  Version      { get; set; }
        public Serials.GSize            CanvasSize   { get; set; }

        #endregion


        #region Constructors

        /// <summary>
        /// Defaults for a new project are empty text fields, the current time, the configured
        /// language, the running assembly's version and the 1280 by 720 canvas.
        /// </summary>
        public Project()
        {
            this.Title        = String.Empty;
            this.Description  = String.Empty;
            this.Authorship   = String.Empty;
            this.Keywords     = String.Empty;
            this.CreationDate = DateTime.Now;
            this.Language     = Helpers.SettingsHelper.General_Language;
            this.Version      = Assembly.GetExecutingAssembly().GetName().Version;
            this.CanvasSize   = DEFAULT_CANVAS_SIZE;
        }

        /// <summary>
        /// System.Text.Json uses this constructor in FromJson and matches each parameter to the
        /// property of the same name, so renaming one without the other breaks loading.
        /// </summary>
        [JsonConstructor]
        public Project(string title, string description, string authorship, string keywords, DateTime creationDate, string language, Version version, Serials.GSize canvasSize)
        {
            this.Title        = title;
            this.Description  = description;
            this.Authorship   = authorship;
            this.Keywords     = keywords;
            this.CreationDate = creationDate;
            this.Language     = language;
            this.Version      = version;
            this.CanvasSize   = canvasSize;
        }

        #endregion


        #region Json



        /// <summary>
        /// Uses Json data to create and initialize a new Project.
        /// </summary>
        /// <param name="jsonString">Json data</param>
        /// <returns>A new Project instance</returns>
        public static Project FromJson(string jsonString)
        {
            // Malformed JSON throws here; CreateStarting and Open catch it and fall back to a
            // blank project.
            return (System.Text.Json.JsonSerializer.Deserialize<Project>(jsonString));
        }

        /// <summary>
        /// Serializes the current Project into a Json string.
        /// </summary>
        /// <returns>Json string</returns>
        public string ToJson()
        {
            return (System.Text.Json.JsonSerializer.Serialize<Project>(this));
        }

        /// <summary>
        /// Each control type named in progcontrols.json must expose a public static
        /// FromJson(string), which LoadProgControls invokes by reflection and whose return value it
        /// discards.
        /// </summary>
        const string JSON_DESERIALIZER_METHOD_NAME  = "FromJson";
        /// <summary>
        /// Types loaded from a project of an older major version must also expose a public static
        /// JsonUpdateFromLegacy(string, int), taking the JSON and the major version it was written
        /// for.
        /// </summary>
        const string JSON_UPDATELEGACY_METHOD_NAME  = "JsonUpdateFromLegacy";
        const string JSON_PROGCONTROLS_FILE_NAME    = "progcontrols.json";
        const string JSON_PROJECT_FILE_NAME         = "project.json";

        /// <summary>
        /// Upgrades one control line step by step to the running major version. The starting
        /// version is the open project's Version.Major, or the application's when no project is
        /// set, in which case the line is returned unchanged. For a project at major 1 and an
        /// application at major 3, JsonUpdateFromLegacy runs twice, with 1 and then 2, and each
        /// pass feeds the next. The JSON passed is the whole "{TypeName:json}" line, wrapper
        /// included.
        /// </summary>
        public static string UpdateObjectFromLegacy(Type type, string strJson)
        {
            int old = (Program.TheFrmMain.CurrentProject != null ? Program.TheFrmMain.CurrentProject.Version.Major : Helpers.GeneralHelper.AppVersion.Major);
            if (old >= Helpers.GeneralHelper.AppVersion.Major)
                return strJson;

            var miUpdateLegacy = type.GetMethod(JSON_UPDATELEGACY_METHOD_NAME);
            while (old < Helpers.GeneralHelper.AppVersion.Major)
            {
                var args = new object[] { strJson, old };
                strJson = (string)miUpdateLegacy.Invoke(null, args);
                old++;
            }
            return strJson;
        }

        #endregion


        #region Internal Static

        /// <summary>
        /// Version given to a project whose archive has no readable project.json.
        /// </summary>
        static readonly Version LEGACY_VERSION = new Version(1, 2, 0);

        public static readonly Serials.GSize DEFAULT_CANVAS_SIZE = new Serials.GSize(1280, 720);

        /// <summary>
        /// TempPath is this folder under the system temp path, and it is reused between runs; that
        /// is how CreateStarting finds a project that was never saved.
        /// </summary>
        const string TEMP_FOLDER_NAME  = "GenIA.tmp";
        const string MEDIA_FOLDER_NAME = "Media";

        /// <summary>
        /// Path is a directory without a trailing separator and FileName has no extension, both set
        /// by SetPathAndFileName. TempPath and MediaPath end with a backslash, so file names are
        /// appended to them directly.
        /// </summary>
        static string FileName      { get; set; } = null;
        static string Path          { get; set; } = null;
        static string TempPath      { get; set; } = null;
        public static string MediaPath      { get; set; } = null;



        /// <summary>
        /// Undo stack with the last 20 modified ProgControls only
        /// </summary>
        public static Stack<List<string>>   UndoStack   { get; set; } = new Stack<List<string>>();
        /// <summary>
        /// Read by the Is... properties; this class changes it only through SetCurrentStatus, which
        /// applies the transition rule.
        /// </summary>
        public static Status                CurrentStatus   { get; set; } = Status.None;
        /// <summary>
        /// Save moves through Saving and Saved, Close through Closing and Closed, and
        /// LoadProgControls through Opening, OpenPostProcessing and Open. New sets New, and
        /// SetEditing sets Editing.
        /// </summary>
        public enum Status
        {
            None,
            PreparingWorkspace,
            Editing,
            New,
            Opening,
            OpenPostProcessing,
            Open,
            Closing,
            Closed,
            Saving,
            Saved
        }
        /// <summary>
        /// True only in the four settled states; undo snapshots and autosaves are taken only then.
        /// </summary>
        public static bool IsReadyToInteract { get {
                return   (CurrentStatus == Status.New
                       || CurrentStatus == Status.Editing
                       || CurrentStatus == Status.Open
                       || CurrentStatus == Status.Saved);
            } }
        /// <summary>
        /// Covers the states from workspace preparation up to the end of post-processing.
        /// </summary>
        public static bool IsOpening { get {
                return   (CurrentStatus == Status.PreparingWorkspace
                       || CurrentStatus == Status.Opening
                       || CurrentStatus == Status.OpenPostProcessing);
            } }
        public static bool IsClosing { get {
                return (CurrentStatus == Status.Closing);
            } }

        /// <summary>
        /// Records the current controls as one undo snapshot. It uses the same "{TypeName:json}"
        /// line format as progcontrols.json, so Undo can write the snapshot straight back to that
        /// file.
        /// </summary>
        public static void SaveStateForUndo()
        {
            if (!IsReadyToInteract)
                return;

            var progControlStateForUndo = new List<string>();
            foreach (var pc in ProgControl.ProgControls)
            {
                if (pc.IsTemporary)
                    continue;
                if (pc is SrcMedia srcMedia && srcMedia.IsInternalMedia)
                    continue;

                // Parentless flow controls and operands are left out of snapshots only;
                // UpdateProgControlsInTempFolder keeps them in the saved file.
                if (pc is FlowControl || pc is Operand) {
                    if (pc.Parent == null)
                        continue;
                }

                string json = pc.ToJson();
                if (!String.IsNullOrEmpty(json))
                    progControlStateForUndo.Add("{" + pc.GetType().Name + ":" + json + "}");
            }

            //Keep the Undo stack with the last 20 changes only
            if (UndoStack.Count >= 20)
            {
                // ToArray lists the newest snapshot first, so re-pushing from the second-to-last
                // index down to 0 drops only the oldest and keeps the order. With 20 stored, 19
                // remain, and the push below brings the count back to 20.
                var aStack = UndoStack.ToArray();
                UndoStack.Clear();
                for (var i = aStack.Length - 2; i >= 0; i--)
                    UndoStack.Push(aStack[i]);
            }
            UndoStack.Push(progControlStateForUndo);

            //Auto-Save in TempPath
            if (Helpers.SettingsHelper.General_AutoSave)
            {
                // The counter lives across calls and advances only while the setting is on, so
                // turning auto-save off pauses the count rather than resetting it.
                _autoSaveCounter++;
                if (_autoSaveCounter >= 10)
                {
                    _autoSaveCounter = 0;
                    // Every 10th snapshot autosaves on the UI thread, which owns the controls it
                    // reads, once the current event is done. The status is checked again because
                    // it may change before then. Save(false, true) returns without a dialog when no
                    // file name is set.
                    Program.TheFrmMain.BeginInvoke((Action)(() => {
                        if (!IsReadyToInteract)
                            return;
                        UpdateProjectInfoInTempFolder(Program.TheFrmMain.CurrentProject);
                        UpdateProgControlsInTempFolder();
                        Save(false, true);
                    }));
                }
            }
        }
        static int _autoSaveCounter = 0;

        /// <summary>
        /// Restores the most recent snapshot by writing its lines to progcontrols.json in TempPath,
        /// clearing the workspace silently and reloading through LoadProgControls, so each undo is
        /// a full reload. An empty stack does nothing, and the popped snapshot leaves the stack.
        /// </summary>
        public static void Undo()
        {
            if (UndoStack.Count == 0)
                return;

            Application.UseWaitCursor= true;
            var steps = UndoStack.Pop();
            // Save ProgControls states to file
            var progControlsToUndoPath = TempPath + JSON_PROGCONTROLS_FILE_NAME;
            // Deleted first because the writer below opens in append mode; the file then holds
            // only this snapshot.
            if (File.Exists(progControlsToUndoPath))
                File.Delete(progControlsToUndoPath);
            using (var sw = new StreamWriter(progControlsToUndoPath, true)) {
                foreach (var step in steps) {
                    sw.WriteLine(step);
                }
                sw.Close();
            }
            // Close current workspace, selecting the first FlowchartTab; the project keeps its file
            var (path, fileName) = (Path, FileName);
            // WorkspacePrepare clears Path and FileName, so they are kept in the tuple above and
            // put back afterwards; otherwise the next Save would ask for a file again.
            WorkspacePrepare(true, false);
            (Path, FileName) = (path, fileName);
            // Load ProgControls states from file
            LoadProgControls();
            // Select the first SrcFlowchart
            Program.TheFrmMain.CtnSrcFlowcharts.SelectStart(true);

            // Forces Editing after LoadProgControls leaves the status at Open, so closing asks to
            // save the undone state.
            SetEditing(true);
            Application.UseWaitCursor = false;
        }
        #endregion


        #region Static Methods

        /// <summary>
        /// Empties every static control list by repeatedly deleting its last item and adding each
        /// Delete's return value to progress for the progress bar. Each loop ends only when Delete
        /// removes the item from its own list. Internal audio and image media are kept: their loops
        /// work on a filtered copy, so the copy is shrunk by hand after each Delete while the
        /// internal items stay in the real list.
        /// </summary>
        static void ClearControlsStaticLists(ref int progress, bool showProgress)
        {
            while (Costume.Costumes.Count > 0)         { progress += Costume.Costumes[Costume.Costumes.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (FlwDecide.FlwDecides.Count > 0)     { progress += FlwDecide.FlwDecides[FlwDecide.FlwDecides.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (FlwSequential.FlwSequentials.Count > 0) { progress += FlwSequential.FlwSequentials[FlwSequential.FlwSequentials.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (OpnBoolean.Booleans.Count > 0)      { progress += OpnBoolean.Booleans[OpnBoolean.Booleans.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (OpnColor.Colors.Count > 0)          { progress += OpnColor.Colors[OpnColor.Colors.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (OpnFunction.Functions.Count > 0)    { progress += OpnFunction.Functions[OpnFunction.Functions.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (OpnLiteral.Literals.Count > 0)      { progress += OpnLiteral.Literals[OpnLiteral.Literals.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (OpnOperator.Operators.Count > 0)    { progress += OpnOperator.Operators[OpnOperator.Operators.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (MirActAvatar.MirActAvatars.Count > 0)     { progress += MirActAvatar.MirActAvatars[MirActAvatar.MirActAvatars.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (MirActObject.MirActObjects.Count > 0)    { progress += MirActObject.MirActObjects[MirActObject.MirActObjects.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (MirFlowchart.MirFlowcharts.Count > 0)   { progress += MirFlowchart.MirFlowcharts[MirFlowchart.MirFlowcharts.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (MirMedImage.MirMedImages.Count > 0) { progress += MirMedImage.MirMedImages[MirMedImage.MirMedImages.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (MirMedAudio.MirMedAudios.Count > 0) { progress += MirMedAudio.MirMedAudios[MirMedAudio.MirMedAudios.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (MirPencil.MirPencils.Count > 0)         { progress += MirPencil.MirPencils[MirPencil.MirPencils.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (MirVariable.MirVariables.Count > 0)     { progress += MirVariable.MirVariables[MirVariable.MirVariables.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (SrcActAvatar.SrcActAvatars.Count > 0)     { progress += SrcActAvatar.SrcActAvatars[SrcActAvatar.SrcActAvatars.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (SrcActObject.SrcActObjects.Count > 0)   { progress += SrcActObject.SrcActObjects[SrcActObject.SrcActObjects.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (SrcFlowchart.SrcFlowcharts.Count > 0)   { progress += SrcFlowchart.SrcFlowcharts[SrcFlowchart.SrcFlowcharts.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            while (SrcFont.SrcFonts.Count > 0)             { progress += SrcFont.SrcFonts[SrcFont.SrcFonts.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            // Prepare Media Audios
            var audiosToKeep = SrcMedAudio.SrcMedAudios.FindAll(x => !x.IsInternalMedia); //Internal Media will not be deleted
            while (audiosToKeep.Count > 0)                 { progress += audiosToKeep[audiosToKeep.Count - 1].Delete(); audiosToKeep.Remove(audiosToKeep[audiosToKeep.Count - 1]); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            // Prepare Media Images
            var imagesToKeep = SrcMedImage.SrcMedImages.FindAll(x => !x.IsInternalMedia); //Internal Media will not be deleted
            while (imagesToKeep.Count > 0)                 { progress += imagesToKeep[imagesToKeep.Count - 1].Delete(); imagesToKeep.Remove(imagesToKeep[imagesToKeep.Count - 1]); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            // More Prepares...
            while (SrcPencil.SrcPencils.Count > 0)         { progress += SrcPencil.SrcPencils[SrcPencil.SrcPencils.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); } 
            while (SrcVariable.SrcVariables.Count > 0)     { progress += SrcVariable.SrcVariables[SrcVariable.SrcVariables.Count - 1].Delete(); if (showProgress) Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress); }
            // One extra step counts the temporary controls below, which are disposed without
            // counting each one.
            progress += 1;
            foreach (var pc in ProgControl.TemporaryProgControls)
                pc.Dispose();
            ProgControl.TemporaryProgControls.Clear();
        }

        #region Close

        /// <summary>
        /// Closes the active project. Please, check IsChanged before calling this method.
        /// </summary>
        /// <param name="silent">Don't show 'Closing' message and do not reset the stage and sprites</param>
        public static bool Close(bool silent = false)
        {
            // Always returns true. It wipes and recreates the temp folder, with internal media,
            // before clearing the workspace, so any unsaved work in TempPath is gone afterwards.
            Helpers.CursorsHelper.SetWait(true);
            SetCurrentStatus(Status.Closing);
            var suspendedForm = Helpers.LayoutHelper.SuspendDrawing();
            if (!silent)
                Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_Closing);

            SetupBaseFolders(true);
            WorkspacePrepare(silent, !silent);
            Program.TheFrmMain.WorkspaceEnable(false);
            Program.TheFrmStageBackdropChange.DestroyTheSeqBackdrop();

            if (!silent)
                Helpers.GeneralHelper.ShowActivityMessage();

            // Cleared after the workspace is gone; from now on UpdateObjectFromLegacy falls back
            // to the application version.
            Program.TheFrmMain.CurrentProject = null;

            Helpers.CursorsHelper.SetWait(false);
            SetCurrentStatus(Status.Closed);
            // Drawing resumes only if SuspendDrawing returned a form, the same guard
            // LoadProgControls uses.
            if (suspendedForm != null)
                Helpers.LayoutHelper.ResumeDrawing(null);
            return true;
        }
        /// <summary>
        /// Returns if closing the Project is allowed. If current project isn't saved,
        /// asks the user if he wants to save the changes made so far.
        /// </summary>
        public static bool CloseIsAllowed()
        {
            // Only the Editing status counts as unsaved; a project in the New, Open or Saved
            // status closes without asking.
            if (CurrentStatus != Status.Editing)
                return true;
            var d = FrmGenie.Show(Localization.MessageStrings.Project_Close_SaveChangesQuestion, FrmGenie.DialogButtons.YesNoCancel, FrmGenie.DialogIcons.Question);
            if (d == DialogResult.Yes)
            {
                // Save only zips TempPath, so the live controls are written to progcontrols.json
                // first.
                UpdateProgControlsInTempFolder();
                // A cancelled save dialog keeps the project open.
                return Save();
            }
            else if (d == DialogResult.No)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Called only from SetupBaseFolders, when it has just created the temp folder.
        /// </summary>
        static void CreateInternalMedia()
        {
            SrcMedImage.CreateSinglePiInstance();
            SrcMedImage.CreatePiSequenceInstances();
            SrcMedAudio.CreateMeowsInstances();
        }

        #endregion


        #region Project Creation
        /// <summary>
        /// Creates a project on GenIA start.
        /// <para>Tries to open the unsaved (UnsavedProject/project.json) project, if any is found.</para>
        /// <para>Allways returns a project, new or as found.</para>
        /// </summary>
        public static Project CreateStarting()
        {
            Project p = null;
            // If TempPath is unset or the folder is absent, this is false; an empty or missing
            // project.json gives a null json. Either way a fresh project is made below.
            if (Directory.Exists(TempPath))
            {
                var json = ReadInfo(TempPath + JSON_PROJECT_FILE_NAME);
                if (json != null)
                {
                    try {
                        p = Project.FromJson(json);
                    } catch {
                        // Unreadable project info gives a blank project, whose empty title leads
                        // to the restore question below.
                        p = new Project(String.Empty, String.Empty, String.Empty, String.Empty, DateTime.Now, Helpers.SettingsHelper.General_Language, Helpers.GeneralHelper.AppVersion, DEFAULT_CANVAS_SIZE);
                    }
                    // A non-empty title means the temp folder belongs to a project that was saved,
                    // because Save gives every project a title. Such a folder is not offered for
                    // restore, and a new project replaces it.
                    if (!Helpers.GeneralHelper.IsValidString(p.Title))
                    {
                        if (FrmGenie.Show(Localization.MessageStrings.Project_UnsavedQuestion, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) == DialogResult.Yes)
                        {
                            // Rewrites project.json from the parsed object; this matters when the
                            // fallback above replaced unreadable data.
                            UpdateProjectInfoInTempFolder(p);
                            WorkspacePrepare(true);
                            // A restored project starts as Editing, forced past the Open status
                            // that LoadProgControls leaves, so closing it asks to save. A failed
                            // load falls through to a new project.
                            if (LoadProgControls())
                                SetCurrentStatus(Status.Editing, true);
                            else
                                p = null;
                        }
                        else
                            p = null;
                    }
                    else
                        p = null;
                }
            }
            if (p == null)
            {
                // Wipes the temp folder and creates it again with internal media before the new
                // project is set up.
                SetupBaseFolders(true);
                p = new Project();
                New(true);
            }
            return p;
        }

        #endregion


        #region LoadProgControls

        /// <summary>
        /// Returns the text between the first colon and the final character of a "{TypeName:json}"
        /// line. For "{Ab:{x}}" (length 8, colon at index 3), i is 2 and Substring(4, 3) returns
        /// "{x}". Colons inside the JSON do no harm because only the first one is used.
        /// </summary>
        public static string GetControlJsonString(string typeAndControl)
        {
            var i = typeAndControl.IndexOf(':') - 1;
            return typeAndControl.Substring(i + 2, typeAndControl.Length - i - 3);
        }

        /// <summary>
        /// Returns the text between the opening brace and the first colon: for "{Ab:{x}}", i is 2
        /// and Substring(1, 2) gives "Ab". A line with no colon gives a length of -2, and Substring
        /// throws.
        /// </summary>
        public static string GetControlTypeName(string typeAndControl)
        {
            var i = typeAndControl.IndexOf(':') - 1;
            return typeAndControl.Substring(1, i);
        }

        /// <summary>
        /// Rebuilds all controls from progcontrols.json in TempPath in three phases, shown as (1/3)
        /// to (3/3). It deserializes each line through its type's FromJson, binds the created
        /// controls to each other, then builds visuals and checks errors. When the file is missing
        /// it alerts and returns false before the status is touched. A FromJson failure resets the
        /// status and rethrows. On success the backdrop is redrawn and the status ends at Open.
        /// </summary>
        public static bool LoadProgControls()
        {
            var suspendedForm = Helpers.LayoutHelper.SuspendDrawing();
            // Open ProgControls File
            var filePath = TempPath + JSON_PROGCONTROLS_FILE_NAME;
            if (!File.Exists(filePath))
            {
                if (suspendedForm != null) Helpers.LayoutHelper.ResumeDrawing(null);
                Helpers.GeneralHelper.ShowActivityMessage();
                Helpers.CursorsHelper.SetWait(false);
                Helpers.GeneralHelper.AlertMessage(Localization.MessageStrings.Project_Open_MainFlowchartNotFound);
                return false;
            }
            // From here until Open, SetCurrentStatus refuses other statuses and SetEditing returns
            // early, so calls to SetEditing made while controls are built leave the status alone.
            SetCurrentStatus(Status.Opening);
            var jsonLines = File.ReadAllLines(filePath);
            // Load ProgControls
            int totalPhases = 3;
            int phase = 1, p;
            int maxValue = jsonLines.Length;
            Program.TheFrmGenie.SetProgressBar(maxValue);
            // Updates the message about ten times: 250 lines update it on every 25th line, and
            // fewer than 10 lines update it on every line.
            int everyCounter = Math.Max(1, maxValue / 10);
            // Type and FromJson lookups are cached per type name, so reflection runs once per
            // distinct type rather than once per line.
            var dictCache = new Dictionary<string, Type>();
            var dictMethod = new Dictionary<string, MethodInfo>();
            var projectAssembly = Assembly.GetExecutingAssembly().GetName().Name;

            for (int i = 0; i < maxValue; i++)
            {
                if (i % everyCounter == 0)
                    Helpers.GeneralHelper.ShowActivityMessage($"{Localization.MessageStrings.Project_Status_Loading} ({phase}/{totalPhases}){Environment.NewLine}{Localization.MessageStrings.Project_Status_Loading_LoadingControls}", i);
                string controlType = GetControlTypeName(jsonLines[i]);
                if (!dictCache.TryGetValue(controlType, out var type))
                {
                    // The type is looked up as "<assembly name>.<TypeName>", so control classes
                    // must sit in a namespace equal to the assembly name. throwOnError true makes
                    // an unknown name throw.
                    type = Type.GetType(projectAssembly + "." + controlType, true)!;
                    dictCache[controlType] = type;
                    dictMethod[controlType] = type.GetMethod(JSON_DESERIALIZER_METHOD_NAME)!;
                }
                var mi = dictMethod[controlType];
                var args = new object[] { UpdateObjectFromLegacy(type, jsonLines[i]) };
                try {
                    mi.Invoke(null, args);
                }
                catch (TargetInvocationException tiex) {
                    // The reflection wrapper is removed so callers see the exception thrown inside
                    // FromJson. Drawing is resumed and the status freed first, so later statuses
                    // (Closing, New) are not refused.
                    if (suspendedForm != null) Helpers.LayoutHelper.ResumeDrawing(null);
                    SetCurrentStatus(Status.None, true);
                    throw tiex.InnerException ?? tiex;
                }
            }
            phase++;

            // Post Process and Bind to ProgControls
            SetCurrentStatus(Status.OpenPostProcessing);
            // The maximum sums the lists the binding passes walk. p is passed by ref, so the bar
            // advances through all six passes against this one total.
            maxValue = MirActAvatar.MirActAvatars.Count
                     + MirActObject.MirActObjects.Count
                     + MirFlowchart.MirFlowcharts.Count
                     + MirMedAudio.MirMedAudios.Count
                     + MirMedImage.MirMedImages.Count
                     + MirPencil.MirPencils.Count
                     + MirVariable.MirVariables.Count
                     + FlwSequential.FlwSequentials.Count
                     + FlwDecide.FlwDecides.Count
                     + FlowControl.FlowControls.Count
                     + ProgControl.ProgControls.Count
                     + Costume.Costumes.Count;

            Program.TheFrmGenie.SetProgressBar(maxValue);
            // Shows a message every twentieth of the total, and at least every item when the total
            // is under 20.
            everyCounter = (int)(maxValue / 20f);
            if (everyCounter == 0)
                everyCounter = 1;

            p = 0;
            OpnMirror.BindAllToSources(        phase, totalPhases, ref p, everyCounter);
            FlwSequential.RebuildAllTargetFlowControls(phase, totalPhases, ref p, everyCounter);
            FlwDecide.RebuildAllTargetFlowControls(   phase, totalPhases, ref p, everyCounter);
            FlowControl.RebuildAllSourceFlowControls(  phase, totalPhases, ref p, everyCounter);
            ProgControl.BindAllToParent(              phase, totalPhases, ref p, everyCounter);
            Costume.BindAllToOwners(                    phase, totalPhases, ref p, everyCounter);
            phase++;

            // The visual passes use the same scheme with their own total and counter.
            maxValue = SourceControl.SourceControls.Count
                     + FlowControl.FlowControls.Count
                     + Operand.Operands.Count
                     + ProgControl.ProgControls.Count
                     + SrcFlowchart.SrcFlowcharts.Count;

            Program.TheFrmGenie.SetProgressBar(maxValue);
            everyCounter = (int)(maxValue / 20f);
            if (everyCounter == 0)
                everyCounter = 1;

            p = 0;
            SourceControl.DoAllVisuals(phase, totalPhases, ref p, everyCounter);
            FlowControl.DoAllVisuals(  phase, totalPhases, ref p, everyCounter);
            Operand.DoAllVisuals(        phase, totalPhases, ref p, everyCounter);
            ProgControl.CheckAllHasErrorsAndIsConnected(phase, totalPhases, ref p, everyCounter);
            SrcFlowchart.DoScaleAll(       phase, totalPhases, ref p, everyCounter);

            Program.TheFrmStageBackdropChange.DrawTheSeqBackdrop();

            Program.TheFrmGenie.SetProgressBar(0);
            Helpers.GeneralHelper.ShowActivityMessage();
            if (suspendedForm != null)
                Helpers.LayoutHelper.ResumeDrawing(null);
            // Accepted even from OpenPostProcessing, because Open is one of the two statuses the
            // rule in SetCurrentStatus lets through.
            SetCurrentStatus(Status.Open);
            Application.UseWaitCursor = false;
            return true;
        }

        #endregion


        #region New, Open

        /// <summary>
        /// Creates a new project (makes the same as Close() and then create a new one)
        /// <para>Note: While appIsStarting, doesn't set IsOpening flag, doesn't show a message box and doesn't close the current Project.Close()</para>
        /// </summary>
        public static void New(bool appIsStarting = false)
        {
            // At start-up the workspace is only cleared silently. Otherwise the current project is
            // closed unless it is already Closed, which also wipes TempPath.
            if (appIsStarting)
                WorkspacePrepare(true);
            else if (CurrentStatus != Status.Closed)
                Close(false);

            Program.TheFrmMain.CtnSrcFlowcharts.AddSrcFlowchart(); // Add Start FlowchartTab with a new SourceFlowchart
            Program.TheFrmMain.WorkspaceEnable(true);
            Program.TheFrmMain.CtnSrcFlowcharts.Refresh();
            Program.TheFrmStageBackdropChange.CreateTheSeqBackdrop();
            Program.TheFrmStageBackdropChange.DrawTheSeqBackdrop();
            // Set after the backdrop exists, so the project counts as ready to interact only once
            // the workspace is built.
            SetCurrentStatus(Status.New);
        }

        /// <summary>
        /// Lets the user pick a .GenIA file, closes the current project and extracts the archive
        /// into a freshly cleaned TempPath. It returns the file's Project, or null when the dialog
        /// is cancelled or the project comes from a newer version. Controls are not loaded here;
        /// progcontrols.json is left in TempPath for LoadProgControls.
        /// </summary>
        public static Project Open()
        {
            using var openFileDialog = new OpenFileDialog()
            {
                Title                   = Localization.LabelStrings.Dialog_OpenProject_Title,
                InitialDirectory        = GenIA.Helpers.SettingsHelper.General_LastDialogDirectory,
                Filter                  = Localization.LabelStrings.Dialog_SaveProject_FilterGenIAFiles + GENIA_FILTER_FILES
            };
            GenIA.Helpers.GeneralHelper.ForceCenterDialog();
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return null;
            if (!Close(false)) //Closes the current project
                return null;
            Application.UseWaitCursor = true;
            var file = openFileDialog.FileName;
            GenIA.Helpers.SettingsHelper.General_LastDialogDirectory = System.IO.Path.GetDirectoryName(file);
            Program.TheFrmMain.WorkspaceEnable(true);
            Application.DoEvents();
            Application.UseWaitCursor = true;

            // Path and FileName now point at the opened file, so a plain Save writes back to it.
            SetPathAndFileName(file);
            // Cleans the temp folder and recreates it and its Media folder without creating
            // internal media, then extracts into it; ExtractToDirectory throws if a file it
            // extracts already exists.
            SetupBaseFolders(true, true, false);
            System.IO.Compression.ZipFile.ExtractToDirectory(file, TempPath);

            var json = ReadInfo(TempPath + JSON_PROJECT_FILE_NAME);
            Application.UseWaitCursor = false;
            Project p;
            // An archive with no project.json, or an empty one, is treated as legacy: the user is
            // told, and a project with LEGACY_VERSION and the file name as title is used.
            if (json == null)
            {
                FrmGenie.Show($"{Localization.MessageStrings.Project_Open_OlderVersion}{Environment.NewLine}{Localization.LabelStrings.Project_OlderVersion} {Helpers.GeneralHelper.SemanticVersionString(LEGACY_VERSION, 2)} ⇒ {Localization.LabelStrings.Project_CurrentVersion} {Helpers.GeneralHelper.SemanticVersionString(null, 2)}", FrmGenie.DialogButtons.OK, FrmGenie.DialogIcons.Exclamation);
                p = new Project(FileName, String.Empty, String.Empty, String.Empty, DateTime.Now, Helpers.SettingsHelper.General_Language, LEGACY_VERSION, DEFAULT_CANVAS_SIZE);
            }
            else
            {
                try {
                    p = Project.FromJson(json);
                } catch {
                    FrmGenie.Show(Localization.MessageStrings.Project_Open_InvalidProjectInfoFile, FrmGenie.DialogButtons.OK, FrmGenie.DialogIcons.Exclamation);
                    p = new Project(FileName, String.Empty, String.Empty, String.Empty, DateTime.Now, Helpers.SettingsHelper.General_Language, Helpers.GeneralHelper.AppVersion, DEFAULT_CANVAS_SIZE);
                }
                // A project from a newer version is refused. p becomes null, and that null also
                // reaches UpdateProjectInfoInTempFolder below, leaving project.json empty.
                if (p.Version > Helpers.GeneralHelper.AppVersion)
                {
                    FrmGenie.Show($"{Localization.MessageStrings.Project_Open_NewerVersion}{Environment.NewLine}{Localization.LabelStrings.Project_GenIAVersion} {Helpers.GeneralHelper.SemanticVersionString(null, 2)} ⇒ {Localization.LabelStrings.Project_ProjectVersion} {Helpers.GeneralHelper.SemanticVersionString(p.Version, 2)}", FrmGenie.DialogButtons.OK, FrmGenie.DialogIcons.Exclamation);
                    p = null;
                }
                // A language mismatch only asks. Answering No keeps the program's language and the
                // project's stored value.
                if (p != null && p.Language != Helpers.SettingsHelper.General_Language)
                {
                    if (FrmGenie.Show($"{Localization.MessageStrings.Project_Open_DifferentLanguageQuestion}{Environment.NewLine}{Localization.LabelStrings.Project_Language} {Helpers.LocalizationHelper.GetLanguageString(p.Language)}", FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) == DialogResult.Yes)
                        Program.TheFrmMain.SetLanguage(p.Language);
                }
            }

            UpdateProjectInfoInTempFolder(p);
            return p;
        }

        /// <summary>
        /// Returns only the first line of the file, or null when the file is missing or empty.
        /// project.json is written as a single line, so that line is the whole JSON.
        /// </summary>
        static string ReadInfo(string filePathAndName)
        {
            string info = null;
            if (File.Exists(filePathAndName))
            {
                using (var sr = new StreamReader(filePathAndName))
                {
                    if (!sr.EndOfStream)
                        info = sr.ReadLine();
                    sr.Close();
                }
            }
            return info;
        }

        #endregion


        #region Save

        /// <summary>
        /// Builds a new file path beside the current one and makes it the project's file. With Path
        /// D:\games and FileName Cat, it returns D:\games\Cat(2_1).GenIA, and FileName becomes
        /// Cat(2_1). Returns null, changing nothing, when either part is unset.
        /// </summary>
        public static string GetAutomaticUpdatePathAndFileName()
        {
            if (!Helpers.GeneralHelper.IsValidString(Path) || !Helpers.GeneralHelper.IsValidString(FileName))
                return null;

            var newPath = Path + "\\" + FileName + "(2_1).GenIA";
            SetPathAndFileName(newPath);
            Helpers.SettingsHelper.General_LastDialogDirectory = Path;
            return newPath;
        }

        /// <summary>
        /// Rewrites project.json as one JSON line; a null project leaves it empty, which ReadInfo
        /// later reads as null. Deleting first matters because the writer appends.
        /// </summary>
        public static void UpdateProjectInfoInTempFolder(Project currentProject)
        {
            var filePath = TempPath + JSON_PROJECT_FILE_NAME;
            if (File.Exists(filePath))
                File.Delete(filePath);
            using (var sw = new StreamWriter(filePath, true))
            {
                if (currentProject != null)
                    sw.WriteLine(currentProject.ToJson());
                sw.Close();
            }
        }

        const string GENIA_EXTENSION      = ".GenIA";
        const string GENIA_FILTER_FILES  = " (*.GenIA)|*.GenIA";

        /// <summary>
        /// Replaces progcontrols.json with one "{TypeName:json}" line for each control that is not
        /// temporary and not internal media, skipping controls whose ToJson is empty. This is the
        /// file LoadProgControls reads and Save zips.
        /// </summary>
        public static void UpdateProgControlsInTempFolder()
        {
            var jsonLines = new List<string>(ProgControl.ProgControls.Count);
            foreach (var pc in ProgControl.ProgControls)
            {
                if (pc.IsTemporary)
                    continue;
                if (pc is SrcMedia srcMedia && srcMedia.IsInternalMedia)
                    continue;

                string json = pc.ToJson();
                if (!String.IsNullOrEmpty(json))
                    jsonLines.Add("{" + pc.GetType().Name + ":" + json + "}");
            }
            File.WriteAllLines(TempPath + JSON_PROGCONTROLS_FILE_NAME, jsonLines);
        }

        /// <summary>
        /// Zips TempPath into a .GenIA file and makes that file the project's Path and FileName. A
        /// file is asked for when none is set or copy is true; otherwise projectPathAndName, or
        /// else the current file, is used. Returns false when an autosave has no file yet, when no
        /// path results from the dialog, or when a copy would overwrite a file and the user answers
        /// No. The folder is zipped as it stands, so callers write progcontrols.json first.
        /// </summary>
        public static bool Save(bool copy = false, bool autoSave = false, string projectPathAndName = null)
        {
            if (autoSave && FileName == null)
                return false;
            // Ask for path and filename
            if (FileName == null || copy)
            {
                using var saveFileDialog = new SaveFileDialog()
                {
                    Title                   = Localization.LabelStrings.Dialog_SaveProject_Title,
                    InitialDirectory        = GenIA.Helpers.SettingsHelper.General_LastDialogDirectory,
                    Filter                  = Localization.LabelStrings.Dialog_SaveProject_FilterGenIAFiles + GENIA_FILTER_FILES
                };
                GenIA.Helpers.GeneralHelper.ForceCenterDialog();
                if (saveFileDialog.ShowDialog(Program.TheFrmMain) == DialogResult.OK)
                    projectPathAndName = saveFileDialog.FileName;
            }
            else if (projectPathAndName == null)
                projectPathAndName = Path + "\\" + FileName + Project.GENIA_EXTENSION;
            if (!Helpers.GeneralHelper.IsValidString(projectPathAndName))
                return false;
            // Overwrite confirmation?
            if (copy && System.IO.File.Exists(projectPathAndName) && FrmGenie.Show(Localization.MessageStrings.Project_Save_ProjectFileAlreadyExists, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) == DialogResult.No)
                return false;
            // Pack GenIA file
            SetPathAndFileName(projectPathAndName);
            Helpers.SettingsHelper.General_LastDialogDirectory = Path;
            SetCurrentStatus(Status.Saving);
            if (!autoSave) {
                Helpers.CursorsHelper.SetWait(true);
                Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_Saving);
                // An untitled project takes the file name as title, and project.json is rewritten
                // so the archive carries it; CreateStarting relies on that title to tell saved
                // projects apart.
                if (!Helpers.GeneralHelper.IsValidString(Program.TheFrmMain.CurrentProject.Title)) {
                    Program.TheFrmMain.CurrentProject.Title = Project.FileName;
                    UpdateProjectInfoInTempFolder(Program.TheFrmMain.CurrentProject);
                }
            }
            // CreateFromDirectory throws if the target already exists, so an earlier file is
            // deleted first.
            if (System.IO.File.Exists(projectPathAndName))
                System.IO.File.Delete(projectPathAndName);
            // The archive holds the contents of TempPath: project.json, progcontrols.json and the
            // Media folder.
            System.IO.Compression.ZipFile.CreateFromDirectory(TempPath, projectPathAndName);
            SetCurrentStatus(Status.Saved);
            if (!autoSave) {
                Helpers.GeneralHelper.ShowActivityMessage();
                Helpers.CursorsHelper.SetWait(false);
            }
            return true;
        }

        #endregion


        #region SetCurrentStatus
        /// <summary>
        /// <para>Sets the current Project status.</para>
        /// <para>With bypassCommonLogic, Project.CurrentStatus can be set to any status regardless of the current one.</para>
        /// </summary>
        public static void SetCurrentStatus(Status status, bool bypassCommonLogic = false)
        {
            // Assigns
            if (bypassCommonLogic)
                Project.CurrentStatus = status;
            else {
                // Rules on the alteration of Project.CurrentStatus
                if (!(Project.CurrentStatus == Project.Status.Opening || Project.CurrentStatus == Project.Status.OpenPostProcessing) ||
                    status == Project.Status.OpenPostProcessing || status == Project.Status.Open) {
                    // While the status is Opening or OpenPostProcessing, only OpenPostProcessing
                    // or Open gets through. For example, Saving requested during Opening is
                    // dropped, while any status is accepted from Editing. The main form refreshes
                    // after every call, even a refused one.
                    Project.CurrentStatus = status;
                }
            }
            // Update UI elements
            if (Program.TheFrmMain != null)
                Program.TheFrmMain.DoProjectStatusVisuals();
        }

        /// <summary>
        /// Marks the project as changed. Without bypass the call is ignored during start-up,
        /// loading and closing; with bypass Editing is forced regardless, as Undo and
        /// CreateStarting do after reloading.
        /// </summary>
        public static void SetEditing(bool bypassCommonLogic = false)
        {
            if (bypassCommonLogic) {
                SetCurrentStatus(Status.Editing, true);
                return;
            }

            if (Helpers.GeneralHelper.AppIsStarting)
                return;

            if (CurrentStatus == Status.Opening || CurrentStatus == Status.OpenPostProcessing || CurrentStatus == Status.Closing)
                return;

            SetCurrentStatus(Status.Editing);
        }

        /// <summary>
        /// Null clears both; D:\games\Cat.GenIA gives Path D:\games and FileName Cat.
        /// </summary>
        static void SetPathAndFileName(string pathAndFileName)
        {
            Path     = (pathAndFileName == null ? null : System.IO.Path.GetDirectoryName(pathAndFileName));
            FileName = (pathAndFileName == null ? null : System.IO.Path.GetFileNameWithoutExtension(pathAndFileName));
        }

        /// <summary>
        /// Sets TempPath on each call and optionally deletes that folder with everything inside. It
        /// creates the folder and its Media subfolder only when the folder is absent, and internal
        /// media are created only together with a new folder, so an existing folder gets no new
        /// media.
        /// </summary>
        public static void SetupBaseFolders(bool forceClean = false, bool createFolders = true, bool createInternalMedia = true)
        {
            TempPath = System.IO.Path.GetTempPath() + TEMP_FOLDER_NAME + "\\";
            if (forceClean && System.IO.Directory.Exists(TempPath))
                System.IO.Directory.Delete(TempPath, true);
            if (createFolders) {
                MediaPath = TempPath + MEDIA_FOLDER_NAME + "\\";
                if (!System.IO.Directory.Exists(TempPath)) {
                    System.IO.Directory.CreateDirectory(TempPath);
                    System.IO.Directory.CreateDirectory(MediaPath);
                    if (createInternalMedia)
                        CreateInternalMedia();
                }
            }
        }

        #endregion


        #region WorkspacePrepare

        /// <summary>
        /// Resets the UI and data to an empty workspace: it clears the flowchart tabs, replaces the
        /// stage, empties every control list except internal media, resets the tabs, and clears
        /// Path and FileName. silent hides the start and end messages. showProgress drives the
        /// progress bar, but the per-item updates inside ClearControlsStaticLists also need silent
        /// to be false.
        /// </summary>
        static void WorkspacePrepare(bool silent = false, bool showProgress = false)
        {
            int exceptForIncompreensibleReasons = 5; // this silly value fix the progress counting, just because I could not find the reason on why progress does not come fill the last step
            Helpers.CursorsHelper.SetWait(true);
            if (!silent)
                Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace);
            if (showProgress)
                Program.TheFrmGenie.SetProgressBar((ProgControl.ProgControls.Count - SrcMedAudio.SrcMedAudios.FindAll(x => x.IsInternalMedia).Count - SrcMedImage.SrcMedImages.FindAll(x => x.IsInternalMedia).Count) + exceptForIncompreensibleReasons);
            int progress = 0;
            if (showProgress)
                Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress);
            // Prepare FlowchartTabs
            Program.TheFrmMain.CtnSrcFlowcharts.ClearFlowchartTabs();
            // Prepare Visuals
            Program.TheFrmMain.MainStage.Dispose();
            // The old stage is disposed before its replacement is created, drawn and docked by the
            // current setting.
            Program.TheFrmMain.MainStage = new Stage();
            Program.TheFrmMain.MainStage.DoVisuals();
            Program.TheFrmMain.SetStageDocking(Helpers.SettingsHelper.Stage_IsEmbedded);
            // Prepare ProgControls
            ClearControlsStaticLists(ref progress, !silent && showProgress);
            // refresh the gui
            if (showProgress)
                Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress++);
            Program.TheFrmMain.ResetTabs();
            if (showProgress)
                Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress++);
            // Clear Data Vars
            Project.SetPathAndFileName(null);
            if (showProgress)
                Helpers.GeneralHelper.ShowActivityMessage(Localization.MessageStrings.Project_Status_PreparingWorkspace, progress);
            // Close processing
            if (!silent)
                Helpers.GeneralHelper.ShowActivityMessage();
            Helpers.CursorsHelper.SetWait(false);
        }

        #endregion
        #endregion
    }
}
