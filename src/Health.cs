using UnityEngine;

/// <summary>
/// Health and armour of a tank or turret. Damage comes off the armour first. At zero health the
/// player ends the round; anything else is counted as destroyed and removed.
/// </summary>
public class Health : MonoBehaviour
{
	public int fullHealth = 100;
	public int currentHealth = 100;
	public int armor;
	private bool dead;

	public void SetHealth (int health)
	{
		fullHealth = health;
		currentHealth = health;
	}

	public void SetArmor (int value)
	{
		armor = value;
	}

	public int GetHealth ()
	{
		return currentHealth;
	}

	public float getRatio ()
	{
		return fullHealth > 0 ? currentHealth * 1.0f / fullHealth : 0;
	}

	public void healing (int value)
	{
		currentHealth = Mathf.Min (fullHealth, currentHealth + value);
	}

	public void adjustHealth (int damage)
	{
		if (dead) {
			return;
		}
		int left = damage - armor;
		armor = Mathf.Max (0, armor - damage);
		if (left > 0) {
			currentHealth = Mathf.Max (0, currentHealth - left);
		}
		if (currentHealth == 0) {
			dead = true;
			if (Constants.PLAYER.Equals (gameObject.tag)) {
				GameUtil.doGameOver ();
			} else {
				SinglePlayer.numOfDestroyedEnemies++;
				if (SinglePlayer.currentEnemyCount > 0) {
					SinglePlayer.currentEnemyCount--;
				}
				Destroy (gameObject);
			}
		}
	}
}
