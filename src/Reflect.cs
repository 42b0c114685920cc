/*
 * Aims and performs the player's dash. While the pointer is held, SetDirection traces the aim
 * vector, capped at maxDistance, as a chain of circle casts that bounce off colliders. The corners
 * go into points and are drawn by the LineRenderer. Release starts Movement, which walks the
 * transform along that polyline through GetPoints and trims the drawn line behind it. isMoving
 * blocks new aiming until the dash ends and points is cleared.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SylaLio;

public class Reflect : MonoBehaviour
{
    /// <summary>
    /// Calcule le chemin du projectile en fonction des collisions.
    /// </summary>
    public LayerMask lm = ~0;
    public float radius = 0.5f;
    public float maxDist = 10;
    public LineRenderer lr;

    [Range(1, 25)]
    public float _unitsPerSecond = 5;

    [Range(1, 10)]
    public float _loadUnitsPerSecond = 5;

    public AnimationCurve _movementCurve;
    public AnimationCurve _ligneCurve;

    public bool useCentroids = true;

    /// <summary>
    /// Current path: the player's position, one corner per bounce, then the end point. Cleared
    /// after each dash.
    /// </summary>
    public List<Vector3> points;

    public void SetMaxDist(float f)
    {
        maxDist = f;
    }

    [Range(1, 30)]
    public float maxDistance;

    [Range(0, 1)]
    public float _lineFadeValue;

    void Update()
    {
        if (Input.touchCount > 0) TactilePlayer();
        else MousePlayer();
    }
    public bool isMoving;
    public float stamp;

    public Vector3 _startPointerPosition;
    public Vector2 _direction;
    public float ligneLength;
    public GameObject _playerOut;
    public GameObject _playerIn;

    public void MousePlayer()
    {
        _playerIn.transform.Rotate(0, 0, -1, Space.Self);

        if (!isMoving)
        {

            if (Input.GetKeyDown(KeyCode.Mouse0))
            {
                _startPointerPosition = this.transform.position;

                SetStamp();
            }

            if (Input.GetKey(KeyCode.Mouse0))
            {
                _playerIn.transform.Bump(new Vector3(1.1f, 1.1f, 0f), 0.15f, 0.0f, EaseType.Cloche, EaseFunc.Quard);
                _playerIn.transform.Rotate(0, 0, -2, Space.Self);

                _playerOut.transform.ReScale(new Vector3(1.3f, 1.3f, 0), 0.15f, 0, EaseType.InOut, EaseFunc.Quard);
                _playerOut.transform.Rotate(0, 0, 2, Space.Self);

                // Player minus cursor, so the dash heads away from the cursor; its length becomes
                // the path length in SetDirection.
                _direction = _startPointerPosition - Camera.main.ScreenToWorldPoint(Input.mousePosition);

                SetLineFadeValue(1f);
                SetDirection();
            }

            if (Input.GetKeyUp(KeyCode.Mouse0))
            {
                StartCoroutine(Movement());
            }
            else
            {
                lr.SetPositionsList(points);
            }
        }
    }

    public void SetLineFadeValue(float value)
    {

        _lineFadeValue = value;
        lr.material.SetFloat("_Fade", _lineFadeValue);
    }

    /// <summary>
    /// Touch version of MousePlayer. It reacts only to exactly one finger, and not during a dash.
    /// </summary>
    public void TactilePlayer()
    {
        if (Input.touchCount > 0 && Input.touchCount < 2 && !isMoving)
        {
            Touch touch = Input.GetTouch(0);

            if (touch.phase == TouchPhase.Began)
            {
                Debug.Log("SetStamp");
                // On touch the origin is the finger's first world point, so the aim is the drag
                // reversed.
                _startPointerPosition = Camera.main.ScreenToWorldPoint(touch.position);

                SetStamp();
            }
            if (touch.phase == TouchPhase.Moved)
            {
                if (touch.deltaPosition.magnitude > 0.8f)
                {
                    _direction = _startPointerPosition - Camera.main.ScreenToWorldPoint(touch.position);
                    SetDirection();
                }

            }

            // A tap with no drag has no path, and a dash along it would end at the origin.
            if (touch.phase == TouchPhase.Ended && points.Count > 0)
            {
                StartCoroutine(Movement());
            }
            else
            {
                lr.SetPositionsList(points);
            }
        }

    }

    public void SetStamp()
    {
        stamp = Time.unscaledTime;
    }

    public void SetDirection()
    {
        // Example: with maxDistance 30, a 40-unit aim gives a 30-unit path; _direction then
        // supplies only the heading.
        ligneLength = _direction.magnitude;

        if (ligneLength >= maxDistance)
        {
            ligneLength = maxDistance;
        }

        Vector3 from = transform.position;
        Vector3 to = _direction;
        Vector3 dir = to.normalized;
        points = new List<Vector3>();
        points.Add(transform.position);

        // Each pass casts the remaining length from the last contact. A hit adds a corner,
        // reflects the heading across the surface normal and subtracts the distance travelled. For
        // example, a 10-unit path hitting a wall after 4 continues 6 units in the reflected
        // direction. The loop ends on a miss or when nothing remains.
        for (RaycastHit2D hit; (ligneLength > 0 && (hit = Physics2D.CircleCast(from, radius, dir, ligneLength, lm)).collider != null);)
        {
            points.Add(useCentroids || Input.GetKeyDown(KeyCode.Mouse0) ? hit.centroid : hit.point);
            dir = Vector2.Reflect(dir, hit.normal);

            ligneLength -= ((Vector2)from - hit.centroid).magnitude;
            // The next cast starts 0.01 along the normal so it does not begin inside the collider
            // just hit.
            from = hit.centroid + hit.normal * 0.01f;
        }
        // The leftover length runs along the last heading; with no hit, this gives one straight
        // segment of the full length.
        points.Add(points[points.Count - 1] + dir * ligneLength);
    }

    /// <summary>
    /// Sums segment lengths until the total passes distance, then returns that segment's ends, the
    /// index of its first point and the fraction from RemapClamped. Past the end it gives the last
    /// point and 1; on an empty path it gives zero and 0. Example: segments of 3 and 5 with
    /// distance 4 select index 1.
    /// </summary>
    public float GetPoints(float distance, out Vector3 p1, out Vector3 p2, out int index)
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
                index = i - 1;


                return SylaLio.maths.RemapClamped(distance, prevDist, dist, 0, 1);
            }
        }

        if (points != null && points.Count > 0)
        {
            p1 = p2 = points[points.Count - 1];
            index = points.Count - 1;
            return 1;
        }

        p1 = p2 = Vector3.zero;
        index = 0;
        return 0;
    }

    public Vector3 GetPoints(float distance, out int index, out float t)
    {
        Vector3 p1, p2;
        t = GetPoints(distance, out p1, out p2, out index);
        return Vector3.Lerp(p1, p2, t);
    }

    /// <summary>
    /// Each frame advances t by deltaTime / _totalDistance * _unitsPerSecond, so a 10-unit path at
    /// 5 units per second takes 2 s. _movementCurve reshapes t before it becomes a distance, which
    /// changes the speed along the path.
    /// </summary>
    IEnumerator Movement()
    {
        isMoving = true;

        float _totalDistance = 0;
        for (int i = 1; i < points.Count; i++)
        {
            _totalDistance += Vector3.Distance(points[i - 1], points[i]);
        }

        float t = 0;
        while (t < 1)
        {
            t = maths.Clamp01(t + Time.deltaTime / _totalDistance * _unitsPerSecond);

            transform.position = GetPoints(_movementCurve.Evaluate(t) * _totalDistance, out int idx, out float delta);

            ClampLinePositions(idx, delta);
            _playerOut.transform.Rotate(0, 0, 4, Space.Self);
            _playerIn.transform.Rotate(0, 0, -2, Space.Self);

            yield return null;
        }
        
        _startPointerPosition = this.transform.position;

        _playerOut.transform.ReScale(new Vector3(1, 1, 0), 0.15f, 0, EaseType.InOut, EaseFunc.Quard);

        points.Clear();
        isMoving = false;
    }

    /// <summary>
    /// Redraws only the part of the path still ahead. Corners before the current segment are
    /// dropped, and the first point slides toward the next by the segment fraction, so the line
    /// shrinks behind the player.
    /// </summary>
    private void ClampLinePositions(int index, float delta)
    {
        List<Vector3> _ligneTemp = new List<Vector3>(points);

        _ligneTemp.RemoveRange(0, index);

        if (_ligneTemp.Count > 1)
        {
            _ligneTemp[0] = Vector3.Lerp(_ligneTemp[0], _ligneTemp[1], delta);
        }

        lr.SetPositionsList(_ligneTemp);
    }
}
