using UnityEngine;

/// <summary>
/// Loan list of the special mode. OpenFrom is what GameManager.specialModeLoanListSort holds:
/// LoanGrid sorts the friends again when it reads 1 (see LoanGrid.Update3).
/// </summary>
public class SpecialModeLoanPlayerListPopup : MonoBehaviour
{
	public enum OpenFrom
	{
		OpenFrom_PlayerCard = 1,
	}
}
