/*
 * Turns on only the phase at the given index; any other index hides all.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    public GameObject[] phases;

    public void ChangePhase(int phase)
    {
        for (int i = 0; i < phases.Length; i++)
        {
            phases[i].SetActive(i == phase);
        }
    }
}
