using ChaGuPacketLib.PktStruct;

namespace ChaGuPacketLib.Content

{
    /// <summary>
    /// Renames a tactics preset; the name is limited to 15 chars on the C# side.
    /// </summary>
    public class ReqChangeTacticsName
    {
        public int formation;
        public byte presetNo;
        public string presetName;               // 작전 이름. content, c# 둘다 제한이 char 15, 네이티브는 30
    }
}
