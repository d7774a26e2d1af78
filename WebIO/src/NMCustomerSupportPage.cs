/**
 * \file NMCustomerSupportPage.cs
 * \brief UI types for customer service
 */

/**
 * \defgroup NMCustomerSupportEnum NMCustomerSupportPage
 * \ingroup Fenreto_Account
 * @{
 */
/**
 * \brief constant UI type value for customer service
 */
public enum NMCustomerSupportPage
{
    /// <summary>
    /// Home is 0 and InquiryHistory is 4, so a default-initialized value selects Home.
    /// </summary>
    Home                //!< Home UI
    , FAQ               //!< FAQ UI
    , Inquiry           //!< Inquiry UI
    , Guide             //!< Guide for inquiry UI
	, InquiryHistory    //!< Interaction history UI
}; ///< UI type for customer service
