/*
 * Plays the shared button sound whenever the Button on this object is clicked, subscribing while
 * enabled and unsubscribing while disabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHelper : MonoBehaviour {
    private Button _button;

    private void OnEnable() {
        if (_button == null) {
            _button = GetComponent<Button>();
        }

        _button.onClick.AddListener(PlaySound);
    }

    private void OnDisable() {
        _button.onClick.RemoveListener(PlaySound);
    }

    private void PlaySound() {
        SoundManager.Instance.PlayButton();
    }
}
