/*
 * Request to buy a random booster item for the play mode given.
 */
namespace ChaGuPacketLib.Content
{
    public class ReqBuyRandomBoosterItem
    {
        public byte nPlayMode;

        public ReqBuyRandomBoosterItem()
        {
        }
    }
}
