/*
 * Deals damage through the HealthSystem of any object tagged enemy that enters this trigger,
 * passing zero for both direction arguments that other callers set.
 */
using UnityEngine;

public class WeaponDamage : MonoBehaviour {
    public float damage = 0.5f;

    private void Start() { }

    void Update() { }

    private void OnTriggerEnter(Collider collider) {
        Debug.Log("i collided with something");
        GameObject collided = collider.gameObject;
        if (collided.CompareTag("enemy")) {
            Debug.Log("hey i collided with an enemy");
            HealthSystem hs = collided.GetComponent<HealthSystem>();
            hs.TakeDamage(damage, 0, 0);
        }
    }
}
