/*
 * Shows a short message by instantiating the TIP prefab on this object's Canvas and destroying it
 * one second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TIP : MonoBehaviour
{
    public GameObject Msg;
    public Transform _Canvas;

    void Start()
    {
        // Loaded in Start, so a ShowMessage call made before Start runs has no prefab to
        // instantiate.
        Msg = Resources.Load("TIP", typeof(GameObject)) as GameObject;
        _Canvas = GetComponent<Canvas>().transform;
    }

    public void ShowMessage(string msg)
    {
        GameObject go = Instantiate(Msg, _Canvas);
        go.transform.GetChild(0).GetComponent<Text>().text = msg;
        // Making it the last sibling draws it on top of the canvas's other children.
        go.transform.SetAsLastSibling();
        if (!go.activeInHierarchy)
        {
            go.SetActive(true);
        }
        StartCoroutine(_OnDestroy(go));
    }
    public IEnumerator _OnDestroy(GameObject obj)
    {
        yield return new WaitForSeconds(1F);
        DestroyImmediate(obj);
    }
}
