/*
 * Singleton, reached through the Instance method and set in Awake, that spawns one-off particle
 * prefabs at given positions. The hit effects set the emitter's local velocity to the given
 * direction times negative bulletImpactRebound, so particles fly back the way the hit came. The
 * spawned objects are not tracked or removed here.
 */
using UnityEngine;

public class ParticleManager : MonoBehaviour
{
	private static ParticleManager instance;


    public GameObject bulletHitEnemy;
	public GameObject bulletHitEnemySome;
	public GameObject playerDestroy;
    public GameObject exoDestroyed;
    public GameObject cycleEnd;
	public GameObject enemyKilled;

	private float bulletImpactRebound = 5f;

	public static ParticleManager Instance()
	{
		return instance;
	}

	void Awake () {
		instance = this;
	}

	public void PlayerHit(Vector3 position, Vector3 direction)
	{
		GameObject o = (GameObject)Instantiate(bulletHitEnemy, position, Quaternion.identity);
		// Only PlayerHit normalizes the direction, so its rebound speed is always 5; in the other
		// hit methods the speed scales with the direction's length.
		o.GetComponent<ParticleEmitter>().localVelocity = direction.normalized * -bulletImpactRebound;
	}

    public void CycleEnd(Vector3 position)
    {
        Instantiate(cycleEnd, position, Quaternion.identity);
    }

    public void ExoDestroyed(Vector3 position, Color color)
    {
        GameObject o = (GameObject)Instantiate(exoDestroyed, position, Quaternion.identity);
        // Sets the fourth colour, so the prefab's animator needs at least four colour entries. The
        // property hands out a copy, so the array is written back.
        ParticleAnimator animator = o.GetComponent<ParticleAnimator>();
        Color[] colors = animator.colorAnimation;
        colors[3] = color;
        animator.colorAnimation = colors;
    }

    public void BulletHit(Vector3 position, Vector3 direction, Color color)
    {
        GameObject o = (GameObject)Instantiate(bulletHitEnemy, position, Quaternion.identity);
        o.GetComponent<ParticleEmitter>().localVelocity = direction * -bulletImpactRebound;
		// Reading Renderer.material gives this renderer its own material instance, so the
		// _TintColor applies to this effect alone.
		o.GetComponent<Renderer> ().material.SetColor ("_TintColor", color);
    }

    public void BulletHit(Vector3 position, Vector3 direction)
	{
		GameObject o = (GameObject)Instantiate(bulletHitEnemy, position, Quaternion.identity);
		o.GetComponent<ParticleEmitter>().localVelocity = direction * -bulletImpactRebound;
	}

	public void BulletHitSome(Vector3 position, Vector3 direction)
	{
		GameObject o = (GameObject)Instantiate(bulletHitEnemySome, position, Quaternion.identity);
		o.GetComponent<ParticleEmitter>().localVelocity = direction * -bulletImpactRebound;
	}

	public void PlayerKilled(Vector3 position)
	{
		Instantiate(playerDestroy, position, Quaternion.identity);
	}
	public void EnemyKilled(Vector3 position)
	{
		Instantiate(enemyKilled, position, Quaternion.identity);
	}

	public void Update () {  

	}
}
