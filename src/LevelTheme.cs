/*
 * Picks one random background gradient per scene and applies it to the line renderer, with the fog
 * matching the gradient's start color.
 */
using UnityEngine;

public class LevelTheme : MonoBehaviour {
    [SerializeField] LineRenderer lineRenderer;
    
    [Header("Backgound colors")]
    [SerializeField] Gradient[] gradients;

	// Use this for initialization
	void Start () {
        var gradientIndex = Random.Range(0, gradients.Length);

        lineRenderer.colorGradient = gradients[gradientIndex];
        RenderSettings.fogColor = gradients[gradientIndex].Evaluate(0);
    }
}
