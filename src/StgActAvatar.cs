/*
 * StageActor subtype for avatars; its constructor only hands the source avatar and stage to the
 * base constructor.
 */
using GenLib;

namespace GenIA
{
  public class StgActAvatar : StageActor
  {
    public StgActAvatar(SrcActAvatar srcActAvatar, Stage stage)
      : base(srcActAvatar, stage)
    { }
  }
}
