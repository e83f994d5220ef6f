/*
 * Manages one costume: an index paired with an image and owned by an avatar. Costumes built with
 * isTemporary false join the static Costumes registry through DoComplement. After loading,
 * BindAllToOwners turns their stored owner and image names into objects. Temporary costumes are
 * the editing copies shown in FrmCostumes. DoResize and DoVisuals do nothing for the others, and
 * the move, link, import and delete actions report back to that form. The CostumeImageName and
 * CostumeImage setters keep the name and the image in step and place the image inside PnlImage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Windows.Forms;
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;

namespace GenIA
{
    public class Costume : ProgControl
    {
        public const string PREFIX = "Costum";

        /// <summary>
        /// Left null by the JSON constructor and by callers that omit it. The button handlers,
        /// Select and Delete on a temporary copy call into it, so those paths expect a form to have
        /// been passed.
        /// </summary>
        private readonly FrmCostumes _frmCostumes;

        private int _costumeIndex;
        private string _costumeImageName;
        private MirMedImage _costumeImage;

        private GButtonSmall BtnMoveLeft;
        private GButtonSmall BtnMoveRight;
        private GPanel PnlImage;
        private GButtonSmall BtnLinkMedImage;
        private GButtonSmall BtnImportMedImage;

        #region Properties

        /// <summary>
        /// Built with the parameterless constructor, whose body only builds the child controls.
        /// </summary>
        public static Costume Placeholder { get; set; } = new Costume();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsInternalCostume { get; set; }

        /// <summary>
        /// When the control is visible, the setter repaints PicControl at once, so the stamped
        /// index follows the new value.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int CostumeIndex
        {
            get { return _costumeIndex; }
            set
            {
                _costumeIndex = value;
                if (Visible)
                {
                    PicControl.Invalidate();
                    PicControl.Update();
                }
            }
        }

        /// <summary>
        /// The setter resolves the image with MirMedImage.Find. When an image is found, the
        /// CostumeImage setter overwrites this field with that image's own name. When none is
        /// found, the image becomes null and the given name is kept.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string CostumeImageName
        {
            get
            {
                return _costumeImageName;
            }
            set
            {
                _costumeImageName = value;
                CostumeImage = MirMedImage.Find(_costumeImageName);
            }
        }

        /// <summary>
        /// Assigning null leaves the stored name and IsInternalCostume unchanged. Only a non-null
        /// image is reparented into PnlImage.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public MirMedImage CostumeImage
        {
            get
            {
                return _costumeImage;
            }
            set
            {
                _costumeImage = value;

                if (_costumeImage is object)
                {
                    _costumeImageName = _costumeImage.Name;
                    _costumeImage.Parent = PnlImage;
                    IsInternalCostume = _costumeImage.IsInternalMedia;
                }
                if (IsTemporary)
                {
                    // For temporary copies, the panel takes the image's client size, or
                    // MiniatureSizeTiny when there is no image. Link and import are offered only
                    // when the image is missing and the mode is Full.
                    PnlImage.ClientSize = _costumeImage is object ? _costumeImage.ClientSize : MiniatureSizeTiny;
                    BtnLinkMedImage.Visible = BtnImportMedImage.Visible = _costumeImage is null && EditMode == EditModes.Full;
                }
            }
        }

        /// <summary>
        /// Registry of non-temporary costumes, filled by AddToCostumes and emptied by
        /// RemoveFromCostumes. Find searches it and BindAllToOwners walks it after loading.
        /// </summary>
        public static List<Costume> Costumes { get; } = new List<Costume>();

        /// <summary>
        /// Kept so the owner can be found again by name when BindToOwner(true) runs after loading.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string OwnerSrcActAvatarName { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public SrcActAvatar OwnerSrcActAvatar { get; set; }

        #endregion

        #region Initialization

        public Costume()
        {
            InitializeComponent();
        }

        /// <summary>
        /// IsTemporary is assigned before CostumeImageName because the CostumeImage setter that it
        /// triggers sizes the panel only for temporary copies. DoComplement runs last, so
        /// registration sees the final IsTemporary.
        /// </summary>
        public Costume(string name, float scaleFactor, Point location, Control parent,
            EditModes editMode, bool isTemporary,
            int costumeIndex, SrcActAvatar ownerSrcActAvatar, string costumeImageName, FrmCostumes frmCostumes = null)
            : base(name, scaleFactor, location, parent, editMode, isTemporary)
        {
            InitializeComponent();

            IsTemporary = isTemporary;
            Name = name;

            CostumeIndex = costumeIndex;
            CostumeImageName = costumeImageName;
            OwnerSrcActAvatar = ownerSrcActAvatar;
            OwnerSrcActAvatarName = ownerSrcActAvatar?.Name;
            _frmCostumes = frmCostumes;

            DoComplement();
        }

        /// <summary>
        /// Loaded costumes are never temporary and keep only the owner's name. The image lookup
        /// done here is repeated by BindToOwner(true), and that call also resolves the owner
        /// object.
        /// </summary>
        [JsonConstructor]
        public Costume(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent,
            EditModes editMode,
            int costumeIndex, string costumeImageName, string ownerSrcActAvatarName)
            : base(name, scaleFactor, unscaledLocation, srlParent, editMode)
        {

            InitializeComponent();

            IsTemporary = false;
            Name = name;

            CostumeIndex = costumeIndex;
            CostumeImageName = costumeImageName;
            OwnerSrcActAvatarName = ownerSrcActAvatarName;

            DoComplement();
        }

        /// <summary>
        /// Registers the costume after the base setup; AddToCostumes skips temporary copies.
        /// </summary>
        protected override void DoComplement()
        {
            base.DoComplement();

            AddToCostumes();
        }

        #endregion

        /// <summary>
        /// A temporary clone gets this costume's parent and no owner. A permanent clone gets no
        /// parent but keeps the owner. IsInternalCostume is copied explicitly because the
        /// constructor sets it only when the image lookup succeeds.
        /// </summary>
        public Costume Clone(bool isTemporary = false, FrmCostumes frmCostumes = null)
        {
            var clone = new Costume(Name, ScaleFactor, Location,
                isTemporary ? Parent : null, EditMode, isTemporary,
                CostumeIndex, isTemporary ? null : OwnerSrcActAvatar, CostumeImageName, frmCostumes);

            clone.IsInternalCostume = IsInternalCostume;
            return clone;
        }

        #region Json

        public override string ToJson()
        {
            return new SrlCostume(this).ToJson();
        }

        /// <summary>
        /// The text goes through Project.GetControlJsonString first and is then bound to the
        /// JsonConstructor.
        /// </summary>
        public static Costume FromJson(string jsonString)
        {
            return JsonSerializer.Deserialize<Costume>(Project.GetControlJsonString(jsonString));
        }

        /// <summary>
        /// Returns the input unchanged for every legacy version.
        /// </summary>
        public static string JsonUpdateFromLegacy(string strJson, int majorLegacyVersion)
        {
            return strJson;
        }

        #endregion

        #region Owner

        private void RemoveFromOwner()
        {
            // A loaded costume whose owner was not found has none.
            if (OwnerSrcActAvatar is object && OwnerSrcActAvatar.Costumes.Contains(this))
                OwnerSrcActAvatar.Costumes.Remove(this);
        }

        #endregion

        #region Find

        /// <summary>
        /// Returns the first registered costume with that name, or null.
        /// </summary>
        public static Costume Find(string name)
        {
            return Costumes.Find(x => x.Name == name);
        }

        /// <summary>
        /// Returns the same instance while it is still registered, otherwise null.
        /// </summary>
        public static Costume Find(Costume costume)
        {
            return Costumes.Find(x => x == costume);
        }

        #endregion

        #region List of Costumes

        /// <summary>
        /// The Contains check keeps a costume from being listed twice if DoComplement runs again.
        /// </summary>
        private void AddToCostumes()
        {
            if (IsTemporary)
                return;

            if (!Costumes.Contains(this))
                Costumes.Add(this);
        }

        private void RemoveFromCostumes()
        {
            if (IsTemporary)
                return;

            if (Costumes.Contains(this))
                Costumes.Remove(this);
        }

        #endregion

        #region Buttons

        /// <summary>
        /// Asks the form to swap this costume with its left neighbour (offset -1), then marks the
        /// form changed.
        /// </summary>
        private void BtnMoveLeft_MouseClick(object sender, MouseEventArgs e)
        {
            _frmCostumes.SwapCostumes(this, -1);
            _frmCostumes.Changed = true;
        }

        /// <summary>
        /// Same as moving left, with offset +1.
        /// </summary>
        private void BtnMoveRight_MouseClick(object sender, MouseEventArgs e)
        {
            _frmCostumes.SwapCostumes(this, 1);
            _frmCostumes.Changed = true;
        }

        #endregion

        #region PanelsImage

        /// <summary>
        /// A change in the image size moves everything else, so the layout is redone.
        /// </summary>
        private void PnlImage_SizeChanged(object sender, EventArgs e)
        {
            DoResize();
            Parent?.Invalidate(); // needed for erasing remainings when size changes
        }

        /// <summary>
        /// Any added control turns the panel white, including the buttons put back by DoVisuals.
        /// </summary>
        private void PnlImage_ControlAdded(object sender, ControlEventArgs e)
        {
            PnlImage.BackColor = Color.White;
        }

        /// <summary>
        /// Removing the image restores the empty look, offers link and import again in Full mode,
        /// and re-evaluates errors now that the image may be gone. An image deleted in the editor
        /// (it has left ProgControls) leaves the copy without one.
        /// </summary>
        private void PnlImage_ControlRemoved(object sender, ControlEventArgs e)
        {
            PnlImage.BackColor = GPanelOperand.EmptyBackColor;
            BtnLinkMedImage.Visible = BtnImportMedImage.Visible = EditMode == EditModes.Full;
            if (IsTemporary && e.Control == _costumeImage && !ProgControls.Contains(_costumeImage))
                CostumeImage = null;
            HasErrors = CheckHasErrors();
        }
        #endregion

        #region Link Image

        private void BtnLinkMedImage_MouseClick(object sender, MouseEventArgs e)
        {
            // The form is marked changed only when an image was actually linked.
            if (LinkMedImage())
                _frmCostumes.Changed = true;
        }
        #endregion

        #region Import Media Image

        private void BtnImportMedImage_MouseClick(object sender, MouseEventArgs e)
        {
            // A cancelled or failed import leaves the form unchanged.
            if (ImportMedImage())
                _frmCostumes.Changed = true;
        }

        #endregion

        /// <summary>
        /// A missing image is always an error, on top of whatever the base check finds. The alert
        /// appears only when showMessage is true.
        /// </summary>
        public override bool CheckHasErrors(bool showMessage = false)
        {
            var result = base.CheckHasErrors(showMessage);

            if (CostumeImage is null)
            {
                if (showMessage)
                    GeneralHelper.AlertMessage(MessageStrings.Image_Missing);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// A temporary copy marks the form changed unless the project is closing, and the form then
        /// removes it. A permanent costume leaves its owner's list and the registry. Both paths
        /// then run the base deletion.
        /// </summary>
        public override int Delete()
        {
            if (IsTemporary)
            {
                if (!Project.IsClosing)
                    _frmCostumes.Changed = true;

                _frmCostumes.RemoveCostume(this);
            }
            else
            {
                RemoveFromOwner();
                RemoveFromCostumes();
            }

            return base.Delete();
        }

        #region Resizing & Visuals

        /// <summary>
        /// Runs only once the control is ready, and only for temporary copies. In edit mode the
        /// picture sits 31 px from the left, scaled, so a scale factor of 1.5 gives 46. Otherwise
        /// the picture is centred: a 118 px wide control with a 64 px picture gives 27. Maximize
        /// then sets the final size before the delete and alert buttons are positioned.
        /// </summary>
        public override void DoResize()
        {
            if (!_isReadyToUse)
                return;

            if (!IsTemporary)
                return;

            DoScale();

            if (IsEditable)
            {
                BtnAlert.Left =
                BtnDelete.Left =
                BtnMoveRight.Right + 2;
                PicControl.Left = (int)(31 * ScaleFactor);
            }
            else
            {
                PicControl.Left = (Width / 2) - (PicControl.Width / 2);
            }


            Maximize();
            PositionDeleteAlertButtons();
            Invalidate();
        }

        /// <summary>
        /// Only temporary copies get visuals. The move, link and import buttons are shown only when
        /// the costume is editable.
        /// </summary>
        public override void DoVisuals(bool silent = false)
        {
            if (!IsTemporary)
                return;

            base.DoVisuals(silent);

            PicControl.Size = ControlsSizeMedium;
            PicControl.BorderStyle = BorderStyle.FixedSingle;
            PnlImage.BackColor = GPanelOperand.EmptyBackColor;

            SetControlsColors();

            BtnMoveLeft.Setup(_scaleFactor, SmallIcons.MoveLeft);
            BtnMoveLeft.Visible = IsEditable;

            BtnMoveRight.Setup(_scaleFactor, SmallIcons.MoveRight);
            BtnMoveRight.Visible = IsEditable;

            BtnLinkMedImage.Setup(_scaleFactor, SmallIcons.Link);
            BtnLinkMedImage.Visible = IsEditable;

            BtnImportMedImage.Setup(ScaleFactor, SmallIcons.Import);
            BtnImportMedImage.Visible = IsEditable;

            if (CostumeImage is object)
            {
                // Clear also removes the link and import buttons, so ControlRemoved fires for each
                // before the image is added and ControlAdded turns the panel white. The buttons go
                // back in hidden, so ControlRemoved can offer them again when the image leaves.
                PnlImage.Controls.Clear();
                PnlImage.Controls.Add(CostumeImage);
                BtnLinkMedImage.Visible = BtnImportMedImage.Visible = false;
                PnlImage.Controls.AddRange(new Control[] { BtnImportMedImage, BtnLinkMedImage });
            }
        }

        /// <summary>
        /// The client size is replaced by GetExpandedMaximumSize, so the control grows to fit its
        /// children.
        /// </summary>
        protected override void Maximize()
        {
            ClientSize = GetExpandedMaximumSize();
        }

        #endregion

        /// <summary>
        /// A late bind, after loading, finds the owner by name, appends this costume to the owner's
        /// Costumes and resolves the image by name. An early bind copies the name from the owner
        /// object, so it needs OwnerSrcActAvatar to be set. Either way the owner then refreshes its
        /// first costume.
        /// </summary>
        public void BindToOwner(bool isLateBind = false)
        {
            if (isLateBind)
            {
                OwnerSrcActAvatar = SrcActAvatar.Find(OwnerSrcActAvatarName, false);
                OwnerSrcActAvatar?.Costumes.Add(this);
                CostumeImage = MirMedImage.Find(CostumeImageName);
            }
            else
            {
                OwnerSrcActAvatarName = OwnerSrcActAvatar.Name;
            }

            OwnerSrcActAvatar?.UpdateFirstCostume();
        }

        /// <summary>
        /// Drawing is suspended twice: once while the source image is created and once while the
        /// MirMedImage is built. Each resume happens only when the suspend returned a token. A null
        /// import returns false, so the caller does not mark the form changed.
        /// </summary>
        private bool ImportMedImage()
        {
            var recoverRedraw = LayoutHelper.SuspendDrawing(this);

            var importedImage = SrcMedImage.CreateInstance(true);

            if (recoverRedraw is object)
                LayoutHelper.ResumeDrawing(this);

            if (importedImage is null)
                return false;

            recoverRedraw = LayoutHelper.SuspendDrawing(this);

            // The image is created in Full mode and then given this costume's mode before its
            // visuals are built.
            CostumeImage = MirMedImage.CreateInstance(Point.Empty, PnlImage, EditModes.Full, false, true, importedImage);

            CostumeImage.EditMode = EditMode;

            CostumeImage.DoVisuals();
            CostumeImage.DoVisualsPost();

            if (recoverRedraw is object)
                LayoutHelper.ResumeDrawing(this);

            return true;
        }

        /// <summary>
        /// The browser is limited to image media, which the cast below relies on. Closing the
        /// browser without a selection returns false.
        /// </summary>
        private bool LinkMedImage()
        {
            using var frmMediaBrowser = new FrmMediaBrowser(SrcMedia.MediaTypes.Image);
            frmMediaBrowser.ShowDialog(this);
            if (frmMediaBrowser.SelectedSrcMedia is null)
                return false;

            var recoverRedraw = LayoutHelper.SuspendDrawing(this);

            CostumeImage =
                MirMedImage.CreateInstance(
                    Point.Empty, PnlImage, EditModes.Full, false, true, (SrcMedImage)frmMediaBrowser.SelectedSrcMedia);

            CostumeImage.EditMode = EditMode;
            CostumeImage.DoVisuals();
            CostumeImage.DoVisualsPost();

            if (recoverRedraw is object)
                LayoutHelper.ResumeDrawing(this);

            return true;
        }

        #region Mouse Events

        /// <summary>
        /// Acts only in Select mode. It always clears the other selections, because false is passed
        /// whatever keepSelection says, and then tells the form which index is selected.
        /// </summary>
        public override void Select(bool keepSelection = false)
        {
            if (EditMode != EditModes.Select)
                return;

            base.Select(false);

            _frmCostumes.SelectCostumeIndex(CostumeIndex);
        }

        #endregion

        #region Static - Stamp CostumeIndex

        /// <summary>
        /// One static font shared by every costume's stamp.
        /// </summary>
        private static readonly Font _stampIndexFont = new Font("Arial", 15, FontStyle.Bold);

        /// <summary>
        /// Draws the 1-based index centred in PicControl's size. Index 0 prints "1". A 64 px wide
        /// box with 14 px wide text puts the text at x = 32 - 7 = 25.
        /// </summary>
        public void StampIndex(Graphics g)
        {
            g.Clear(Color.White);
            string index = (CostumeIndex + 1).ToString().Trim();
            Size indexSize = TextRenderer.MeasureText(index, _stampIndexFont);
            PointF indexLocation = new PointF(PicControl.Width / 2f - indexSize.Width / 2f, PicControl.Height / 2f - indexSize.Height / 2f);
            using SolidBrush indexBrush = new SolidBrush(Color.Black);
            g.DrawString(index, _stampIndexFont, indexBrush, indexLocation);
        }

        #endregion

        #region Static - Bind to Owners

        /// <summary>
        /// The item counter is passed by ref so it keeps running across the loading steps. With a
        /// rate of 50, the activity message appears at items 0, 50, 100 and so on. BindToOwner adds
        /// to the owner's list, not to Costumes, so the loop's collection is not changed while it
        /// runs.
        /// </summary>
        public static void BindAllToOwners(int step, int totSteps, ref int item, int showProgressRate)
        {
            foreach (var costume in Costumes)
            {
                if (item % showProgressRate == 0)
                {
                    GeneralHelper.ShowActivityMessage(MessageStrings.Project_Status_Loading + " (" + step + "/" + totSteps + ")" + Environment.NewLine + MessageStrings.Project_Status_Loading_LinkingObjects, item);
                }
                costume.BindToOwner(true);
                item++;
            }
        }

        #endregion

        #region Create Mutli Pi sequence instances

        /// <summary>
        /// Returns a one-item list holding a temporary costume that wraps the internal single-pi
        /// image. The image is built without a parent and moved into the costume's panel once the
        /// costume exists. Assigning CostumeImage then marks the costume internal, and the visuals
        /// are built silently.
        /// </summary>
        public static List<Costume> CreateSinglePiInstance(
            Control parent, EditModes editMode, FrmCostumes frmCostumes)
        {
            var piCostumes = new List<Costume>();

            var srcMedImage = SrcMedImage.Find(SrcMedImage.SINGLE_PI_NAME, false);

            var piImage = MirMedImage.CreateInstance(
                Point.Empty, null, EditModes.Select, false, true, srcMedImage, "MirImg_SinglePi");

            piImage.IsInternalMedia = true;

            var costume = new Costume("Costum_SinglePi", 1f, Point.Empty,
                parent, editMode,
                true, 0, null, piImage.Name, frmCostumes);

            piImage.Parent = costume.PnlImage;
            piImage.DoVisuals(true);
            piImage.DoVisualsPost(true);

            costume.CostumeImage = piImage;
            costume.DoVisuals(true);
            costume.DoVisualsPost(true);

            piCostumes.Add(costume);

            return piCostumes;
        }

        /// <summary>
        /// Builds PI_SEQUENCE_COUNT temporary costumes with indexes 0 to n-1 and names numbered 1
        /// to n. For i = 0 the result is "Costum_PiSequence1" with image "MirImg_PiSequence1". The
        /// constructor receives the source image's name, which the later CostumeImage assignment
        /// replaces with piImage.Name.
        /// </summary>
        public static List<Costume> CreatePiSequenceInstances(
            Control parent, EditModes editMode, FrmCostumes frmCostumes)
        {
            var piCostumes = new List<Costume>();

            for (int i = 0; i < SrcMedImage.PI_SEQUENCE_COUNT; i++)
            {
                var srcMedImage = SrcMedImage.Find($"{SrcMedImage.PI_SEQUENCE_NAME_PREFIX}{i + 1}", false);

                var piImage = MirMedImage.CreateInstance(
                    Point.Empty, null, EditModes.Select, false, true, srcMedImage, $"MirImg_PiSequence{i + 1}");

                piImage.IsInternalMedia = true;

                var costume = new Costume($"{Costume.PREFIX}_PiSequence{i + 1}", 1f, Point.Empty,
                    parent, editMode,
                    true, i, null, $"{SrcMedImage.PI_SEQUENCE_NAME_PREFIX}{i + 1}", frmCostumes);

                piImage.Parent = costume.PnlImage;
                piImage.DoVisuals(true);
                piImage.DoVisualsPost(true);

                costume.CostumeImage = piImage;
                costume.DoVisuals(true);
                costume.DoVisualsPost(true);

                piCostumes.Add(costume);
            }

            return piCostumes;
        }


        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components is object))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Positions here are unscaled; DoResize applies the scale for temporary copies. The link
        /// and import buttons start inside PnlImage. Because every SetChildIndex call moves its
        /// control to the front, PicControl, set last, ends up frontmost.
        /// </summary>
        private void InitializeComponent()
        {
            PicControl = new GPictureBoxMedium();
            BtnMoveLeft = new GButtonSmall();
            BtnMoveRight = new GButtonSmall();
            PnlImage = new GPanel();
            BtnImportMedImage = new GButtonSmall();
            BtnLinkMedImage = new GButtonSmall();
            ((System.ComponentModel.ISupportInitialize)PicControl).BeginInit();
            PnlImage.SuspendLayout();
            SuspendLayout();
            // 
            // PicControl
            // 
            PicControl.Location = new Point(31, 3);
            // 
            // BtnMoveLeft
            // 
            BtnMoveLeft.Location = new Point(3, 6);
            BtnMoveLeft.Name = "BtnMoveLeft";
            BtnMoveLeft.MouseClick += BtnMoveLeft_MouseClick;
            // 
            // BtnMoveRight
            // 
            BtnMoveRight.Location = new Point(67, 6);
            BtnMoveRight.Name = "BtnMoveRight";
            BtnMoveRight.MouseClick += BtnMoveRight_MouseClick;
            // 
            // PnlImage
            // 
            PnlImage.BorderStyle = BorderStyle.FixedSingle;
            PnlImage.Controls.Add(BtnImportMedImage);
            PnlImage.Controls.Add(BtnLinkMedImage);
            PnlImage.Location = new Point(3, 36);
            PnlImage.Name = "PnlImage";
            PnlImage.Size = new Size(80, 80);
            PnlImage.TabIndex = 23;
            PnlImage.SizeChanged += PnlImage_SizeChanged;
            PnlImage.ControlAdded += PnlImage_ControlAdded;
            PnlImage.ControlRemoved += PnlImage_ControlRemoved;
            // 
            // BtnImportMedImage
            // 
            BtnImportMedImage.Location = new Point(27, 3);
            BtnImportMedImage.Name = "BtnImportMedImage";
            BtnImportMedImage.MouseClick += BtnImportMedImage_MouseClick;
            // 
            // BtnLinkMedImage
            // 
            BtnLinkMedImage.Location = new Point(3, 3);
            BtnLinkMedImage.Name = "BtnLinkMedImage";
            BtnLinkMedImage.MouseClick += BtnLinkMedImage_MouseClick;
            // 
            // Costume
            // 
            AutoScaleDimensions = new SizeF(7F, 15F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.SystemColors.Window;
            BorderStyle = BorderStyle.FixedSingle;
            Controls.Add(PicControl);
            Controls.Add(PnlImage);
            Controls.Add(BtnMoveRight);
            Controls.Add(BtnMoveLeft);
            Name = "Costume";
            Size = new Size(118, 119);
            Controls.SetChildIndex(BtnMoveLeft, 0);
            Controls.SetChildIndex(BtnMoveRight, 0);
            Controls.SetChildIndex(PnlImage, 0);
            Controls.SetChildIndex(BtnAlert, 0);
            Controls.SetChildIndex(BtnDelete, 0);
            Controls.SetChildIndex(PicControl, 0);
            ((System.ComponentModel.ISupportInitialize)PicControl).EndInit();
            PnlImage.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
