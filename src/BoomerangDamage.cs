/*
 * Trigger handler on a boomerang that reports contacts to the object that threw it, held in
 * entity. Hitting a wall, lock or door calls HitSomething on the thrower's BoomerangUsage if it
 * has one, else on its EnemyBoomerangUsage, which starts the return. A player's boomerang stuns
 * stalfos with MaxHealth above 0.5 and any goriya, and deals 0.5 damage to other enemies; an
 * enemy's boomerang deals 0.5 damage to the player.
 */
using UnityEngine;

public class BoomerangDamage : MonoBehaviour
{
	/// <summary>
	/// Set by the thrower right after the boomerang is created; every branch below reads it.
	/// </summary>
	public GameObject entity;
	public float stop_time = 2.0f;
	bool beingHit;
	
	void Start()
	{
	}
	
	void Update()
	{
	}

	void OnTriggerEnter(Collider collider) {
                GameObject collided = collider.gameObject;
                if (collider.CompareTag("Wall") || collider.CompareTag("Lock") || collider.CompareTag("Door")) {
                        if (entity.GetComponent<BoomerangUsage>() != null) {
				entity.GetComponent<BoomerangUsage>().HitSomething();
			} else {
				entity.GetComponent<EnemyBoomerangUsage>().HitSomething();
			}
		}
		if (entity.CompareTag("player")) {
			if (collided.CompareTag("enemy")) {
				Debug.Log("hey i collided with an enemy");
				entity.GetComponent<BoomerangUsage>().HitSomething();
				// A stalfos with MaxHealth 0.5 or less falls through to the damage branch instead
				// of being stunned.
				if ((collided.GetComponent<WanderStalfos>() != null && collided.GetComponent<HealthSystem>().MaxHealth > 0.5) || collided.GetComponent<WanderGoriya>() != null) {
                                        Debug.Log("no it's definitely a stalfos/goriya");
					entity.GetComponent<BoomerangUsage>().StopThatEnemy(collided, stop_time);
				} else {
					HealthSystem hs = collided.GetComponent<HealthSystem>();
					hs.TakeDamage(0.5f, 0, 0);
				}
			}
		} else if (entity.CompareTag("enemy") && collided.CompareTag("player")) {
                        Debug.Log("hey i collided with a player");
                        entity.GetComponent<EnemyBoomerangUsage>().HitSomething();
			HealthSystem hs = collided.GetComponent<HealthSystem>();
			hs.TakeDamage(0.5f, 0, 0);
		}
	}

        /// <summary>
        /// Repeats the wall check each physics step so a boomerang that is already overlapping a
        /// wall keeps being told to turn back.
        /// </summary>
        void OnTriggerStay(Collider other) {
                if (other.CompareTag("Wall") || other.CompareTag("Lock") || other.CompareTag("Door")) {
                        if (entity.GetComponent<BoomerangUsage>() != null) {
				entity.GetComponent<BoomerangUsage>().HitSomething();
			} else {
				entity.GetComponent<EnemyBoomerangUsage>().HitSomething();
			}
                }
        }
}
