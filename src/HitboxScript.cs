/*
 * Applies a hit when an attack hitbox enters a hit area, matching both sides only by GameObject
 * name. A player hitbox on an enemy area plays the enemy's Hit Med state at once and lowers its
 * health. An enemy hitbox on a player area does the same to the player and also ends crouching in
 * its Animator and PlayerControl, while any other pair is ignored.
 */
using UnityEngine;

public class HitboxScript : MonoBehaviour
{
    public Animator characterAnimator;

    private void OnTriggerEnter(Collider other)
    {
        if (name == "Hitbox Player" && other.gameObject.name == "HIT AREA ENEMY")
        {
            other.gameObject.GetComponentInParent<Animator>().CrossFade("Hit Med", 0);
            other.gameObject.GetComponentInParent<EnemyAIScript>().DecreaseHealth();
            SoundManager.instance.hitSound.Play();
        }
        else if (name == "Hitbox Enemy" && other.gameObject.name == "HIT AREA PLAYER")
        {
            other.gameObject.GetComponentInParent<Animator>().CrossFade("Hit Med", 0);
            other.gameObject.GetComponentInParent<Animator>().SetBool("isCrouching", false);
            other.gameObject.GetComponentInParent<PlayerControl>().isCrouching = false;
            other.gameObject.GetComponentInParent<PlayerScript>().DecreaseHealth();
            SoundManager.instance.hitSound.Play();
        }
    }
}
