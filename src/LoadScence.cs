/*
 * Waits WaitTime seconds after Start, then loads the scene named ScenceName in place of the
 * current one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadScence : MonoBehaviour
{
    [SerializeField] float WaitTime;
    [SerializeField] string ScenceName;
    // Start is called before the first frame update
    void Start()
    {

        StartCoroutine(Load());

    }
    IEnumerator Load()
    {
        // This wait uses scaled time, so a timeScale of 0 holds the load.
        yield return new WaitForSeconds(WaitTime);

        SceneManager.LoadScene(ScenceName);
    }
}
