using System.ComponentModel;
using System.Drawing.Drawing2D;
using GenIA.Helpers;
using GenIA.Localization;

namespace GenIA.GFormControls;

/// <summary>Represents the <c> GPanelFlowchart</c> container used in the containers stack.</summary>
public class GPanelFlowchart : GPanelContainer
{
    #region Constant/Readonly Variables

    /// <summary> The margin for the scroll oversize. </summary>
    private const int SCROLL_OVERSIZE_MARGIN = 100;

    /// <summary> The scroll sleep/wait time in milliseconds. </summary>
    private const int SCROLL_SLEEP_MILLISECONDS = 100;

    /// <summary> The average height of controls placement value. </summary>
    private const int CTRL_AVERAGE_HEIGHT = 200;

    /// <summary> The readonly value for next flow linking. </summary>
    private static readonly Color _nextFlowColor = Color.DarkBlue;

    /// <summary> The readonly value for repeat flow linking. </summary>
    private static readonly Color _repeatFlowColor = Color.DarkOrchid;

    /// <summary> The readonly value for true flow linking. </summary>
    private static readonly Color _trueFlowColor = Color.DarkGreen;

    /// <summary> The readonly value for false flow linking. </summary>
    private static readonly Color _falseFlowColor = Color.DarkRed;

    /// <summary> The readonly value for selected next flow linking. </summary>
    private static readonly Color _selectedNextFlowColor = Color.Blue;

    /// <summary> The readonly value for selected repeat flow linking. </summary>
    private static readonly Color _selectedRepeatFlowColor = Color.MediumOrchid;

    /// <summary> The readonly value for selected true flow linking. </summary>
    private static readonly Color _selectedTrueFlowColor = Color.LimeGreen;

    /// <summary> The readonly value for selected false flow linking. </summary>
    private static readonly Color _selectedFalseFlowColor = Color.Red;

    /// <summary> The readonly value for the disabled flow linking. </summary>
    private static readonly Color _disabledFlowColor = Color.LightGray;

    /// <summary> The readonly value for the control selection color. </summary>
    private static readonly Color _selectionColor = Color.CornflowerBlue;

    #endregion

    #region Member Variables

    /// <summary> The flag indicating if there is an existing selected flow item. </summary>
    private bool _existsSelectedFlow;

    /// <summary> The flag indicating if the flow is being panned. </summary>
    private bool _isPanning;

    /// <summary> The flag indicating if the flow is selected. </summary>
    private bool _isSelecting;

    /// <summary> The rectangle for the flow selection. </summary>
    private Rectangle _selectionRectangle;

    /// <summary> The current flowchart dragging operation. </summary>
    private Dragging _currentDragging;

    #endregion

    #region Member Properties

    /// <summary> The flowchart value. </summary>
    public SrcFlowchart Flowchart { get; }

    /// <summary> The flag indicating if there is an existing mouse drag linking. </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)] public bool IsEditingLink { get; set; }

    /// <summary> The container flag value for the current selection of prog controls. </summary>
    public bool HasSelectedProgControls
    {
        get
        {
            foreach (Control control in Controls)
            {
                if (control is ProgControl progControl && progControl.IsSelected)
                {
                    return true;
                }
            }

            return false;
        }
    }

    #endregion

    #region Member Variables

    /// <summary> The current flow linking for the flowchart. </summary>
    private readonly FlowLinking _currentFlowLinking = new();

    /// <summary> The mouse location. </summary>
    private Point _mouseLocation = Point.Empty;

    /// <summary> The mouse down location. </summary>
    private Point _mouseDownLocation = Point.Empty;

    /// <summary> The scroll start position. </summary>
    private Point _scrollStartPosition = Point.Empty;

    #endregion

    #region Common methods

    /// <summary> Constructors. </summary>
    /// <remarks> 2024-11-24. </remarks>
    public GPanelFlowchart() { }

    /// <summary> Constructors. </summary>
    /// <remarks> 2024-11-24. </remarks>
    /// <param name="flowchart"> The flowchart. </param>
    /// <param name="scaleFactor"> The scale factor. </param>
    public GPanelFlowchart(SrcFlowchart flowchart, float scaleFactor)
    {
        _scaleFactor = scaleFactor;
        _editMode = ProgControl.EditModes.Full;

        Flowchart = flowchart;

        ControlRemoved += PanelFlowchart_ControlRemoved;

        DragDrop += PanelFlowchart_DragDrop;
        DragEnter += PanelFlowchart_DragEnter;
        DragLeave += PanelFlowchart_DragLeave;
        DragOver += PanelFlowchart_DragOver;

        MouseDown += PanelFlowchart_MouseDown;
        MouseMove += PanelFlowchart_MouseMove;
        MouseUp += PanelFlowchart_MouseUp;

        Paint += PanelFlowchart_Paint;
    }

    /// <summary> Creates start end terminators. </summary>
    /// <remarks> 2024-11-24. </remarks>
    /// <returns> A SeqStart. </returns>
    public SeqStart CreateStartEndTerminators()
    {
        const int controlGap = 5;

        // The end block is created first because the start block's constructor takes it as its
        // next block.
        var seqEnd = new SeqEnd(ProgControl.GetNewAutoName(), _scaleFactor, new Point(0, 0), this, ProgControl.EditModes.Full);
        seqEnd.DoVisuals(false);
        seqEnd.DoVisualsPost(false);
        // Both terminators are centred within the parent's client width, less the vertical scroll
        // bar. The end block's Top is replaced by PositionEndTerminator below.
        seqEnd.Location = new Point(
            (Parent.Width - SystemInformation.VerticalScrollBarWidth) / 2 - seqEnd.Width / 2,
            Parent.Height - SystemInformation.HorizontalScrollBarHeight - (int)(30 * _scaleFactor) - controlGap -
            seqEnd.Height);

        var seqStart = new SeqStart(ProgControl.GetNewAutoName(), _scaleFactor, new Point(0, 0), this, ProgControl.EditModes.Full, nextFlowControl: seqEnd);
        seqStart.DoVisuals(false);
        seqStart.DoVisualsPost(false);
        seqStart.Location = new Point(
            (Parent.Width - SystemInformation.VerticalScrollBarWidth) / 2 - seqStart.Width / 2, (int)(30 * _scaleFactor) + controlGap);

        // This runs after seqStart exists, so the end block registers the start as its source and
        // counts as connected.
        seqEnd.RebuildSourceFlowControls();
        seqEnd.IsConnected = seqEnd.CheckIsConnected();

        PositionEndTerminator();
        Maximize();

        return seqStart;
    }

    #endregion

    #region Drag and Drop methods

    /// <remarks> 2024-11-30. </remarks>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> Control event information. </param>
    private void PanelFlowchart_ControlRemoved(object? sender, ControlEventArgs e)
    {
        // A removed block may have had arrows, so the view is repainted.
        UpdateFlowchartViewPort();
    }

    /// <summary> Flowchart panel drag enter. </summary>
    /// <remarks> 2024-11-24. </remarks>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> Drag event information. </param>
    private void PanelFlowchart_DragEnter(object? sender, DragEventArgs e)
    {
        e.Effect = DragDropEffects.All;
        CursorsHelper.DragCursor = CursorsHelper.DragCursorOK;

        // The drag data must carry a Dragging object. Another kind of drag (a file or a text from
        // another program) is refused, and DragOver and DragLeave ignore it.
        _currentDragging = e.Data?.GetData(typeof(Dragging)) as Dragging;
        if (_currentDragging == null)
        {
            e.Effect = DragDropEffects.None;
            return;
        }

        // The real control is hidden while the drag is over the panel.
        // PlaceDraggingControlInFlowchart shows it again on drop, and DragLeave shows it again for
        // non-temporary flow blocks. Only flow blocks are hidden: a source or an operand dragged
        // across the flowchart towards a block's input stays where it is.
        if (_currentDragging.DrgProgControl is FlowControl)
        {
            _currentDragging.DrgProgControl.Hide();
        }
    }

    /// <summary> Flowchart panel drag leave. </summary>
    /// <remarks> 2024-11-24. </remarks>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> The EventArgs. </param>
    private void PanelFlowchart_DragLeave(object? sender, EventArgs e)
    {
        if (_currentDragging?.DrgProgControl is FlowControl&& !_currentDragging.DrgProgControl.IsTemporary)
        {
            _currentDragging.DrgProgControl.Show();
        }

        CursorsHelper.DragCursor = Cursors.No;

        UpdateFlowchartViewPort();
    }

    /// <summary> Flowchart panel drag over. </summary>
    /// <remarks> 2024-11-24. </remarks>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> Drag event information. </param>
    private void PanelFlowchart_DragOver(object? sender, DragEventArgs e)
    {
        _currentDragging = e.Data?.GetData(typeof(Dragging)) as Dragging;
        if (_currentDragging == null)
        {
            e.Effect = DragDropEffects.None;
            return;
        }

        _currentDragging.ScaleFactor = _scaleFactor;
        _currentDragging.UpdateLocation(this, new Point(e.X, e.Y));

        var offset = Point.Empty;
        if (_currentDragging.SourceType == Dragging.SourceTypes.Panel)
        {
            offset = _currentDragging.GetLeavingOffset((SrcFlowchart)Parent!, new Point(e.X, e.Y));
        }

        if (offset != Point.Empty)
        {
            // Content cannot be scrolled to negative coordinates. When the drag nears the top or
            // left edge, the other controls are pushed the opposite way instead of scrolling.
            if (_currentDragging.Location.X < _currentDragging.LeavingMargin || _currentDragging.Location.Y < _currentDragging.LeavingMargin)
            {
                MoveControls(_currentDragging.DrgProgControl, new Point(-offset.X, -offset.Y));
            }

            UpdateFlowchartViewPort();
            Maximize();

            _currentDragging.DrgProgControl.ScrollIntoView();

            // DragOver fires continuously. The pause limits edge auto-scroll to one step per 100
            // ms, and it blocks the UI thread for that time.
            Thread.Sleep(SCROLL_SLEEP_MILLISECONDS);
        }

        // The insertion hit test only runs for a single flow block that comes from the toolbox or
        // is an unlinked block already on the panel.
        if (_currentDragging.DrgProgControl is FlowControl flowControl && !_currentDragging.IsDraggingMultiple)
        {
            if (_currentDragging.SourceType == Dragging.SourceTypes.Toolbox ||
                _currentDragging.SourceType == Dragging.SourceTypes.Panel && flowControl.IsOrphan())
            {
                _existsSelectedFlow = DraggingIsOverFlow();
            }
        }

        // Only invalidates here. A synchronous Update on every DragOver would repaint far more
        // often than the message loop needs.
        UpdateFlowchartViewPort(true);
    }

    /// <summary> Flowchart panel drag drop. </summary>
    /// <remarks> 2024-11-24. </remarks>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> Drag event information. </param>
    private void PanelFlowchart_DragDrop(object? sender, DragEventArgs e)
    {
        _currentDragging = (Dragging)e.Data!.GetData(typeof(Dragging))!;
        _currentDragging.DropPanel = this;

        // ResumeDrawing is paired only with a successful SuspendDrawing, shown by a non-null
        // return.
        var form = LayoutHelper.SuspendDrawing(this);
        ProgControl.ManageDrop(_currentDragging);
        if (form != null)
        {
            LayoutHelper.ResumeDrawing(this);
        }

        PositionEndTerminator();
        UpdateFlowchartViewPort();
        _currentDragging.DrgProgControl.ScrollIntoView();
        _currentDragging.Clear();

        // Pending messages are processed while DragInProgress is still true, and only then is the
        // flag cleared.
        Application.DoEvents();
        Dragging.DragInProgress = false;
    }

    /// <summary> Flowchart panel paint. </summary>
    /// <remarks> 2024-11-24. </remarks>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> Paint event information. </param>
    private void PanelFlowchart_Paint(object? sender, PaintEventArgs e)
    {
        // Arrows are painted on the panel itself, below the child controls. The selection
        // rectangle is painted after them.
        e.Graphics.SetGraphicsQualityForImage(GraphicsHelper.GraphicsQualities.None);

        DrawFlow(e.Graphics);

        if (_isSelecting)
        {
            DrawSelectionRectangle(e.Graphics);
        }
    }

    /// <remarks> 2024-11-26. </remarks>
    /// <param name="gfx"> The gfx. </param>
    private void DrawSelectionRectangle(Graphics gfx)
    {
        var flowchart = (SrcFlowchart)Parent!;

        using (Pen pen = new(_selectionColor, 3 * flowchart.ScaleFactor) { DashStyle = DashStyle.Dash })
        {
            gfx.DrawRectangle(pen, _selectionRectangle);
        }
    }

    /// <remarks> 2024-12-17. </remarks>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> Mouse event information. </param>
    private void PanelFlowchart_MouseDown(object? sender, MouseEventArgs e)
    {
        // A click on empty space while a link is drawn leaves the link going nowhere (unlinks it).
        if (e.Button == MouseButtons.Left && IsEditingLink && _currentFlowLinking.SourceControl != null)
        {
            UnlinkControlFromTarget(_currentFlowLinking.SourceControl);
            Project.SetEditing();
            UpdateFlowchartViewPort();
            return;
        }

        switch (e.Button)
        {
            case MouseButtons.Left:
                _mouseDownLocation = e.Location;
                _selectionRectangle = new Rectangle(e.Location, new Size(0, 0));
                _isSelecting = true;
                break;

            case MouseButtons.Right:
                var flowchart = (SrcFlowchart)Parent!;

                // Screen coordinates are used because the panel moves under the cursor while
                // scrolling, which would shift client coordinates.
                _mouseDownLocation = PointToScreen(e.Location);
                // AutoScrollPosition reads back negative, so it is negated to store the positive
                // offset that the setter expects.
                _scrollStartPosition = new Point(-flowchart.AutoScrollPosition.X, -flowchart.AutoScrollPosition.Y);

                _isPanning = true;
                Cursor = Cursors.Hand;
                break;
        }
    }

    /// <remarks> 2024-12-17. </remarks>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> Mouse event information. </param>
    private void PanelFlowchart_MouseMove(object? sender, MouseEventArgs e)
    {
        _mouseLocation = e.Location;

        switch (e.Button)
        {
            case MouseButtons.Left:
            {
                var deltaX = e.X - _mouseDownLocation.X;
                var deltaY = e.Y - _mouseDownLocation.Y;

                // Min and Abs normalise the rectangle, so dragging up or to the left works too.
                _selectionRectangle = new Rectangle(Math.Min(_mouseDownLocation.X, e.X), Math.Min(_mouseDownLocation.Y, e.Y), Math.Abs(deltaX),
                    Math.Abs(deltaY));
                UpdateSelected();
                break;
            }

            case MouseButtons.Right:
            {
                if (!_isPanning)
                {
                    return;
                }

                var flowchart = (SrcFlowchart)Parent!;

                var currentCursorPosition = PointToScreen(e.Location);
                var deltaX = currentCursorPosition.X - _mouseDownLocation.X;
                var deltaY = currentCursorPosition.Y - _mouseDownLocation.Y;

                // Dragging right scrolls left. Example: a start offset of (200, 0) and a mouse
                // move of +50 in X gives a scroll X of 150.
                var newX = _scrollStartPosition.X - deltaX;
                var newY = _scrollStartPosition.Y - deltaY;

                flowchart.AutoScrollPosition = new Point(newX, newY);
                break;
            }
        }

        UpdateFlowchartViewPort();
    }

    /// <remarks> 2024-11-26. </remarks>
    private void UpdateSelected()
    {
        foreach (var control in Controls)
        {
            if (control is not ProgControl progControl)
            {
                continue;
            }

            // Touching a block is enough to select it. A plain click on empty space leaves a
            // zero-size rectangle, which touches no block, so it deselects everything.
            if (_selectionRectangle.Contains(progControl.Bounds) || _selectionRectangle.IntersectsWith(progControl.Bounds))
            {
                progControl.IsSelected = true;
            }
            else
            {
                progControl.IsSelected = false;
            }
        }
    }

    /// <remarks> 2024-12-17. </remarks>
    /// <param name="sender"> The sender. </param>
    /// <param name="e"> Mouse event information. </param>
    private void PanelFlowchart_MouseUp(object? sender, MouseEventArgs e)
    {
        switch (e.Button)
        {
            case MouseButtons.Left:
                UpdateSelected();
                _isSelecting = false;
                break;

            case MouseButtons.Right:
                _isPanning = false;
                Cursor = Cursors.Default;
                break;
        }
    }

    #endregion

    #region Flowchart methods

    /// <remarks> 2024-11-24. </remarks>
    /// <param name="alignment"> The alignment. </param>
    public void AlignControls(SrcFlowchart.FlowchartAlignments alignment)
    {
        CursorsHelper.SetWait(true, Parent);
        var form = LayoutHelper.SuspendDrawing(this);

        ProgControl? controlMinimumLeft = null;
        // The search starts at the panel width, so only ProgControls left of that bound count. The
        // null-forgiving use of controlMinimumLeft below requires at least one such control.
        var currentLeft = Width;
        foreach (var control in Controls)
        {
            if (control is not ProgControl progControl || progControl.Left >= currentLeft)
            {
                continue;
            }

            controlMinimumLeft = progControl;
            currentLeft = controlMinimumLeft.Left;
        }

        // maxRight starts at the left margin, so an empty or narrow chart still gives a
        // non-negative width.
        var initialX = (int)(30 * _scaleFactor);
        var maxRight = initialX;

        foreach (var control in Controls)
        {
            if (control is ProgControl progControl && progControl.Right > maxRight)
            {
                maxRight = progControl.Right;
            }
        }

        var flowControlWidth = maxRight - currentLeft;
        // A chart wider than the visible area cannot be centred, so it is pinned to the left
        // margin instead.
        if (flowControlWidth > Parent.ClientSize.Width)
        {
            alignment = SrcFlowchart.FlowchartAlignments.Left;
        }

        int displacement;
        if (alignment == SrcFlowchart.FlowchartAlignments.Left)
        {
            displacement = currentLeft - (int)(30 * _scaleFactor);
        }
        else
        {
            // Centring shifts the chart so its midpoint sits at half the client width. Example:
            // client 1000, leftmost 300, rightmost 700 gives a width of 400 and a displacement of
            // 300 - (500 - 200) = 0.
            displacement = currentLeft - (Parent.ClientSize.Width / 2 - flowControlWidth / 2);
        }

        // Every child moves, not only ProgControls, so anything else on the panel keeps its place
        // relative to the chart.
        foreach (Control control in Controls)
        {
            control.Left -= displacement;
        }

        Maximize();

        if (form != null)
        {
            LayoutHelper.ResumeDrawing(this);
        }

        // Scrolling to the leftmost block happens after drawing resumes, so the view settles on
        // the final layout.
        controlMinimumLeft!.ScrollIntoView();

        CursorsHelper.SetWait(false, Parent);
    }

    #endregion

    #region Private methods

    /// <remarks> 2024-12-18. </remarks>
    /// <param name="p1"> The first Point. </param>
    /// <param name="p2"> The second Point. </param>
    /// <returns> Is true if the arrow is visible, false if not. </returns>
    private bool ArrowIsVisible(Point p1, Point p2)
    {
        return ((SrcFlowchart)Parent!).ContainsPoint(p1) || ((SrcFlowchart)Parent!).ContainsPoint(p2);
    }

    /// <remarks> 2025-01-06. </remarks>
    public void CancelLinkEditing()
    {
        if (!IsEditingLink)
        {
            return;
        }

        // SourceControl is used before StopLinking clears it.
        _currentFlowLinking.SourceControl!.SetDirectionButtonAppearance(_currentFlowLinking.LinkingDirection, false);
        _currentFlowLinking.SourceControl!.PicControl.Enabled = true;

        FlowControl.EnableAllFlowControlsButtonsAndPanels(true);

        StopLinking();
        UpdateFlowchartViewPort();
    }

    /// <remarks> 2024-11-24. </remarks>
    public void CheckDraggingIsBetweenFlowControls()
    {
        var flowControl = (FlowControl)_currentDragging.DrgProgControl;
        if (flowControl == null)
        {
            return;
        }

        // Terminators are never inserted into links.
        if (flowControl is SeqStart or SeqEnd)
        {
            return;
        }

        if (flowControl.IsRebuildingSourceFlow)
        {
            return;
        }

        // No hit test runs while the project is not ready to interact.
        if (!Project.IsReadyToInteract)
        {
            return;
        }

        _existsSelectedFlow = DraggingIsOverFlow();
    }

    /// <remarks> 2024-12-17. </remarks>
    public void CollapseFlowControls()
    {
        foreach (var control in Controls)
        {
            if (control is not FlowControl flowControl)
            {
                continue;
            }

            // Terminators always stay expanded.
            if (flowControl is not (SeqStart or SeqEnd))
            {
                flowControl.Collapse();
            }
        }
    }

    /// <remarks> 2025-01-06. </remarks>
    /// <param name="flowControl"> The source control to where the linking code pointer should move to. </param>
    public void ConfirmControlAsLinkingTarget(FlowControl flowControl)
    {
        // The target records the source first. A non-sequential source is treated as a decision,
        // and a non-Next sequential link as a repeat.
        flowControl.AddSourceFlowControl(_currentFlowLinking.SourceControl!);

        if (_currentFlowLinking.SourceControl is FlwSequential flwSeq)
        {
            if (_currentFlowLinking.LinkingDirection == FlowControl.FlowDirections.Next)
            {
                flwSeq.NextFlowControl = flowControl;
            }
            else
            {
                ((SeqLogicRepeat)flwSeq).RepeatFlowControl = flowControl;
            }
        }
        else
        {
            var flwDec = (FlwDecide)_currentFlowLinking.SourceControl;
            if (_currentFlowLinking.LinkingDirection == FlowControl.FlowDirections.True)
            {
                flwDec.TrueFlowControl = flowControl;
            }
            else
            {
                flwDec.FalseFlowControl = flowControl;
            }
        }

        _currentFlowLinking.SourceControl.IsConnected = _currentFlowLinking.SourceControl.CheckIsConnected();
        flowControl.IsConnected = flowControl.CheckIsConnected();

        // The old target rebuilds its source list to drop this source. This must run before
        // StopLinking, which clears PreviousTargetControl.
        RebuildPreviousTargetSources();

        FlowControl.EnableAllFlowControlsButtonsAndPanels(true);

        // The source's direction button and picture were disabled when linking started and are
        // restored here.
        _currentFlowLinking.SourceControl.SetDirectionButtonAppearance(_currentFlowLinking.LinkingDirection, false);
        _currentFlowLinking.SourceControl.PicControl.Enabled = true;

        Project.SetEditing(false);

        StopLinking();
        UpdateFlowchartViewPort();
    }

    /// <remarks> 2025-02-17. </remarks>
    public void DeleteSelectedProgControls()
    {
        var cancel = FrmGenie.Show(MessageStrings.SrcFlowchart_DeleteSelectedProgControlsQuestion, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) == DialogResult.No;
        if (cancel)
        {
            return;
        }

        // Blocks that Goto blocks go to are deleted only when the user says so again.
        if (Controls.OfType<FlowControl>().Any(x => x.IsSelected && x.HasMarkReferences)
            && FrmGenie.Show(MessageStrings.FlowControl_Delete_ExistReferencesQuestion, FrmGenie.DialogButtons.YesNo, FrmGenie.DialogIcons.Question) != DialogResult.Yes)
        {
            return;
        }

        // The undo snapshot is taken before anything is removed.
        Project.SaveStateForUndo();

        var (_, containsStartEnd) = DeleteChildren(true);
        UpdateFlowchartViewPort();

        // Terminators are not removed by DeleteChildren. The warning only follows a selection that
        // included them.
        if (containsStartEnd)
        {
            _ = FrmGenie.Show(MessageStrings.SrcFlowchart_DeleteStartEndTerminatorsNotAllowed, FrmGenie.DialogButtons.OK, FrmGenie.DialogIcons.Exclamation);
        }
    }

    /// <remarks> 2024-11-29. </remarks>
    /// <param name="scaleFactor"> The scale factor. </param>
    public override void DoScale(float scaleFactor)
    {
        _scaleFactor = scaleFactor;

        foreach (var control in Controls)
        {
            if (control is ProgControl progControl)
            {
                progControl.ScaleFactor = _scaleFactor;
                progControl.DoResize();
            }
        }

        // Rescaling changes block sizes, so the panel extent is recomputed.
        Maximize();
    }

    /// <remarks> 2024-12-17. </remarks>
    /// <returns> The true if the dragged item is over a flow link, false if not. </returns>
    private bool DraggingIsOverFlow()
    {
        if (IsEditingLink)
        {
            return false;
        }

        // A block that already has incoming links, or a terminator, is never offered for insertion
        // into another link.
        if (_currentDragging.DrgProgControl is FlowControl { SourceFlowControls.Count: > 0 } or SeqStart or SeqEnd)
        {
            return false;
        }

        // SourceControl is cleared before the search, so a stale link from an earlier hit is not
        // highlighted. The first link hit, in Controls order, wins and is recorded by IsOverFlow.
        _currentFlowLinking.SourceControl = null;

        foreach (Control control in Controls)
        {
            if (control is not FlowControl flowControl || !IsLinkableControl(flowControl))
            {
                continue;
            }

            if (control is FlwSequential flwSequential)
            {
                if (flwSequential.NextFlowControl != null &&
                    IsOverFlow(flwSequential, flwSequential.NextFlowControl, FlowControl.FlowDirections.Next))
                {
                    return true;
                }

                if (flwSequential is SeqLogicRepeat repeat && repeat.RepeatFlowControl != null &&
                    IsOverFlow(repeat, repeat.RepeatFlowControl, FlowControl.FlowDirections.Repeat))
                {
                    return true;
                }
            }
            else if (control is FlwDecide flwDecide)
            {
                if (flwDecide.TrueFlowControl != null && IsOverFlow(flwDecide, flwDecide.TrueFlowControl, FlowControl.FlowDirections.True))
                {
                    return true;
                }

                if (flwDecide.FalseFlowControl != null &&
                    IsOverFlow(flwDecide, flwDecide.FalseFlowControl, FlowControl.FlowDirections.False))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <remarks> 2025-01-02. </remarks>
    /// <param name="gfx"> The gfx. </param>
    private void DrawFlow(Graphics gfx)
    {
        var flowchart = (SrcFlowchart)Parent!;

        // Arrows are taken with includeNotVisible true, so lines that cross the view with both
        // ends outside it are still drawn.
        var arrowList = flowchart.PnlControls.GetFlow(true);

        if (arrowList != null)
        {
            foreach (var arrow in arrowList)
            {
                DrawArrow(gfx, arrow, flowchart.ScaleFactor);
            }
        }

        if (!IsEditingLink)
        {
            return;
        }

        // The live link arrow is drawn last, on top of the existing arrows.
        var linkArrow = GetLinkArrow();
        if (linkArrow != null)
        {
            DrawArrow(gfx, linkArrow, flowchart.ScaleFactor);
        }
    }

    /// <remarks> 2024-12-17. </remarks>
    public void ExpandFlowControls()
    {
        foreach (var control in Controls)
        {
            if (control is not FlowControl flowControl)
            {
                continue;
            }

            if (flowControl is not (SeqStart or SeqEnd))
            {
                flowControl.Expand();
            }
        }
    }

    /// <remarks> 2024-12-19. </remarks>
    /// <param name="includeNotVisible"> (Optional) The flag indicating if the arrow points outside tthe view, default false. </param>
    /// <returns> Null if it fails, else the flow. </returns>
    public List<FlowArrow>? GetFlow(bool includeNotVisible = false)
    {
        // No children gives null. Children without links give an empty list.
        if (!HasChildren)
        {
            return null;
        }

        List<FlowArrow> arrows = [];

        foreach (var child in Controls)
        {
            // Goto blocks produce no arrows.
            if (child is SeqLogicGoto)
            {
                continue;
            }

            if (child is FlwSequential flwSeq)
            {
                if (flwSeq.NextFlowControl != null)
                {
                    var flowArrow = GetFlowArrow(flwSeq, flwSeq.NextFlowControl, FlowControl.FlowDirections.Next, includeNotVisible);
                    if (flowArrow != null)
                    {
                        arrows.Add(flowArrow);
                    }
                }

                if (flwSeq is SeqLogicRepeat repeat && repeat.RepeatFlowControl != null)
                {
                    var flowArrow = GetFlowArrow(repeat, repeat.RepeatFlowControl, FlowControl.FlowDirections.Repeat, includeNotVisible);
                    if (flowArrow != null)
                    {
                        arrows.Add(flowArrow);
                    }
                }
            }
            else if (child is FlwDecide flwDec)
            {
                // False is added before True, so where the two overlap, True is drawn on top.
                if (flwDec.FalseFlowControl != null)
                {
                    var flowArrow = GetFlowArrow(flwDec, flwDec.FalseFlowControl, FlowControl.FlowDirections.False, includeNotVisible);
                    if (flowArrow != null)
                    {
                        arrows.Add(flowArrow);
                    }
                }

                if (flwDec.TrueFlowControl != null)
                {
                    var flowArrow = GetFlowArrow(flwDec, flwDec.TrueFlowControl, FlowControl.FlowDirections.True, includeNotVisible);
                    if (flowArrow != null)
                    {
                        arrows.Add(flowArrow);
                    }
                }
            }
        }

        return arrows;
    }

    /// <remarks> 2024-12-19. </remarks>
    /// <param name="sourceControl"> The Source control. </param>
    /// <param name="targetControl"> Target control. </param>
    /// <param name="flowDirection"> The flow direction. </param>
    /// <param name="includeNotVisible"> (Optional) The flag indicating if the arrow points outside tthe view, default false. </param>
    /// <returns> The flow arrow. </returns>
    public FlowArrow? GetFlowArrow(FlowControl sourceControl, FlowControl? targetControl, FlowControl.FlowDirections flowDirection,
        bool includeNotVisible = false)
    {
        var color = _disabledFlowColor;
        var dashStyle = sourceControl is SeqLogicRepeatEnd ? DashStyle.Dot : DashStyle.Solid;

        var s = GetArrowSrcEndingLocation(sourceControl, flowDirection);
        var d = s;

        if (targetControl != null)
        {
            d = GetArrowDstEndingLocation(sourceControl, targetControl);
        }

        // While a link is being edited, every existing arrow is drawn in the disabled colour, so
        // the live link arrow stands out.
        if (!IsEditingLink)
        {
            // Arrows leaving a repeat-end block use the RepeatBack colour, which is the repeat
            // colour at alpha 127.
            color = GetFlowColor(sourceControl is SeqLogicRepeatEnd ? FlowControl.FlowDirections.RepeatBack : flowDirection);

            if (_existsSelectedFlow)
            {
                FlowControl? currentSelectedControl = null;
                switch (_currentFlowLinking.LinkingDirection)
                {
                    case FlowControl.FlowDirections.Next:
                        currentSelectedControl = ((FlwSequential)_currentFlowLinking.SourceControl!).NextFlowControl;
                        break;
                    case FlowControl.FlowDirections.Repeat:
                        currentSelectedControl = ((SeqLogicRepeat)_currentFlowLinking.SourceControl!).RepeatFlowControl;
                        break;
                    case FlowControl.FlowDirections.True:
                        currentSelectedControl = ((FlwDecide)_currentFlowLinking.SourceControl!).TrueFlowControl;
                        break;
                    case FlowControl.FlowDirections.False:
                        currentSelectedControl = ((FlwDecide)_currentFlowLinking.SourceControl!).FalseFlowControl;
                        break;
                }

                // Only the arrow matching the recorded source, direction and target is drawn
                // dashed in the selected colour.
                if (_currentFlowLinking.SourceControl == sourceControl && _currentFlowLinking.LinkingDirection == flowDirection &&
                    currentSelectedControl == targetControl)
                {
                    color = GetFlowColor(flowDirection, true);
                    dashStyle = DashStyle.Dash;
                }
            }
        }

        // Unless includeNotVisible is set, an arrow is dropped when neither end lies inside the
        // flowchart view.
        return includeNotVisible || ArrowIsVisible(s, d) ? new FlowArrow(color, dashStyle, s, d) : null;
    }

    /// <summary> Gets the link arrow. </summary>
    /// <remarks> 2025-01-02. </remarks>
    /// <returns> Null if it fails, else the link arrow. </returns>
    private FlowArrow? GetLinkArrow()
    {
        if (_currentFlowLinking == null)
        {
            return null;
        }

        // The live arrow starts at the centre of the source's direction button and ends at the
        // last mouse position.
        var source = new Point(
            _currentFlowLinking.SourceControl!.Left + _currentFlowLinking.SourceControl.GetDirectionButtonLocation(_currentFlowLinking.LinkingDirection).X +
            ProgControl.ControlsSizeSmall.Width / 2, _currentFlowLinking.SourceControl.Top +
                                                 _currentFlowLinking.SourceControl.GetDirectionButtonLocation(_currentFlowLinking.LinkingDirection).Y +
                                                 ProgControl.ControlsSizeSmall.Height / 2);

        return new FlowArrow(GetFlowColor(_currentFlowLinking.LinkingDirection, true), DashStyle.Dash, source, _mouseLocation);
    }

    /// <remarks> 2024-12-17. </remarks>
    /// <param name="sourceControl"> The Source control. </param>
    /// <param name="targetControl"> Target control. </param>
    /// <param name="flowDirection"> The flow direction. </param>
    /// <returns> The true if is over flow, false if not. </returns>
    private bool IsOverFlow(FlowControl sourceControl, FlowControl targetControl, FlowControl.FlowDirections flowDirection)
    {
        var controlRectangle = new Rectangle(_currentDragging.DrgProgControl.Location, _currentDragging.DrgProgControl.Size);

        var s = GetArrowSrcEndingLocation(sourceControl, flowDirection);
        var d = GetArrowDstEndingLocation(sourceControl, targetControl);

        if (!GraphicsHelper.LineIntersectsRect(s, d, controlRectangle))
        {
            return false;
        }

        // The recorded source and direction are what GetFlowArrow highlights and what
        // PlaceDraggingBetweenFlowControls rewires.
        _currentFlowLinking.SourceControl = sourceControl;
        _currentFlowLinking.LinkingDirection = flowDirection;
        return true;
    }

    /// <remarks> 2025-01-02. </remarks>
    public void Maximize()
    {
        Size newSize = Size.Empty;

        var bounds = GeneralHelper.GetControlsBounds(this, false);

        // Each axis is the larger of the content bounds and the parent's client size, plus 100 px
        // of scroll room. Example: a client of 800x600 and bounds of 1200x400 give 1300x700.
        if (bounds.Width < Parent!.ClientSize.Width)
        {
            newSize.Width = Parent.ClientSize.Width + SCROLL_OVERSIZE_MARGIN;
        }
        else
        {
            newSize.Width = bounds.Width + SCROLL_OVERSIZE_MARGIN;
        }

        if (bounds.Height < Parent.ClientSize.Height)
        {
            newSize.Height = Parent.ClientSize.Height + SCROLL_OVERSIZE_MARGIN;
        }
        else
        {
            newSize.Height = bounds.Height + SCROLL_OVERSIZE_MARGIN;
        }

        Size = newSize;
    }

    /// <remarks> 2024-12-16. </remarks>
    /// <param name="exceptControl"> The exception control. </param>
    /// <param name="offSet"> The off set location value. </param>
    public void MoveControls(Control exceptControl, Point offSet)
    {
        foreach (Control control in Controls)
        {
            // The excluded control and any selected controls are left where they are.
            if (control is not ProgControl progControl || progControl == exceptControl || progControl.IsSelected)
            {
                continue;
            }

            progControl.Location = new Point(control.Location.X + offSet.X, progControl.Location.Y + offSet.Y);
        }
    }

    /// <remarks> 2024-12-17. </remarks>
    /// <param name="sourceControl"> The Source control. </param>
    /// <param name="targetControl"> Target control. </param>
    /// <param name="flowDirection"> The flow direction. </param>
    /// <returns> Is true if the placement is sucessful, if not false. </returns>
    private bool PlaceDraggingBetweenFlowControls(FlowControl sourceControl, FlowControl targetControl, FlowControl.FlowDirections flowDirection)
    {
        var controlRectangle = new Rectangle(_currentDragging.DrgProgControl.Location, _currentDragging.DrgProgControl.Size);

        var s = GetArrowSrcEndingLocation(sourceControl, flowDirection);
        var d = GetArrowDstEndingLocation(sourceControl, targetControl);

        if (!GraphicsHelper.LineIntersectsRect(s, d, controlRectangle))
        {
            return false;
        }

        if (_currentDragging.NewProgControl != null)
        {
            _currentDragging.CheckChangeToNew();
        }

        // The dragged block is wired to the old target before the source's own link is switched to
        // the dragged block below.
        LinkDraggingBetweenFlowControls(sourceControl, targetControl);

        // The link that is re-pointed is chosen by the direction recorded during the earlier hit
        // test, not by the flowDirection parameter.
        switch (_currentFlowLinking.LinkingDirection)
        {
            case FlowControl.FlowDirections.Next:
                ((FlwSequential)sourceControl).NextFlowControl = (FlowControl)_currentDragging.DrgProgControl;
                break;
            case FlowControl.FlowDirections.Repeat:
                ((SeqLogicRepeat)sourceControl).RepeatFlowControl = (FlowControl)_currentDragging.DrgProgControl;
                break;
            case FlowControl.FlowDirections.True:
                ((FlwDecide)sourceControl).TrueFlowControl = (FlowControl)_currentDragging.DrgProgControl;
                break;
            case FlowControl.FlowDirections.False:
                ((FlwDecide)sourceControl).FalseFlowControl = (FlowControl)_currentDragging.DrgProgControl;
                break;
        }

        return true;
    }

    /// <remarks> 2024-12-17. </remarks>
    private void PlaceDraggingBetweenFlowControls()
    {
        if (!Project.IsReadyToInteract)
        {
            return;
        }

        if (IsEditingLink)
        {
            return;
        }

        foreach (Control control in Controls)
        {
            if (control is not FlowControl flowControl || !IsLinkableControl(flowControl))
            {
                continue;
            }

            if (control is FlwSequential flwSequential)
            {
                if (flwSequential.NextFlowControl != null && PlaceDraggingBetweenFlowControls(flwSequential, flwSequential.NextFlowControl,
                        FlowControl.FlowDirections.Next))
                {
                    break;
                }

                if (flwSequential is SeqLogicRepeat { RepeatFlowControl: not null } repeat && PlaceDraggingBetweenFlowControls(repeat,
                        repeat.RepeatFlowControl, FlowControl.FlowDirections.Repeat))
                {
                    break;
                }
            }
            else if (control is FlwDecide flwDecide)
            {
                if (flwDecide.TrueFlowControl != null && PlaceDraggingBetweenFlowControls(flwDecide, flwDecide.TrueFlowControl,
                        FlowControl.FlowDirections.True))
                {
                    break;
                }

                if (flwDecide.FalseFlowControl != null && PlaceDraggingBetweenFlowControls(flwDecide, flwDecide.FalseFlowControl,
                        FlowControl.FlowDirections.False))
                {
                    break;
                }
            }
        }

        // The highlight always ends here, whether or not any link took the block.
        _existsSelectedFlow = false;
    }

    /// <remarks> 2024-12-16. </remarks>
    /// <param name="flowControl"> The flow control. </param>
    /// <param name="location"> The location. </param>
    /// <param name="organized"> The organized items. </param>
    private static void PlaceFlowControl(FlowControl? flowControl, Point location, List<FlowControl> organized)
    {
        var gap = 0;

        if (flowControl != null)
        {
            // The vertical gap between a block and its follower is 30 px at scale 1, so 45 px at
            // scale 1.5.
            gap = (int)(30 * flowControl.Flowchart.ScaleFactor);
        }

        if (flowControl == null)
        {
            return;
        }

        // A control without a valid name is left where it is, and the chain below it is not
        // followed.
        if (!GeneralHelper.IsValidString(flowControl.Name))
        {
            return;
        }

        // Controls are matched by Name, so a loop back to an already placed block ends the
        // recursion. Two controls with the same Name would keep the second one from being placed.
        if (organized.Exists(o => o.Name == flowControl.Name))
        {
            return;
        }

        organized.Add(flowControl);
        // The location passed in is the centre of the block's top edge, not its top-left corner.
        flowControl.Location = new Point(location.X - flowControl.Width / 2, location.Y);

        // For sequential blocks only NextFlowControl is followed. A repeat's RepeatFlowControl
        // target is not placed by this walk.
        if (flowControl is FlwSequential flwSequential)
        {
            var nextFlowControl = flwSequential.NextFlowControl;
            var newLocation = new Point(flwSequential.Left + flwSequential.Width / 2, flwSequential.Bottom + gap);
            PlaceFlowControl(nextFlowControl, newLocation, organized);
        }
        else if (flowControl is FlwDecide flwDecide)
        {
            // When both branches lead to the same control, it sits directly below the decision,
            // like a sequential step.
            if (flwDecide.TrueFlowControl == flwDecide.FalseFlowControl)
            {
                var nextFlowControl = flwDecide.TrueFlowControl;
                var newLocation = new Point(flwDecide.Left + flwDecide.Width / 2, flwDecide.Bottom + gap);
                PlaceFlowControl(nextFlowControl, newLocation, organized);
            }
            else
            {
                // Distinct branches are centred one block width beyond each side. Example: Left
                // 100, Width 80 gives a True centre at 220 and a False centre at 60. True is
                // placed first, so a block reached by both branches ends up under the True side.
                var trueFlowControl = flwDecide.TrueFlowControl;
                var newTrueLocation = new Point(flwDecide.Right + flwDecide.Width / 2, flwDecide.Bottom + gap);
                PlaceFlowControl(trueFlowControl, newTrueLocation, organized);

                var falseFlowControl = flwDecide.FalseFlowControl;
                var newFalseLocation = new Point(flwDecide.Left - flwDecide.Width / 2, flwDecide.Bottom + gap);
                PlaceFlowControl(falseFlowControl, newFalseLocation, organized);
            }
        }
    }

    /// <remarks> 2025-01-18. </remarks>
    public void PlaceDraggingControlInFlowchart()
    {
        _currentDragging.DrgProgControl.Parent = this;

        var isNewControl = _currentDragging.NewProgControl != null;

        // A new control's picture offset is subtracted at the end, so the picture, not the
        // control's corner, lands at the drop point.
        var originalLocation = isNewControl
            ? new Point(_currentDragging.NewProgControl!.PicControl.Left, _currentDragging.NewProgControl.PicControl.Top)
            : Point.Empty;

        if (_currentDragging.DrgProgControl is FlowControl flowControl)
        {
            _existsSelectedFlow = false;
            // The insertion check runs before CheckChangeToNew, while the dragged control is still
            // the one being hit-tested.
            CheckDraggingIsBetweenFlowControls();
            if (_existsSelectedFlow)
            {
                PlaceDraggingBetweenFlowControls();
            }

            _currentDragging.CheckChangeToNew();

            if (isNewControl && !flowControl.IsOrphan())
            {
                // A new block that was linked in is shifted left so it lines up with the link.
                // Example: Width 200, PicControl.Left 40 and Offset.X 10 give Left -= 100 - 42 -
                // 10 = 48.
                _currentDragging.DrgProgControl.Left -= _currentDragging.DrgProgControl.Width / 2 -
                                                    (_currentDragging.DrgProgControl.PicControl.Left + 2) - _currentDragging.Offset.X;
            }

            if (isNewControl && _currentDragging.DrgProgControl is SeqLogicRepeat repeat)
            {
                // A new repeat block gets its own repeat-end block, placed 400 px to the right and
                // 50 px below, unscaled.
                SeqLogicRepeatEnd repeatEnd = new(ProgControl.GetNewAutoName(), ScaleFactor, new Point(repeat.Left + 400, repeat.Bottom + 50),
                    repeat.Parent!, ProgControl.EditModes.Full, false, true, null, repeat);

                repeatEnd.DoVisuals(false);
                repeatEnd.DoVisualsPost(false);

                repeat.RepeatFlowControl = repeatEnd;
            }
        }
        else
        {
            _currentDragging.CheckChangeToNew();
        }

        _currentDragging.DrgProgControl.Location = new Point(
            _currentDragging.DrgProgControl.Left - originalLocation.X, _currentDragging.DrgProgControl.Top - originalLocation.Y);

        // The control is shown and raised only after IsBeingDragged is cleared. It was hidden on
        // DragEnter.
        _currentDragging.DrgProgControl.IsBeingDragged = false;
        _currentDragging.DrgProgControl.Show();
        _currentDragging.DrgProgControl.BringToFront();

        Maximize();
    }

    /// <remarks> 2024-12-16. </remarks>
    /// <param name="seqStart"> The sequence start. </param>
    public void PerformAutoAlignFlowControls(SeqStart seqStart)
    {
        List<FlowControl> organized = [];

        // The X passed in is already shifted by half of seqStart's width, and PlaceFlowControl
        // shifts by half the width again. The absolute X does not survive, though, because
        // AlignControls below moves every control horizontally.
        PlaceFlowControl(seqStart, new Point(Width / 2 - seqStart.Width / 2, (int)(30 * _scaleFactor) + 5), organized);
        // The end terminator is re-placed below the lowest block after the layout, because
        // PlaceFlowControl may have put it anywhere along the chain.
        PositionEndTerminator();
        AlignControls(SrcFlowchart.FlowchartAlignments.Center);
        seqStart.ScrollIntoView();
    }

    /// <remarks> 2025-01-02. </remarks>
    public void PositionEndTerminator()
    {
        var bottom = 0;
        FlowControl? seqEnd = null;

        foreach (Control control in Controls)
        {
            if (control is not FlowControl flowControl)
            {
                continue;
            }

            if (flowControl is not SeqEnd)
            {
                if (flowControl.Top + flowControl.Height > bottom)
                {
                    bottom = flowControl.Top + flowControl.Height;
                }
            }
            else
            {
                seqEnd = flowControl;
            }
        }

        // A SeqEnd must exist among the children, or this throws. It goes 200 px below the lowest
        // other block at scale 1, or 300 px at scale 1.5.
        seqEnd!.Top = bottom + (int)(CTRL_AVERAGE_HEIGHT * Flowchart.ScaleFactor);

        Maximize();
    }

    public void RebuildPreviousTargetSources()
    {
        if (_currentFlowLinking.PreviousTargetControl == null)
        {
            return;
        }

        _currentFlowLinking.PreviousTargetControl.RebuildSourceFlowControls();
        _currentFlowLinking.PreviousTargetControl.IsConnected = _currentFlowLinking.PreviousTargetControl.CheckIsConnected();
        // The previous target is handled only once per link edit.
        _currentFlowLinking.PreviousTargetControl = null;
    }

    /// <remarks> 2025-02-11. </remarks>
    /// <returns> Is true if the container has errors, if not false. </returns>
    public bool SearchForHasErrors()
    {
        foreach (var control in Controls)
        {
            if (control is ProgControl { HasErrors: true })
            {
                return true;
            }
        }

        return false;
    }

    /// <remarks> 2025-02-11. </remarks>
    /// <returns> ls true if the container contains disconnected controls, if not false. </returns>
    public bool SearchForIsDisconnected()
    {
        foreach (var control in Controls)
        {
            if (control is ProgControl { IsConnected: false })
            {
                return true;
            }
        }

        return false;
    }

    /// <remarks> 2025-01-06. </remarks>
    /// <param name="sourceFlowDirection"> The source flow direction. </param>
    /// <param name="sourceControl"> The source control. </param>
    /// <param name="previousTargetControl"> The previous target control. </param>
    public void StartLinking(FlowControl.FlowDirections sourceFlowDirection, FlowControl sourceControl, FlowControl? previousTargetControl)
    {
        _currentFlowLinking.LinkingDirection = sourceFlowDirection;
        _currentFlowLinking.SourceControl = sourceControl;
        _currentFlowLinking.PreviousTargetControl = previousTargetControl;

        // The mouse position is set from the cursor now, so the live arrow does not start from an
        // old panel position.
        _mouseLocation = PointToClient(Cursor.Position);

        IsEditingLink = true;
    }

    /// <remarks> 2025-01-03. </remarks>
    public void StopLinking()
    {
        IsEditingLink = false;

        _currentFlowLinking.LinkingDirection = FlowControl.FlowDirections.None;
        _currentFlowLinking.SourceControl = null;
        _currentFlowLinking.PreviousTargetControl = null;
    }

    /// <remarks> 2025-01-06. </remarks>
    /// <param name="flowControl"> The flow control to be unlinked from the linking target. </param>
    public void UnlinkControlFromTarget(FlowControl flowControl)
    {
        FlowControl.EnableAllFlowControlsButtonsAndPanels(true);

        flowControl.PicControl.Enabled = true;
        flowControl.SetDirectionButtonAppearance(_currentFlowLinking.LinkingDirection, false);

        if (flowControl is FlwSequential flwSequential)
        {
            if (_currentFlowLinking.LinkingDirection == FlowControl.FlowDirections.Next)
            {
                flwSequential.NextFlowControl = null;
            }
            else
            {
                ((SeqLogicRepeat)flwSequential).RepeatFlowControl = null;
            }
        }
        else if (_currentFlowLinking.LinkingDirection == FlowControl.FlowDirections.True)
        {
            ((FlwDecide)flowControl).TrueFlowControl = null;
        }
        else
        {
            ((FlwDecide)flowControl).FalseFlowControl = null;
        }

        flowControl.IsConnected = flowControl.CheckIsConnected();
        // Same order as in ConfirmControlAsLinkingTarget: the previous target is rebuilt before
        // StopLinking clears it.
        RebuildPreviousTargetSources();

        StopLinking();
    }

    /// <remarks> 2025-01-02. </remarks>
    /// <param name="invalidateOnly"> (Optional) The flag indicating if the update is for invalidation only. </param>
    private void UpdateFlowchartViewPort(bool invalidateOnly = false)
    {
        // The panel is larger than its parent's viewport. Only the visible area is invalidated,
        // expressed in panel coordinates by negating the scroll position.
        var panLocation = new Point(-((ScrollableControl)Parent!).AutoScrollPosition.X, -((ScrollableControl)Parent!).AutoScrollPosition.Y);
        var screenRect = new Rectangle(panLocation, ((ScrollableControl)Parent!).ClientSize);
        Invalidate(screenRect);

        if (invalidateOnly)
        {
            return;
        }

        // Update forces the repaint before returning, so the arrows follow mouse moves without
        // waiting for the message loop.
        Update();
    }

    #endregion


    #region Drawing

    /// <remarks> 2024-12-17. </remarks>
    /// <param name="gfx"> The gfx. </param>
    /// <param name="flowArrow"> The flow arrow. </param>
    /// <param name="scaleFactor"> The scale factor. </param>
    private static void DrawArrow(Graphics gfx, FlowArrow flowArrow, float scaleFactor)
    {
        // The arrow head is 5x the scale up to scale 1 and 3x above it. Scale 0.5 gives 2.5, scale
        // 1 gives 5, and scale 2 gives 6.
        float capSize = scaleFactor <= 1 ? 5 : 3;
        capSize *= scaleFactor;

        using AdjustableArrowCap cap = new(capSize, capSize);
        using Pen pen = new(flowArrow.LineColor, 3 * scaleFactor) { CustomEndCap = cap, DashStyle = flowArrow.LineStyle };

        gfx.DrawLine(pen,
            new PointF(flowArrow.SourceLocation.X, flowArrow.SourceLocation.Y),
            new PointF(flowArrow.DestinationLocation.X, flowArrow.DestinationLocation.Y));
    }

    /// <remarks> 2025-01-03. </remarks>
    /// <param name="src"> The Source control. </param>
    /// <param name="dst"> Target control. </param>
    /// <returns> The arrow destination ending location. </returns>
    private static Point GetArrowDstEndingLocation(FlowControl? src, FlowControl? dst)
    {
        // Either control missing yields Point.Empty, so callers get an arrow ending at the origin
        // rather than an exception.
        if (src == null || dst == null)
        {
            return Point.Empty;
        }

        // The arrow head is placed on the target's edge that faces the source. Each axis starts at
        // the target's centre. A target wholly to one side snaps to its near edge. An overlapping
        // target is clamped into the source's span. Example: with the source at x 100..200 and the
        // target at x 300..400, X becomes 300. With the target at x 150..250 (centre 200), X stays
        // 200. If src.Right were 180, X would clamp to 180.
        var dstCenterX = dst.Left + dst.Width / 2;
        var dstCenterY = dst.Top + dst.Height / 2;

        var finalX = dstCenterX;

        if (dst.Left > src.Right)
        {
            finalX = dst.Left;
        }
        else if (finalX > src.Right)
        {
            finalX = src.Right;
        }

        if (dst.Right < src.Left)
        {
            finalX = dst.Right;
        }
        else if (finalX < src.Left)
        {
            finalX = src.Left;
        }

        var finalY = dstCenterY;

        if (dst.Top > src.Bottom)
        {
            finalY = dst.Top;
        }
        else if (finalY > src.Bottom)
        {
            finalY = src.Bottom;
        }

        if (dst.Bottom < src.Top)
        {
            finalY = dst.Bottom;
        }
        else if (finalY < src.Top)
        {
            finalY = src.Top;
        }

        return new Point(finalX, finalY);
    }

    /// <remarks> 2024-12-19. </remarks>
    /// <param name="sourceControl"> The Source control. </param>
    /// <param name="flowDirection"> The flow direction. </param>
    /// <returns> The arrow source ending location. </returns>
    private static Point GetArrowSrcEndingLocation(FlowControl sourceControl, FlowControl.FlowDirections flowDirection)
    {
        // The start points are fixed per direction. Next starts at the centre and Repeat at three
        // quarters of the width. False starts 10 px in from the left edge and True 10 px in from
        // the right, so the two decision arrows leave from opposite sides. Integer division runs
        // first: a width of 150 gives 150 / 4 * 3 = 111, not 112. Other directions give
        // Point.Empty.
        return flowDirection switch
        {
            FlowControl.FlowDirections.Next => new Point(sourceControl.Left + sourceControl.Width / 2, sourceControl.Top + sourceControl.Height / 2),
            FlowControl.FlowDirections.Repeat => new Point(
                sourceControl.Left + sourceControl.Width / 4 * 3, sourceControl.Top + sourceControl.Height / 2),
            FlowControl.FlowDirections.False => new Point(sourceControl.Left + 10, sourceControl.Top + sourceControl.Height / 2),
            FlowControl.FlowDirections.True => new Point(sourceControl.Right - 10, sourceControl.Top + sourceControl.Height / 2),
            _ => Point.Empty
        };
    }

    /// <remarks> 2024-12-16. </remarks>
    /// <param name="flowDirection"> The flow direction. </param>
    /// <param name="selected"> (Optional) The flag indicating if the flow item is selected. </param>
    /// <returns> The flow color. </returns>
    private static Color GetFlowColor(FlowControl.FlowDirections flowDirection, bool selected = false)
    {
        return flowDirection switch
        {
            FlowControl.FlowDirections.None => Color.Transparent,
            FlowControl.FlowDirections.Next => selected ? _selectedNextFlowColor : _nextFlowColor,
            FlowControl.FlowDirections.Repeat => selected ? _selectedRepeatFlowColor : _repeatFlowColor,
            FlowControl.FlowDirections.RepeatBack => Color.FromArgb(127, _repeatFlowColor),
            FlowControl.FlowDirections.True => selected ? _selectedTrueFlowColor : _trueFlowColor,
            FlowControl.FlowDirections.False => selected ? _selectedFalseFlowColor : _falseFlowColor,
            _ => Color.Transparent
        };
    }

    /// <remarks> 2024-12-17. </remarks>
    /// <param name="flowControl"> The flow control. </param>
    /// <returns> Is true if the flow control is linkable, if not false. </returns>
    private bool IsLinkableControl(FlowControl flowControl)
    {
        // Goto and repeat-end blocks never offer their outgoing links for insertion.
        if (flowControl is SeqLogicGoto or SeqLogicRepeatEnd)
        {
            return false;
        }

        if (IsSelfLinking(flowControl))
        {
            return false;
        }

        return true;
    }

    /// <remarks> 2024-12-17. </remarks>
    /// <param name="flowControl"> The flow control. </param>
    /// <returns> Is true if the flow control is self linking, if not false. </returns>
    private bool IsSelfLinking(FlowControl flowControl)
    {
        // A block is never a valid insertion point for itself or for links that already lead into
        // it.
        if (flowControl == _currentDragging.DrgProgControl || flowControl == _currentDragging.NewProgControl)
        {
            return true;
        }

        if (flowControl is FlwSequential flwSequential)
        {
            if (flwSequential.NextFlowControl == _currentDragging.DrgProgControl)
            {
                return true;
            }

            // For a repeat block, the Repeat link alone decides the result once Next has not
            // matched.
            if (flwSequential is SeqLogicRepeat repeat)
            {
                return repeat.RepeatFlowControl == _currentDragging.DrgProgControl;
            }
        }
        else if (flowControl is FlwDecide flwDecide)
        {
            return flwDecide.TrueFlowControl == _currentDragging.DrgProgControl || flwDecide.FalseFlowControl == _currentDragging.DrgProgControl;
        }

        return false;
    }

    /// <remarks> 2024-12-17. </remarks>
    /// <param name="source"> source control. </param>
    /// <param name="next"> next control. </param>
    private void LinkDraggingBetweenFlowControls(FlowControl source, FlowControl next)
    {
        var dragFlowControl = (FlowControl)_currentDragging.DrgProgControl;
        dragFlowControl.AddSourceFlowControl(source);
        // The old target stops listing the source, because the source now points at the dragged
        // block.
        next.RemoveSourceFlowControl(source);

        switch (dragFlowControl)
        {
            case FlwSequential flwSequential:
            {
                // A goto block gets no onward link, so inserting it breaks the chain after it.
                if (flwSequential is not SeqLogicGoto)
                {
                    flwSequential.NextFlowControl = next;
                    next.AddSourceFlowControl(dragFlowControl);
                }
                else
                {
                    flwSequential.NextFlowControl = null;
                }

                break;
            }

            case FlwDecide flwDecide:
                // A decision dropped into a link sends both branches to the old target, so the
                // flow continues either way until the user splits it.
                flwDecide.TrueFlowControl = flwDecide.FalseFlowControl = next;
                next.AddSourceFlowControl(dragFlowControl);
                break;
        }

        // Connection state is recomputed for all three blocks, because each one's incoming or
        // outgoing links changed.
        dragFlowControl.IsConnected = dragFlowControl.CheckIsConnected();
        source.IsConnected = source.CheckIsConnected();
        next.IsConnected = next.CheckIsConnected();
    }

    #endregion
}
