/*
 * Tracks a block's health and switches it to the hit material on each hit. At zero or below it
 * reports its initial health to GameManager as score and destroys itself.
 */
using UnityEngine;

public class Block : MonoBehaviour
{
	public int initialHealth;
	public int health;

	Color blockColor;
	Renderer renderer;

	float a;

    void Start()
    {
    	health=initialHealth;
    	renderer=GetComponent<Renderer>();
    }

    public void TakeDamage(int amount)
    {
    	health-=amount;
        renderer.material=GameManager.Instance._BlockGenerator.blockHitMaterial;

    	if(health<=0)
    	{
    		GameManager.Instance.BlockDestroyed(initialHealth);
    		Destroy(gameObject);
    	}
    }
}
