namespace PacketLib
{
    // you must all declare below field on your Web client class. because this is it's interface. 

    public interface IWebClient 
    {

        void InitByte();

        byte GetSeniorNo();

        void SetSubByte(byte nSubSide);
        byte GetSubByte();

        string GetSaveRandK();

        byte[] CryptKey { get; set; }

        byte[] CryptIV { get; set; }

        void NextSerialByte();
    }
}
