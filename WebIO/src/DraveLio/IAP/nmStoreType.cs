/*
 * Enumerations for the purchase layer, with fixed numeric values.
 */
namespace DraveLio.IAP {
    /// <summary>
    /// Values 0 to 5 tag which IIAP operation an OnCallback response answers.
    /// </summary>
    internal enum CallbackType {
        CREATE = 0
        , INITIALIZE = 1
        , GETREMAIN = 2
        , CONSUME = 3
        , PURCHASE = 4
        , SKULIST = 5
    }

    public enum StoreType {
        Dummy = 0
        , GooglePlay = 1
        , NMPay = 2
        , TStore = 3
        , Olleh = 4
        , Uplus = 5
        , NStore = 6
        , Cayenne = 7
        , TDP = 8
        , FET = 9
        , MOLWallet = 10
        , MarbleStore = 11
        , OneTwoCall = 12
        , TrueMoney = 13
    }
}
