/*
 * Aims and dashes along a bounced path with the Space key, all from Update. Each frame Space is
 * held, maxDist grows with hold time and dist grows with it. The path is then traced toward the
 * mouse cursor with dist as its length, using the same cast-and-reflect loop as Reflect. Releasing
 * Space starts Movement, then resets maxDist to 1 and dist to 0 for the next charge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SylaLio;

public class ReflectTest2 : MonoBehaviour
{
    public LayerMask lm = ~0;
    public float radius = 0.5f;
    public float maxDist = 10;
    public LineRenderer lr;

    [Range(1, 15)]
    public float _unitsPerSecond = 0.2f;
    public AnimationCurve _movementCurve;
    public bool useCentroids = true;

    public List<Vector3> points;

    public void SetMaxDist(float f)
    {
        maxDist = f;
    }
    public bool isMoving;
    public float stamp;
    public float dist;

    void Update()
    {

        if (Input.GetKey(KeyCode.Space) && !isMoving)
        {
            // The stamp is set when Space goes down, so heldTime is how long it has been held.
            if (Input.GetKeyDown(KeyCode.Space)) stamp = Time.unscaledTime;
            float heldTime = Time.unscaledTime - stamp;

            // Both values accumulate on every held frame. For example, after 0.5 s held with
            // _unitsPerSecond 2, one frame adds 1 to maxDist. dist then grows by maxDist times the
            // player's distance from the world origin.
            maxDist += heldTime * _unitsPerSecond;

            this.dist += maxDist * this.transform.position.magnitude;

            if (isMoving)
            {
                return;
            }

            Vector3 from = transform.position;
            Vector3 to = Camera.main.ScreenToWorldPoint(Input.mousePosition); to.z = 0;
            // Here the heading runs from the player toward the cursor, and the cursor's z is
            // zeroed so the heading stays in the 2D plane.
            Vector3 dir = (to - transform.position).normalized;


            points = new List<Vector3>();
            points.Add(transform.position);

            // As in Reflect, each hit subtracts the distance travelled from what is left of the
            // charge, so the loop ends when a cast misses or nothing is left.
            float ligneLength = this.dist;
            for (RaycastHit2D hit; (ligneLength > 0 && (hit = Physics2D.CircleCast(from, radius, dir, ligneLength, lm)).collider != null);)
            {
                points.Add(useCentroids || Input.GetKeyDown(KeyCode.Space) ? hit.centroid : hit.point);
                dir = Vector2.Reflect(dir, hit.normal);

                ligneLength -= ((Vector2)from - hit.centroid).magnitude;
                from = hit.centroid + hit.normal * 0.01f;
            }
            points.Add(points[points.Count - 1] + dir * ligneLength);
        }

        if (Input.GetKeyUp(KeyCode.Space) && !isMoving)
        {
            StartCoroutine(Movement());
            SetMaxDist(1);

            this.dist = 0;
        }
        else
        {
            lr.SetPositionsList(points);
        }
    }

    /// <summary>
    /// Same segment lookup as Reflect.GetPoints, without the index output.
    /// </summary>
    public float GetPoints(float distance, out Vector3 p1, out Vector3 p2)
    {
        float dist = 0;
        float prevDist = 0;
        for (int i = 1; i < points.Count; i++)
        {
            prevDist = dist;
            dist += Vector3.Distance(points[i - 1], points[i]);

            if (dist > distance)
            {
                p1 = points[i - 1];
                p2 = points[i];

                return SylaLio.maths.RemapClamped(distance, prevDist, dist, 0, 1);
            }
        }

        if (points != null && points.Count > 0)
        {
            p1 = p2 = points[points.Count - 1];
            return 1;
        }
        p1 = p2 = Vector3.zero;
        return 0;
    }

    public Vector3 GetPoints(float distance)
    {
        Vector3 p1, p2;
        float t = GetPoints(distance, out p1, out p2);
        return Vector3.Lerp(p1, p2, t);
    }

    IEnumerator Movement()
    {
        isMoving = true;

        float _totalDistance = 0;
        for (int i = 1; i < points.Count; i++)
        {
            _totalDistance += Vector3.Distance(points[i - 1], points[i]);
        }

        // Duration is length over speed, so the field default of 0.2 units per second makes a
        // 2-unit path take 10 s.
        float _time = _totalDistance / _unitsPerSecond;

        float t = 0;
        while (t < 1)
        {
            t = maths.Clamp01(t + Time.deltaTime / _time);
            transform.position = GetPoints(_movementCurve.Evaluate(t) * _totalDistance);
            yield return null;
        }
        isMoving = false;
    }
}
