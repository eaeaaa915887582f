/*
 * Drives the end-of-level screens through Animator triggers. Lost and Win both call
 * GGManager.showAD(2) before animating. Win also fills in the score texts, credits the diamonds
 * earned to the Wallet and sets which reward buttons are shown. The remaining methods only log a
 * hierarchy for debugging.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGameplay : MonoBehaviour {

    [SerializeField]
    private Animator anim;
    [SerializeField]
    private Text currentScore;
    [SerializeField]
    private Text bestScore;
    [SerializeField]
    private Text dioEarned;

    [SerializeField]
    public Button RedBtn;
    /// <summary>
    /// Stays false here, so Win always hides the red button and the "Red for Ad" panel.
    /// </summary>
    private bool show_flag=false;
    public void Lost()
    {
        GGManager.showAD(2);

        anim.SetTrigger("Lost");
    }

    public void Revive(){
        Debug.Log("MyLog: UIGameplay_Revive");
        anim.SetTrigger("Revive");
    }
    public void Win(int dio,int score,int bestScore)
    {
        Debug.Log("MyLog: UIGameplay_Win");
        GGManager.showAD(2);

        currentScore.text = score.ToString();
        this.bestScore.text = "最高分 " + bestScore;
        dioEarned.text = "+"+dio;
        // Goes through the Diamond setter, so the new total is saved to PlayerPrefs at once.
        Singleton<Wallet>.Instance.ClaimDiamond(dio);
        RedBtn.gameObject.SetActive(show_flag); 
        // The paths are relative to the animator's transform; if a child is renamed, Find returns
        // null and SetActive throws.
        anim.transform.Find("Level Complete/Red for Ad").gameObject.SetActive(show_flag);
        anim.transform.Find("Level Complete/Money for Ad").gameObject.SetActive(ad_show_flag);
        anim.SetTrigger("Win");
    }
    

    /// <summary>
    /// Stays true, so the "Money for Ad" panel is always shown on a win.
    /// </summary>
    private bool ad_show_flag = true;
    void OnShowChild(Transform parent)  //显示子对象的名字
    {

        for (int i = 0; i < parent.childCount; i++)  //遍历父对象的子对象
        {
            Debug.Log("MyLog: 父对象的名字是" + parent.name + "子对象的名字是" + parent.GetChild(i).name);
            OnShowChild(parent.GetChild(i));  //递归子对象
        }
    }

    void OnShowText(Transform parent)       //显示父对象和子对象的名字还有字体
    {
        Text[] result = parent.transform.GetComponentsInChildren<Text>();  //得到对象父物体上所有子物体组件
        for (int i = 0; i < result.Length; i++)
            Debug.Log("MyLog: 字体父对象的名字是：" + result[i].transform.parent.name + "字体的名字是：" + result[i].transform.name + "字体是" + result[i].text);
    }

    void OnFindParent(Transform child)      //显示和寻找父对象名字
    {
        if (child.transform.parent != null)
        {
            Debug.Log("MyLog: find父对象是：" + child.transform.parent.name);
            OnFindParent(child.transform.parent);
        }
    }
}
