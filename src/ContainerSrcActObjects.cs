namespace GenIA;

/// <summary>
/// Control container for managing <see cref="SrcActObject"/> controls: an add button and the list of the
/// project's objects.
/// </summary>
public class ContainerSrcActObjects : ContainerSrcActors
{
    public ContainerSrcActObjects()
        : base("Object", "ContainerSrcObjects")
    {
        // Assigned on the type, so the panel of the most recently constructed container is the one
        // in effect.
        SrcActObject.DefaultParent = FlwSrcActors;
    }

    public void AddSrcObject(SrcActObject srcActObject) => AddToList(srcActObject);

    protected override void CreateActor() => SrcActObject.CreateInstance();
}
