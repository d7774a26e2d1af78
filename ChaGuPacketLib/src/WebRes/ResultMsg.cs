/*
 * Message text and integer level, both assigned by the single constructor over msg's empty
 * default.
 */
namespace ChaGuPacketLib.WebRes
{
    public class ResultMsg
    {
        public int errlevel;
        public string msg = string.Empty;

        public ResultMsg( string _msg, int level )
        {
            this.msg = _msg;
            this.errlevel = level;
        }
    }
}
