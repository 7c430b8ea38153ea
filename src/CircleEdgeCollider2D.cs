using UnityEngine;

/// <summary>
/// Builds a circular edge collider; it also runs in the editor so the shape updates while it is
/// being edited.
/// </summary>
[ExecuteInEditMode]
[RequireComponent(typeof(Rigidbody2D), typeof(EdgeCollider2D))]
public class CircleEdgeCollider2D : MonoBehaviour
{
    public float Radius = 1.0f;
    public int NumPoints = 32;
    private EdgeCollider2D EdgeCollider;
    private float CurrentRadius = 0;

    private void Start()
    {
        CreateCircle();
    }

    void Update()
    {
        // Update the collider points if the number of points or the radius changes
        if (NumPoints != EdgeCollider.pointCount || CurrentRadius != Radius)
        {
            CreateCircle();
        }
    }

    // Create the collider points from the inputted radius and number of points in the Editor
    private void CreateCircle()
    {
        // One extra point repeats the first, closing the ring; for example, 32 segments use 33
        // points.
        Vector2[] points = new Vector2[NumPoints + 1];
        EdgeCollider = GetComponent<EdgeCollider2D>();

        for(int loop = 0; loop <= NumPoints; loop++)
        {
            float angle = (Mathf.PI*2)/NumPoints*loop;
            // Sin and cos are swapped, so the points start at the top and go clockwise.
            points[loop] = new Vector2(Mathf.Sin(angle), Mathf.Cos(angle)) * Radius;
        }

        EdgeCollider.points = points;
        CurrentRadius = Radius;
    }
}
