/*
 * Turns a polygon trigger into a visible light area and damages Ghost- and Player-tagged objects
 * that stay inside it. Each such object gets a classifiedTimer entry when it first enters; after
 * that, entering and leaving only flip its timerStarted flag. Update drives every entry's
 * countdown, applying damage whenever a running countdown reaches zero and slowly refilling it
 * while the object is outside. The mesh is built once from the collider's points at Start, and
 * ExecuteInEditMode makes that also run in the editor.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(PolygonCollider2D))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
[ExecuteInEditMode]

public class LightRayController : MonoBehaviour
{
    PolygonCollider2D pc2;
    [Header("Light Damage Options")]
    public float GhostDamageTimer;
    public int GhostDamageGiven;

    public float PlayerDamageTimer;
    public int PlayerDamageGiven;

    /// <summary>
    /// Holds one entry per object that has entered the light. Nothing here removes entries, so an
    /// object that re-enters reuses its existing timer.
    /// </summary>
    [System.Serializable]
    public class classifiedTimer
    {
        public GameObject _GameObject;
        public bool timerStarted;

        public float timerLength;
        public float timerCurrent;
    }

    public List<classifiedTimer> objectTimerType = new List<classifiedTimer>();

    /// <summary>
    /// When false, countdowns and refills stop, though entering and leaving still update the list.
    /// </summary>
    public bool active = true;

    private void Start()
    {
        calculateMeshOnCollider();
    }

    // Update is called once per frame
    void Update()
    {
        if (active)
        {
            calculateDamageInLight();
        }

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        classifiedTimer createClassifiedTimer;

        bool foundCurrentTimer = false;
        classifiedTimer currentTimer = null;

        foreach (classifiedTimer cTimer in objectTimerType)
        {
            if (cTimer._GameObject == collision.gameObject)
            {
                foundCurrentTimer = true;
                currentTimer = cTimer;
            }
        }

        // A returning object resumes from whatever timerCurrent it refilled to, not from a fresh
        // full timer.
        if (foundCurrentTimer)
        {
            currentTimer.timerStarted = true;
        }

        else
        {
            // Objects with any other tag get no entry and are never damaged.
            switch (collision.tag)
            {
                case "Ghost":
                    createClassifiedTimer = new classifiedTimer();
                    createClassifiedTimer._GameObject = collision.gameObject;
                    createClassifiedTimer.timerStarted = true;
                    createClassifiedTimer.timerLength = this.GhostDamageTimer;
                    createClassifiedTimer.timerCurrent = this.GhostDamageTimer;
                    objectTimerType.Add(createClassifiedTimer);
                    break;

                case "Player":
                    createClassifiedTimer = new classifiedTimer();
                    createClassifiedTimer._GameObject = collision.gameObject;
                    createClassifiedTimer.timerStarted = true;
                    createClassifiedTimer.timerLength = this.PlayerDamageTimer;
                    createClassifiedTimer.timerCurrent = this.PlayerDamageTimer;
                    objectTimerType.Add(createClassifiedTimer);
                    break;
            }
        }


    }

    void calculateDamageInLight()
    {
        for (int i = 0; i < objectTimerType.Count; i++)
        {
            classifiedTimer currentItem = objectTimerType[i];

            if (currentItem.timerStarted)
            {
                currentItem.timerCurrent -= Time.deltaTime;

                // Damage lands each time the countdown hits zero, and the countdown then restarts
                // at full length. An object that stays inside therefore takes a hit every
                // timerLength seconds.
                if (currentItem.timerCurrent <= 0)
                {
                    switch (currentItem._GameObject.tag)
                    {
                        case "Ghost":
                            currentItem._GameObject.transform.GetComponent<GhostController>().calculateHealth(GhostDamageGiven);
                            break;

                        case "Player":
                            // A transformed player takes no light damage, but its timer still
                            // resets.
                            if (!currentItem._GameObject.transform.GetComponent<PlayerController>().getIsTransformed())
                            {
                                currentItem._GameObject.transform.GetComponent<PlayerController>().calculateHealth(PlayerDamageGiven);
                            }
                            break;
                    }

                    currentItem.timerCurrent = currentItem.timerLength;
                }
            }

            else
            {
                // Outside the light, the timer refills at a quarter of real time, capped at
                // timerLength. For example, a length of 2 with 0.5 left takes (2-0.5)*4 = 6
                // seconds to fill, so a quick exit and return does not restart the delay before
                // the first hit.
                if (currentItem.timerCurrent >= currentItem.timerLength)
                {
                    currentItem.timerCurrent = currentItem.timerLength;
                }

                else
                {
                    currentItem.timerCurrent += Time.deltaTime / 4;
                }
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        foreach (classifiedTimer cTimer in objectTimerType)
        {
            if (cTimer._GameObject == collision.gameObject)
            {
                cTimer.timerStarted = false;
            }
        }
    }


    /// <summary>
    /// Copies the collider's points as mesh vertices at z = 0, triangulates the same points with
    /// Triangulator, and uses the raw point coordinates as UVs.
    /// </summary>
    void calculateMeshOnCollider()
    {
        pc2 = gameObject.GetComponent<PolygonCollider2D>();
        int numPoints = pc2.GetTotalPointCount();

        MeshFilter meshFilter = GetComponent<MeshFilter>();
        Mesh mesh = new Mesh();

        Vector2[] points2D = pc2.points;

        Vector3[] vertices3D = new Vector3[numPoints];
        Vector2[] uv = new Vector2[numPoints];

        for (int i = 0; i < numPoints; i++)
        {
            Vector2 point = points2D[i];
            vertices3D[i] = new Vector3(point.x, point.y, 0);
            uv[i] = point;
        }

        Triangulator tr = new Triangulator(points2D);
        int[] triangles = tr.Triangulate();

        mesh.vertices = vertices3D;
        mesh.triangles = triangles;
        mesh.uv = points2D;
        mesh.RecalculateNormals();

        meshFilter.mesh = mesh;


    }

}
