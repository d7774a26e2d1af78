/**
 * \file NMCipherType.cs
 * \brief Cipher type
 */
/**
 * \defgroup NMCipherTypeEnum NMCipherType
 * \ingroup NMCustomerSupportEnum
 * @{
 */
/**
 * \brief Constant value of cipher type
 */
public enum NMCipherType
{
    /// <summary>
    /// RC4_40 is 0 and AES_128_CBC is 1, by declaration order.
    /// </summary>
    RC4_40              //!< RC4_40
    , AES_128_CBC       //!< AES_128_CBC
};
