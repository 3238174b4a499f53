/*
 * HUD contexts with implicit values 0–11. Names shared with HotKeyMenuContext carry different
 * numbers here.
 */
namespace Robo
{
    public enum HotKeyHUDContext
    {
        NothingSelected,
        SelectedJoint,
        SelectedPart,
        SelectionGroupable,
        SelectionUngroupable,
        HoldingPart,
        PlacementMode,
        PlacementIsSnapAligned,
        PaintTool,
        EraseTool,
        ControlledDynamically,
        SelectedChangeableJoint
    }
}
