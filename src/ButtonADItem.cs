/*
 * Hooks the attached Button's click: VideoAD requests a rewarded video ad carrying value, and
 * every other type passes its enum number to ButtonAD.OnClick.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Random = UnityEngine.Random;
public class ButtonADItem : MonoBehaviour
{
    public ClickType m_Type;
    public int value;
    void Start()
    {
        if (m_Type != ClickType.VideoAD)
        {
            // FindObjectOfType runs inside the listener, so the lookup happens on each click, not
            // once in Start.
            GetComponent<Button>().onClick.AddListener(() => { FindObjectOfType<ButtonAD>().OnClick((int)m_Type); });
        }
        else
        {
            GetComponent<Button>().onClick.AddListener(() => { FindObjectOfType<SDKManager>().AdShowRequest_Unity((int) AdType.REWARD_ADVIDEO, value, ""); });
        }
        
    }
}
