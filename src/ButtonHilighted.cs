/*
 * Selectable subclass that logs a debug message on every frame while it is highlighted.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHilighted : Selectable {

    void Update() {
        if (IsHighlighted())
            Debug.Log("Selectable is Highlighted");
    }
}
