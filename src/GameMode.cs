/*
 * Shares the chosen difficulty through a static Instance set in Awake.
 */
using UnityEngine;

public class GameMode : MonoBehaviour
{
    public static GameMode Instance;
    public int difficulty; // 0 to 4

    void Awake()
    {
        Instance = this;
    }
}
