/*
 * Shows the start button until IsPause sets the static SelectMusical.startGame flag and reloads
 * the scene. After that, Start hides the button.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MusicalController : MonoBehaviour
{
    public GameObject StartGameBtn;
    // Start is called before the first frame update
    void Start()
    {
        
        if (SelectMusical.startGame)
        {
            StartGameBtn.SetActive(false);
            return;
        }
         StartGameBtn.SetActive(true);
    }

    public void IsPause(bool value)
    {
        SelectMusical.startGame = true;
       // The static flag survives the reload, so the reloaded Start skips the button.
       SceneManager.LoadScene(SceneManager.GetActiveScene().name);

    }
}
