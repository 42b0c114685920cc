/*
 * Enables or disables the player's Reflect and PlayerFXManager components from the menu panel
 * animator's "Fade" flag. When the flag is set, ligneLength is also zeroed before Reflect is
 * turned off.
 */
using UnityEngine;

public class PlayerStateController : MonoBehaviour
{
    public FadeMainMenuPanel _fadeMainMenuPanel;

    public GameObject player;

    public void StateController()
    {
        if (_fadeMainMenuPanel._animator.GetBool("Fade") == true)
        {
            player.GetComponent<Reflect>().ligneLength = 0;
            player.GetComponent<Reflect>().enabled = false;
            player.GetComponent<PlayerFXManager>().enabled = false;
        }
        else
        {
            player.GetComponent<Reflect>().enabled = true;
            player.GetComponent<PlayerFXManager>().enabled = true;
        }

    }
}
