using UnityEngine;

/// <summary>
/// Moves a body with the WASD keys by applying a constant force each physics step while a key is held.
/// </summary>
public class TestFlight : MonoBehaviour
{
    public float force = 1f;
    public Rigidbody2D rb;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // FixedUpdate is called once per physics step, so the push does not depend on the frame rate
    void FixedUpdate()
    {
        if (Input.GetKey("w")) rb.AddForce(new Vector2(0f, force));
        if (Input.GetKey("s")) rb.AddForce(new Vector2(0f, -force));
        if (Input.GetKey("a")) rb.AddForce(new Vector2(-force, 0f));
        if (Input.GetKey("d")) rb.AddForce(new Vector2(force, 0f));
    }
}
