/** 
 * \~english
 * \file NMGender.h
 *
 * \brief Gender type
 */

/** 
 * \~english
 * \defgroup NMGenderEnum NMGender
 * Types of gender that defined internal from Fenreto SDK.
 * @{
 */

/** 
 * \~english
 * Type of Gender. It is used for <code>NMAccount</code>.
 */
public enum NMGender 
{
    /// <summary>
    /// Values are explicit, so reordering members keeps MALE at 0, FEMALE at 1 and OTHER at 2.
    /// </summary>
    MALE    = 0                 //!< Male
    , FEMALE = 1                //!< Female
    , OTHER = 2                 //!< Neither man nor woman
};
/** @} */ // NMGenderEnum
