namespace GenIA;

/// <summary>
/// Control container for managing <see cref="SrcActAvatar"/> controls: an add button and the list of the
/// project's avatars.
/// </summary>
public class ContainerSrcActAvatars : ContainerSrcActors
{
    public ContainerSrcActAvatars()
        : base("Avatar", "ContainerSrcAvatars")
    {
        // Assigned on the type, so the panel of the most recently constructed container is the one
        // in effect.
        SrcActAvatar.DefaultParent = FlwSrcActors;
    }

    public void AddSrcAvatar(SrcActAvatar srcActAvatar) => AddToList(srcActAvatar);

    protected override void CreateActor() => SrcActAvatar.CreateInstance();
}
