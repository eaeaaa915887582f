using UnityEngine;

/// <summary>
/// A knife tile of the merge shop; its ad button places that knife free once the video ends.
/// </summary>
public class SaleItem : MonoBehaviour
{
    public static int curClickIndex;
    public int m_Index;

    public void OnClick()
    {
        curClickIndex = m_Index;
        FindObjectOfType<ButtonAD>().OnClick((int)ClickType.T3);
    }
}
