using UnityEngine;

public class SelectMusical : MonoBehaviour
{
    // Static, so it survives the reload that the musical start button makes.
    public static bool startGame;
}
