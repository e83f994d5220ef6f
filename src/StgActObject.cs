/*
 * StageActor subtype for objects; its constructor only hands the source object and stage to the
 * base constructor.
 */
using GenLib;

namespace GenIA
{
    public class StgActObject : StageActor
    {
        public StgActObject(SrcActObject srcActObject, Stage stage)
          : base(srcActObject, stage)
        { }
    }
}
