/*
 * Shows one of eight localised tips, chosen at random, when the loading box starts.
 */
using UnityEngine;

public class LoadingBox : MonoBehaviour
{
    public tk2dTextMesh Txt_Tips;

    void Start()
    {
        string[] tip = new[] { "ID_Tip001", "ID_Tip002", "ID_Tip003", "ID_Tip004", "ID_Tip005", "ID_Tip006", "ID_Tip007", "ID_Tip008" };

        // Random.Range with int arguments excludes the maximum, so the index is 0 to 7.
        Txt_Tips.text = Localisation.instance.GetText(tip[Random.Range(0, tip.Length)]);
        Txt_Tips.Commit();
    }
}
