/** 
 * \file NMLanguage.cs
 * \brief Language type
 */

/**
 * \defgroup NMLanguageEnum NMLanguage
 * \ingroup Fenreto_User
 * @{
 */

/**
 * \brief Language type
 */
public enum NMLanguage 
{
    /// <summary>
    /// None is 0, so a default-initialized NMLanguage field reads as None rather than as a
    /// language.
    /// </summary>
    None                        //!< None
    , Korean                    //!< Korean
    , Japanese                  //!< Japanese
    , English                   //!< English
    , Thai                      //!< Thai
    , SimplifiedChinese         //!< Simplified Chinese
    , TraditionalChinese        //!< Traditional Chinese
}; //!< Types of language
/** @} */ // NMLanguageEnum
