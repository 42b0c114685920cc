/*
 * Keeps the life count shown by orbiting rune objects. Controller reveals and starts rotating the
 * rune that matches the collectible count, and adds a life. OnDeathController is called after a
 * life has been subtracted. It fades out, and later hides, the first rune still active, and
 * reloads the scene through backMenu once lifeStock drops below zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RuneIndicatorController : MonoBehaviour
{
    public CollectibleCount collectibleCount;

    public List<RuneRandomRotation> runeRandomRotation;

    public int lifeStock;

    public BackMenu backMenu;

    public void Controller()
    {
        // The index is count minus one, so the first collectible shows rune 0; a count of zero, or
        // one above the list size, is out of range.
        runeRandomRotation[collectibleCount.count - 1].gameObject.SetActive(true);
        runeRandomRotation[collectibleCount.count - 1].isRotating = true;
        lifeStock++;
    }

    IEnumerator WaitForDesactive(GameObject rune)
    {
        yield return new WaitForSeconds(2f);
        rune.gameObject.SetActive(false);
    }

    public void OnDeathController()
    {
        // Runes are checked from index 0 upward, six slots in all, and only the first active one
        // is removed.
        if (lifeStock >= 0)
        {
            if (runeRandomRotation[0].gameObject.activeSelf)
            {
                runeRandomRotation[0].isRotating = false;

                // Deactivation waits 2 s so the "Fade" animation can play before the rune
                // disappears.
                StartCoroutine(WaitForDesactive(runeRandomRotation[0].gameObject));

                runeRandomRotation[0].gameObject.GetComponent<Animator>().Play("Fade");
            }
            else if (runeRandomRotation[1].gameObject.activeSelf)
            {
                runeRandomRotation[1].isRotating = false;

                StartCoroutine(WaitForDesactive(runeRandomRotation[1].gameObject));

                runeRandomRotation[1].gameObject.GetComponent<Animator>().Play("Fade");
            }
            else if (runeRandomRotation[2].gameObject.activeSelf)
            {
                runeRandomRotation[2].isRotating = false;
                StartCoroutine(WaitForDesactive(runeRandomRotation[2].gameObject));
                runeRandomRotation[2].gameObject.GetComponent<Animator>().Play("Fade");
            }
            else if (runeRandomRotation[3].gameObject.activeSelf)
            {
                runeRandomRotation[3].isRotating = false;
                StartCoroutine(WaitForDesactive(runeRandomRotation[3].gameObject));
                runeRandomRotation[3].gameObject.GetComponent<Animator>().Play("Fade");
            }
            else if (runeRandomRotation[4].gameObject.activeSelf)
            {
                runeRandomRotation[4].isRotating = false;
                StartCoroutine(WaitForDesactive(runeRandomRotation[4].gameObject));
                runeRandomRotation[4].gameObject.GetComponent<Animator>().Play("Fade");
            }
            else if (runeRandomRotation[5].gameObject.activeSelf)
            {
                runeRandomRotation[5].isRotating = false;
                StartCoroutine(WaitForDesactive(runeRandomRotation[5].gameObject));
                runeRandomRotation[5].gameObject.GetComponent<Animator>().Play("Fade");
            }
        }

        // Zero lives still counts as alive; only a negative stock reloads.
        if (lifeStock < 0)
        {
            Debug.Log("No life remaining");
            backMenu.RealoadScene();
        }
    }
}
