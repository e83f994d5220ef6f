/*
 * Represents a flowchart block with one outgoing "next" link and keeps a static registry of every
 * non-temporary instance. Constructors run the designer layout, restore Name, store the link and
 * then call DoComplement, which registers the block in FlwSequentials. A block loaded from JSON
 * knows only its target's name, and RebuildAllTargetFlowControls later turns those names into
 * objects for every registered block. CreateInstance builds a concrete Seq* subclass from a
 * prototype's runtime type, and Bypass, Delete and RemoveSourceAndTargetReferences keep the
 * two-way source/target references consistent when blocks leave the chain.
 */
using GenIA.GFormControls;
using GenIA.Helpers;
using GenIA.Icons;
using GenIA.Localization;
using GenIA.Serials;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace GenIA
{
    public partial class FlwSequential : FlowControl
    {
        #region Properties

        /// <summary>
        /// Backing object for the next link; write it through NextFlowControl so the stored name
        /// stays in step.
        /// </summary>
        private FlowControl _NextFlowControl;

        /// <summary>
        /// Shared by all blocks and created once; GetLocalizedPicControlImage draws its labels with
        /// it.
        /// </summary>
        private static readonly Font _terminatorLabelFont = new Font("Arial Narrow", 10f, FontStyle.Bold);

        // Flow links

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string NextFlowControlName { get; set; }

        /// <summary>
        /// The setter also overwrites NextFlowControlName, so assigning null clears the name too.
        /// The name is what the JSON constructor receives and what RebuildAllTargetFlowControls
        /// resolves.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FlowControl NextFlowControl { get { return _NextFlowControl; } set { _NextFlowControl = value; NextFlowControlName = value?.Name; } }

        /// <summary>
        /// Built with the parameterless constructor, which never calls DoComplement, so this
        /// instance is never added to FlwSequentials.
        /// </summary>
        public static FlwSequential Placeholder{ get; set; }= new FlwSequential();
        /// <summary>
        /// Filled by AddToSequentials and emptied per block by RemoveFromSequentials; Find and
        /// RebuildAllTargetFlowControls read it.
        /// </summary>
        public static List<FlwSequential> FlwSequentials { get; set; } = new List<FlwSequential>();

        #endregion

        #region Constructors

        /// <summary>
        /// Designer constructor: it sets up the controls only, with no name, link or registration.
        /// </summary>
        public FlwSequential()
        {
            InitializeComponent();
        }

        public FlwSequential(string name, float scaleFactor, Point location, Control parent, ProgControl.EditModes editMode, bool isTemporary, bool expanded, string destinationMark, FlowControl nextFlowControl)
            : base(name, scaleFactor, location, parent, editMode, isTemporary, expanded, destinationMark)
        {
            // InitializeComponent assigns Name = "FlwSequential", so the real name must be set
            // after it.
            InitializeComponent();

            Name = name;

            // Setting the object here also records its name.
            NextFlowControl = nextFlowControl;

            // Runs last, so the block is registered under its final Name.
            DoComplement();
        }

        /// <summary>
        /// Deserialization path: the target block may not exist yet, so only its name is kept and
        /// the object is left null until RebuildAllTargetFlowControls runs.
        /// </summary>
        [JsonConstructor]
        public FlwSequential(string name, float scaleFactor, GPoint unscaledLocation, GContainer srlParent, ProgControl.EditModes editMode,
            bool expanded, string destinationMark, string nextFlowControlName)
            : base(name, scaleFactor, unscaledLocation, srlParent, editMode, expanded, destinationMark)
        {
            InitializeComponent();

            Name = name;

            NextFlowControlName = nextFlowControlName;

            DoComplement();
        }

        protected override void DoComplement()
        {
            // Base setup runs before registration.
            base.DoComplement();

            AddToSequentials();
        }
        #endregion

        #region CreateInstance
        /// <summary>
        /// Picks the subclass by testing the prototype's runtime type in turn; every new block gets
        /// an auto name, the parent's scale factor, Full edit mode and that subclass's default
        /// arguments. Because "is" also matches subclasses, the first matching test wins. A type
        /// matching none of the tests gives null.
        /// </summary>
        public static FlwSequential CreateInstance(ProgControl type, Point location, Panel parent)
        {
            float parentScaleFactor = GetParentScaleFactor(parent);

            FlwSequential newFlwSeq = null;

            if (type is SeqAvatarCostume)
                newFlwSeq = new SeqAvatarCostume(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null, SeqAvatarCostume.CostumeChangeTypes.Next, -1);
            else

            if (type is SeqAvatarClick)
                newFlwSeq = new SeqAvatarClick(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqAvatarMove)
                newFlwSeq = new SeqAvatarMove(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null, SeqAvatarMove.Directions.Forward);
            else

            if (type is SeqAvatarPencil)
                newFlwSeq = new SeqAvatarPencil(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqAvatarPosition)
                newFlwSeq = new SeqAvatarPosition(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqAvatarRotate)
                newFlwSeq = new SeqAvatarRotate(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null, SeqAvatarRotate.Directions.Left);
            else

            if (type is SeqAvatarVisible)
                newFlwSeq = new SeqAvatarVisible(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null, true);
            else

            if (type is SeqBackdrop)
                newFlwSeq = new SeqBackdrop(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null, false, true, true, false, false, true);
            else

            if (type is SeqGeometryPoint)
                newFlwSeq = new SeqGeometryPoint(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqGeometryLine)
                newFlwSeq = new SeqGeometryLine(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqGeometryLineSegment)
                newFlwSeq = new SeqGeometryLineSegment(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqGeometryRectangle)
                newFlwSeq = new SeqGeometryRectangle(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqGeometryEllipse)
                newFlwSeq = new SeqGeometryEllipse(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqAvatarInteract)
                newFlwSeq = new SeqAvatarInteract(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null,
                    DialogBox.DialogTypes.Speak, DialogBox.BalloonPositions.Right, false, false, 
                    DialogBoxIn.AnswerTypes.Free, DialogBoxIn.AnswerTypes.Confirmation,true);
            else

            if (type is SeqLogicInput)
                newFlwSeq = new SeqLogicInput(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null,
                    DialogBox.DialogTypes.Speak, DialogBox.BalloonPositions.None, false, true,
                    DialogBoxIn.AnswerTypes.Free, DialogBoxIn.AnswerTypes.Confirmation, true);
            else

            if (type is SeqLogicOutput)
                newFlwSeq = new SeqLogicOutput(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null,
                    DialogBox.DialogTypes.Speak, DialogBox.BalloonPositions.None, false, false, 
                    DialogBoxIn.AnswerTypes.Free, DialogBoxIn.AnswerTypes.Confirmation, true);
            else

            if (type is SeqLogicFlowchart)
                newFlwSeq = new SeqLogicFlowchart(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqLogicGoto)
                newFlwSeq = new SeqLogicGoto(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqLogicRepeat)
                newFlwSeq = new SeqLogicRepeat(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null, null);
            else

            if (type is SeqLogicRepeatEnd)
                newFlwSeq = new SeqLogicRepeatEnd(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqLogicSet)
                newFlwSeq = new SeqLogicSet(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else
            
            if(type is SeqLogicWait)
                newFlwSeq = new SeqLogicWait(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqMusic)
                newFlwSeq = new SeqMusic(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null, SrcMedAudio.AudioControls.Play);
            else

            if (type is SeqObjectClick)
                newFlwSeq = new SeqObjectClick(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqObjectPosition)
                newFlwSeq = new SeqObjectPosition(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);
            else

            if (type is SeqObjectVisible)
                newFlwSeq = new SeqObjectVisible(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null, true);
            else

            if (type is SeqSound)
                newFlwSeq = new SeqSound(GetNewAutoName(), parentScaleFactor,
                    location, parent, ProgControl.EditModes.Full, false, true, null, null);

            // Visuals are set up only when a type matched, and DoVisuals must run before
            // DoVisualsPost.
            if (newFlwSeq != null)
                newFlwSeq.DoVisuals(false);

            if (newFlwSeq != null)
                newFlwSeq.DoVisualsPost(false);

            return newFlwSeq;
        }
        #endregion

        #region Events

        /// <summary>
        /// Starts link editing for the block's only direction.
        /// </summary>
        private void BtnNextFlow_MouseClick(object sender, MouseEventArgs e)
        {
            LinkToTarget(FlowDirections.Next);
        }

        /// <summary>
        /// Blocks flagged with errors only show an alert. Otherwise the stage is pointed at the
        /// flowchart that holds this block, the block runs, and then the stage is repainted and the
        /// flowchart's work stopped.
        /// </summary>
        private async void BtnRun_MouseClick(object sender, MouseEventArgs e)
        {
            if (HasErrors)
            {
                GeneralHelper.AlertMessage(MessageStrings.FlwSequential_HasErrors);
                return;
            }
                
            Program.TheFrmMain.MainStage.RunningFlowchart = ((GPanelFlowchart)Parent).Flowchart;

            await Run(Program.TheFrmMain.MainStage);

            // Runs only after the awaited Run has finished, whether it returned true or false.
            Program.TheFrmMain.MainStage.ForcePaint();
            Program.TheFrmMain.MainStage.RunningFlowchart.StopWork();
        }
        #endregion

        #region Flow methods


        /// <summary>
        /// Temporary blocks are never registered; the Contains check keeps a repeated DoComplement
        /// from adding the same block twice.
        /// </summary>
        private void AddToSequentials()
        {
            if (IsTemporary)
                return;
            if (!FlwSequentials.Contains(this))
                FlwSequentials.Add(this);
        }

        /// <summary>
        /// Mirrors AddToSequentials, so a temporary block is never looked up here.
        /// </summary>
        private void RemoveFromSequentials()
        {
            if (IsTemporary)
                return;
            if (FlwSequentials.Contains(this))
                FlwSequentials.Remove(this);
        }

        /// <summary>
        /// Returns the first registered block with that name in list order, or null when none
        /// matches.
        /// </summary>
        public static FlwSequential Find(string name) // on Sequential list
        {
            return FlwSequentials.Find(x => x.Name == name);
        }

        /// <summary>
        /// Returns the block itself when it is registered, else null.
        /// </summary>
        public static FlwSequential Find(FlwSequential flwSequential) // on Sequential list
        {
            return FlwSequentials.Find(x => x == flwSequential);
        }

        /// <summary>
        /// A SeqEnd may lack a next link; every other block needs one in addition to the base
        /// checks.
        /// </summary>
        public override bool CheckIsConnected()
        {
            if (!base.CheckIsConnected())
                return false;

            if ((this is not SeqEnd) && (NextFlowControl == null))
                return false;

            return true;
        }

        /// <summary>
        /// Redirects any link of this block that points at bypassFlowControl to that block's bypass
        /// target. For example, if Next is B and B's target is C, Next becomes C and C records this
        /// block as a source. A target equal to the bypassed block itself becomes null, leaving the
        /// link empty.
        /// </summary>
        public override void Bypass(FlowControl bypassFlowControl)
        {
            FlowControl bypassTarget;

            bypassTarget = bypassFlowControl.GetBypassTarget();

            if(bypassTarget == bypassFlowControl) 
                bypassTarget = null;

            if (NextFlowControl == bypassFlowControl)
            {
                NextFlowControl = bypassTarget;
                bypassTarget?.AddSourceFlowControl(this);
            }

            // A repeat block has a second link that needs the same redirection.
            if(this is SeqLogicRepeat repeat)
            {
                if(repeat.RepeatFlowControl == bypassFlowControl)
                {
                    repeat.RepeatFlowControl = bypassTarget;
                    bypassTarget?.AddSourceFlowControl(this);
                }
            }

            // Recomputed last, because a link may have just become null.
            IsConnected = CheckIsConnected();
        }

        /// <summary>
        /// While the project is closing, links are not undone one by one. The block is always
        /// dropped from the registry before the base deletion, whose result is returned.
        /// </summary>
        public override int Delete()
        {
            if (!Project.IsClosing)
                RemoveSourceAndTargetReferences();

            RemoveFromSequentials();

            return base.Delete();
        }

        public override void DoEditMode()
        {
            base.DoEditMode();

            // Specific stuff

            BtnRun.Visible = (Parent is GPanelSeqBackdrop == false) && _editMode >= EditModes.ValuesChangeAndTest;
        }

        /// <summary>
        /// Does nothing until the block is ready. The next button is enabled before the base
        /// layout, and the run button is placed after it because it is positioned from BtnStop's
        /// final bottom.
        /// </summary>
        public override void DoResize()
        {
            if (!_isReadyToUse)
                return;

            BtnNextFlow.Enabled = _editMode >= EditModes.FlowChange;

            base.DoResize();

            BtnRun.Top = BtnStop.Bottom + Spc / 2;
        }

        /// <summary>
        /// Icons are set at the current scale before the client area is fitted to
        /// CurrentMinimumSize.
        /// </summary>
        public override void DoVisuals(bool silent = false)
        {
            base.DoVisuals(silent);

            BtnRun.Setup(_scaleFactor, SmallIcons.Run);

            BtnNextFlow.Setup(_scaleFactor, SmallIcons.NextFlow);

            // Adjust size

            ClientSize = CurrentMinimumSize.ToSize();
        }

        /// <summary>
        /// Only the Next direction exists here; any other direction is ignored.
        /// </summary>
        public override void EnableDirectionButton(FlowDirections flowDirection, bool enable)
        {
            if (flowDirection == FlowControl.FlowDirections.Next)
                BtnNextFlow.Enabled = enable;
        }

        /// <summary>
        /// Margins scale with the zoom. At scale 1.5 they are 15 px and 7 px, since the cast
        /// truncates 7.5. The delete button stands right of the picture; its width is counted
        /// from the picture, not from where it stands, since it is placed from the block's width
        /// (ProgControl.PositionDeleteAlertButtons) and the block would widen at every layout.
        /// </summary>
        protected override Size GetCollapsedMaximumSize()
        {
            int x = PicControl.Right + Spc + BtnDelete.Width + (int)(10 * _scaleFactor);
            int y = BtnNextFlow.Bottom + (int)(5 * _scaleFactor);

            return new Size(x, y);
        }

        /// <summary>
        /// Always the next button, whatever direction is asked for.
        /// </summary>
        public override Point GetDirectionButtonLocation(FlowDirections flowDirection)
        {
            return BtnNextFlow.Location;
        }

        /// <summary>
        /// The flag is not passed on: base always gets false. Tooltips are keyed by FlwSequential's
        /// name, so every subclass shows the same Run and Next texts.
        /// </summary>
        public override void Localize(bool bypassDerivedClass = false)
        {
            base.Localize(false);

            TooltipHelper.CreateTooltip(typeof(FlwSequential).Name, BtnRun);
            TooltipHelper.CreateTooltip(typeof(FlwSequential).Name, BtnNextFlow);
        }

        protected override void Minimize()
        {
            base.Minimize();

            // Collapsing sets the size from the same computation as the collapsed maximum.
            Size = GetCollapsedMaximumSize();
        }

        /// <summary>
        /// Centers the button under the picture with integer division: a picture at 3 and 64 wide
        /// with a 24-wide button gives 3 + 32 - 12 = 23. Vertically it lines up with the
        /// expand/collapse button. When the block is expanded and the controls edge lies lower, the
        /// button is moved down so its bottom sits on that edge.
        /// </summary>
        public override void PlaceDirectionButton()
        {
            BtnNextFlow.Left = PicControl.Left + (PicControl.Width / 2 - BtnNextFlow.Width / 2);
            BtnNextFlow.Top = BtnExpandCollapse.Top;

            if (Expanded && (_controlsEdge.Y > BtnNextFlow.Bottom))
                BtnNextFlow.Top = _controlsEdge.Y - BtnNextFlow.Height;
        }

        /// <summary>
        /// Needs a nonzero showProgressRate. item is shared by reference across loading steps, so
        /// with a rate of 50 a message appears at items 0, 50, 100 and so on, counted over the
        /// whole load. A repeat block also resolves its second link.
        /// </summary>
        public static void RebuildAllTargetFlowControls(int step, int totSteps, ref int item, int showProgressRate)
        {
            foreach (FlwSequential flw in FlwSequentials)
            {
                if ((item % showProgressRate) == 0)
                    GeneralHelper.ShowActivityMessage(MessageStrings.Project_Status_Loading + $" ({step}/{totSteps})" + Environment.NewLine + MessageStrings.Project_Status_Loading_LinkingObjects, item);

                flw.NextFlowControl = FlowControl.Find(flw.NextFlowControlName);
                    
                if(flw is SeqLogicRepeat repeat)
                {
                    repeat.RepeatFlowControl = FlowControl.Find(repeat.RepeatFlowControlName);               
                }
  
                item++;
            }
        }

        /// <summary>
        /// Order matters: each target is told to drop this block as a source while the link still
        /// holds it, and only then is the link set to null.
        /// </summary>
        public override void RemoveSourceAndTargetReferences()
        {
            UnlinkFromFlow();

            SourceFlowControls.Clear();

            NextFlowControl?.RemoveSourceFlowControl(this);
            NextFlowControl = null;

            if (this is SeqLogicRepeat repeat)
            {
                repeat.RepeatFlowControl?.RemoveSourceFlowControl(this);
                repeat.RepeatFlowControl = null;
            }
        }

        /// <summary>
        /// During link editing the button shows the cancel icon. DoScale is needed because the new
        /// image is unscaled.
        /// </summary>
        public override void SetDirectionButtonAppearance(FlowDirections flowDirection, bool linkEditing)
        {
            if (flowDirection == FlowControl.FlowDirections.Next)
            {
                BtnNextFlow.UnscaledBackgroundImage = linkEditing ? SmallIcons.CancelFlow : SmallIcons.NextFlow;
                BtnNextFlow.DoScale(ScaleFactor);
            }
        }
        #endregion

        #region Execution

        /// <summary>
        /// The base block does no work and completes at once with true; subclasses override this.
        /// On an exception the block is flagged with HasErrors, which the run button then checks,
        /// the message is shown and false is returned.
        /// </summary>
        public virtual async Task<bool> Run(Stage stage)
        {
            try
            {
                TaskCompletionSource<bool> tcs = new();
                tcs.SetResult(true);
                return await tcs.Task;
            }
            catch(Exception ex)
            {
                HasErrors = true;
                GeneralHelper.AlertMessage(ex.Message);
                return false;
            }
        }
        #endregion

        #region Others
        /// <summary>
        /// Draws text 4 px from the top of a copy of the terminator icon, centered horizontally. An
        /// image 100 wide and text 37.6 wide give left = (100 - 37) / 2 = 31. The Graphics object
        /// is disposed here, and the caller owns the returned bitmap.
        /// </summary>
        protected static Image GetLocalizedPicControlImage(string text)
        {
            const int top = 4;

            Image image = new Bitmap(LargeIcons.SeqTerminator);

            var g = Graphics.FromImage(image);
            GraphicsHelper.SetGraphicsQualityForText(g, GraphicsHelper.GraphicsQualities.None, false);

            SizeF size = g.MeasureString(text, _terminatorLabelFont);

            int left = (image.Width - (int)size.Width) / 2;
            g.DrawString(text, _terminatorLabelFont, Brushes.Black, left, top);

            g.Save();
            g.Dispose();

            return image;
        }
        #endregion
    }
}
