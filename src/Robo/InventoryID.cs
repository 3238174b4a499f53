/*
 * Inventory ids; Unknown is 255, well apart from the real ids 0–2.
 */
namespace Robo
{
    public enum InventoryID
    {
        Parts = 0,
        Constructs = 1,
        Props = 2,

        Unknown = 255
    }
}
