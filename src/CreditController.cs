/*
 * Hides the credit panel when the title button handler runs.
 */
using UnityEngine;

public class CreditController : MonoBehaviour
{
    public GameObject credit;

    public void OnClickedTitle()
    {
        credit.SetActive(false);
    }
}
