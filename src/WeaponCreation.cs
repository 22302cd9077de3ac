using UnityEngine;
/// <summary>
/// Holds the flag that says whether the player may currently use the sword, and creates weapons.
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

    /// <summary>
    /// Stops the holder and clones the weapon distance along the way it faces; the caller gives
    /// movement and the sword back.
    /// </summary>
    public void CreateWeapon(Rigidbody prefab, out Rigidbody weapon, out Vector2 offset, float distance)
    {
        offset = Facing();
        weapon = Spawn(prefab, offset, distance);
    }

    /// <summary>
    /// Aims along the input where one is held, else the way the holder faces.
    /// </summary>
    public void CreateWeapon(Rigidbody prefab, Vector2 input, out Vector2 offset, out Rigidbody weapon)
    {
        offset = input.magnitude > 0 ? input : Facing();
        weapon = Spawn(prefab, offset, spawnDistance);
    }

    Rigidbody Spawn(Rigidbody prefab, Vector2 offset, float distance)
    {
        rb.velocity = Vector3.zero;
        mv.DisableMovement = true;
        CannotSword();
        Rigidbody weapon = Instantiate(prefab, transform.position + (Vector3)(offset * distance), Quaternion.identity);
        // Turned along its flight, as Transport turns weapons.
        weapon.transform.right = offset;
        return weapon;
    }

    /// <summary>
    /// The facing is read from the name of the sprite shown; down where it names none.
    /// </summary>
    Vector2 Facing()
    {
        string shown = sprite_rend.sprite != null ? sprite_rend.sprite.name : "";
        if (shown.Contains("up")) {
            return new Vector2(0, 1);
        } else if (shown.Contains("left")) {
            return new Vector2(-1, 0);
        } else if (shown.Contains("right")) {
            return new Vector2(1, 0);
        }
        return new Vector2(0, -1);
    }

    void Update() { }
}
