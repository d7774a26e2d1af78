/**
 * \~english
 * \file NMChannel.cs
 * \brief Channel type enum
 */

/** 
 * \~english
 * \defgroup NMChannelEnum NMChannel Type
 * Types of channel that provided from Fenreto SDK
 * @{
 */    

/** 
 * \~english
 *  Type of channel that provided from Fenreto SDK. Use mainly when count the number of users for each channel.
 */
public enum NMChannel
{
    /// <summary>
    /// GooglePlus is pinned at 5, so 3 and 4 are unused, AppleGameCenter is 6 and Naver is 7.
    /// </summary>
    EveryFenreto = 0      //!< NONCHANNEL
    , Facebook              //!< FACEBOOK
    , Kakao                 //!< KAKAO
    , GooglePlus = 5            //!< GOOGLE
    , AppleGameCenter       //!< APPLEGAMECENTER
    , Naver                 //!< NAVER

};
/** @} */ // NMChannelEnum
