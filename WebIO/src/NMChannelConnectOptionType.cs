/** 
 * \~english
 * \headerfile NMConnectionType.h
 * 
 * \file NMConnectionType.h
 *
 * \brief Options type for channel connection
 */

/**
 * \~english
 * \defgroup NMChannelConnectOption NMChannelConnectOption
 * \ingroup Fenreto_Channel
 * Connection type between Fenreto account and channel account
 * @{
 */

/**
 * \~english
 * Connection type between Fenreto account and channel account
 */
public enum NMChannelConnectOptionType
{
    /// <summary>
    /// Values run from 0 to 3 in declaration order, so reordering members changes the number each
    /// one carries.
    /// </summary>
    Cancel                          //!< Cancel
    , UpdateChannelConnection       //!< Update channel connection
    , LoadChannelConnection         //!< Load channel connection
    , CreateChannelConnection       //!< Create channel connection
};

/**
 * @}
 */ // NMChannelConnectOption
