namespace GenIA.Serials;

/// <summary>
/// The parent of a control as written in project files: the parent control's name and, when the
/// control sits in one of its panels, that panel's name.
/// </summary>
public class GContainer
{
    public string Name { get; set; }
    public string PanelName { get; set; }

    public GContainer(string name, string panelName)
    {
        Name = name;
        PanelName = panelName;
    }

    /// <summary>
    /// The nearest control up the chain that is a project control, and the panel in between.
    /// </summary>
    public static GContainer FromParent(Control parent)
    {
        Control panel = null;
        for (var control = parent; control != null; control = control.Parent)
        {
            if (control is ProgControl progControl)
                return new GContainer(progControl.Name, panel?.Name);
            panel = control;
        }

        return null;
    }
}
