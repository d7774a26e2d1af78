/**
 * \file NMUiViewState.cs
 * \brief State type for Fenreto's UI
 */
    
/**
* \defgroup NMUiViewStateEnum NMUiViewState
* \ingroup Fenreto_UI
* @{
*/
/**
 * \brief State type for Fenreto's UI
 */
public enum NMUiViewState  
{
    /// <summary>
    /// OPENED is 0, so a default-initialized state reads as OPENED.
    /// </summary>
    OPENED      //!< OPENED
    , CLOSED    //!< CLOSED
    , FAILED    //!< FAILED
    , REWARDED  //!< REWARDED
}; ///< View state of running UI view.
/** @} */ // NMUiViewStateEnum
