using UnityEngine;
/// <summary>
/// Holds the flag that says whether the player may currently use the sword.
/// </summary>
public class WeaponCreation : MonoBehaviour
{
    public float spawnDistance = 1f;
    private Rigidbody rb;
    private Movement mv;
    private SpriteRenderer sprite_rend;
    private bool can_sword = true;

    void Start ()
    {
        rb = GetComponent<Rigidbody>();
        mv = GetComponent<Movement>();
        sprite_rend = GetComponent<SpriteRenderer>();
    }

    public bool CanISword() {
        return can_sword;
    }

    public void CanSword() {
        can_sword = true;
    }

    public void CannotSword() {
        can_sword = false;
    }

    void Update() { }
}
