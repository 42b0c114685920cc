/*
 * Each frame, finds the point at distance radius from this object in the direction of the mouse's
 * world position, then passes that point and the mouse's screen position to Vector.Clamp.
 */
using SylaLio;
using UnityEngine;

public class MouseConfiner : MonoBehaviour
{
    public float radius;


    protected void Update()
    {
        Vector3 worldMousePos = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y,0));
        Vector3 seg_ro = gameObject.transform.position;
        Vector3 seg_rd = worldMousePos - seg_ro;

        // Normalizing the direction keeps the point exactly radius away whatever the mouse
        // distance; a mouse exactly on the object gives a zero direction and so the object's own
        // position.
        Vector3 pointFinal = seg_rd.normalized * radius;
        Vector3 posInScreenSpace = gameObject.transform.position + pointFinal;

        //Constrain Position Using Vector Utilities
        var constrainedAim = Vector.Clamp(Input.mousePosition, posInScreenSpace, posInScreenSpace);

    }


}
