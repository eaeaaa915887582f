/*
 * Shows the first-play tutorial panel until OnComplete stores 1 under the firstPlay key. While the
 * panel runs, Update drives two animators according to which tip is active.
 */
using UnityEngine;

public class FirstPlay : MonoBehaviour
{
    public GameObject FirstPlayPan;
    public GameObject Tip_1;
    public GameObject Tip_2;
    public GameObject Tip_3;
    public GameObject Tip_4;

    public Animator animator1;
    public Animator animator2;
    int firstPlay
    {
        get
        {
            if (!PlayerPrefs.HasKey("firstPlay"))
            {
                PlayerPrefs.SetInt("firstPlay", 0);
            }
            return PlayerPrefs.GetInt("firstPlay", 0);
        }
        set { PlayerPrefs.SetInt("firstPlay", value); }
    }
    // Start is called before the first frame update
    void Start()
    {
        // Any stored value other than 1, including the default 0, shows the panel.
        if(firstPlay!=1)
        FirstPlayPan.SetActive(true);

    }

    // Update is called once per frame
    void Update()
    {

        // The checks run in order and the first active tip wins, so Tip_2 outranks Tip_3, and
        // Tip_3 outranks Tip_4.
        if(Tip_2.activeInHierarchy)
        {
            animator1.SetBool("move1",true);
            return;
        }

        if(Tip_3.activeInHierarchy)
        {

            animator1.SetBool("move1", false);
            animator2.SetBool("move2", true);
            return;
        }

        if(Tip_4.activeInHierarchy)
        {
            animator1.SetBool("move1", false);
            animator2.SetBool("move2", false);
            return;
        }
    }


    public void OnComplete()
    {
        firstPlay = 1;
    }
}
