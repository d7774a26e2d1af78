/*
 * Request that selects which tactics preset becomes active for a formation.
 */
namespace ChaGuPacketLib.Content

{
    public class ReqChangeUsedTactics
    {
        public int formation;
        public byte presetNo;
    }
}
