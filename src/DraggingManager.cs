/*
 * Holds only a public isDragging flag; Scene puts it on GameManager.
 */
using UnityEngine;

public class DraggingManager : MonoBehaviour
{
    public bool isDragging;
}
