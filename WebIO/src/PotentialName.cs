/*
 * Shows one string on every label, then makes only the child at index type visible; it returns
 * early when no label array is assigned.
 */
using UnityEngine;

public class PotentialName : MonoBehaviour
{
    public GameObject[] Obj;
    public UILabel[] lables = null;

    public void SetLabelText(string str, int type)
    {
        if (this.lables == null)
            return;

        for (int n = 0; n < this.lables.Length;++n)
        {
            this.lables[n].text = str;
        }

        for (int n = 0; n < Obj.Length; ++n)
        {
            Obj[n].SetActive(false);
        }
        Obj[type].SetActive(true);
    }
}
