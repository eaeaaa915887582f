/*
 * Plays game sound effects through one shared AudioSource. Each Play method sends its serialized
 * clip to PlayOneShot, so several sounds can overlap without cutting each other off, and no method
 * changes the source's own clip.
 */
using UnityEngine;

public class SoundManager : Singleton<SoundManager>
{
    [SerializeField]
    private AudioSource audioSource;

    [Header("Audioclips")]

    [SerializeField]
    private AudioClip buttonSound;
    [SerializeField]
    private AudioClip winSound;
    [SerializeField]
    private AudioClip loseSound;
    [SerializeField]
    private AudioClip buySound;
    [SerializeField]
    private AudioClip notEnoughMoneySound;
    [SerializeField]
    private AudioClip hitSound;

    /// <summary>
    /// Plays any clip the caller passes, for sounds without a dedicated method.
    /// </summary>
    public void PlaySound(AudioClip clip){
        audioSource.PlayOneShot(clip);
    }

    public void PlayButton()
    {
        audioSource.PlayOneShot(buttonSound);
    }

    public void PlayWin()
    {
        audioSource.PlayOneShot(winSound);
    }

    public void PlayLose()
    {
        audioSource.PlayOneShot(loseSound);
    }

    public void PlayBuy()
    {
        audioSource.PlayOneShot(buySound);
    }

    public void PlayNotEnoughtMoney()
    {
        audioSource.PlayOneShot(notEnoughMoneySound);
    }

    public void PlayHit(){
        audioSource.PlayOneShot(hitSound);
    }


}
