/*
 * A tappable fairy. Each time it is enabled it picks a reward by weights from the rate row chosen
 * by the saved review level, plays one of four animations and re-enables its collider. A tap stops
 * the animation, disables the collider, grants the picked reward through GameManager and flies the
 * fairy toward target until it passes target's height, then deactivates it. An untapped fairy
 * deactivates when its animation completes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Fairy : MonoBehaviour {
    [SerializeField]
    Animation anima;
    [SerializeField]
    ParticleSystem particle;
    [SerializeField]
    Transform target;
    [SerializeField]
    GameObject review;
    [SerializeField]
    Transform coin_parent;

    Transform cache_transform;

    /// <summary>
    /// Saved value used directly as an index into rate, so rate needs a row for every stored value.
    /// </summary>
    int review_value;

    /// <summary>
    /// Index picked in OnEnable; RandomPresent maps 0 to the review panel, 1 to coins, 2 to power
    /// and 3 to speed.
    /// </summary>
    int choose_number;

    GameManager game_manager;

    FighterManager fighter_manager;
    EnemyManager enemy_manager;

    [System.Serializable]
    public class Rate {
        public float review, coin, power, speed;
    }

    [SerializeField]
    Rate[] rate;

    void OnEnable() {
        if (cache_transform == null) {
            cache_transform = transform;
        }

        if (game_manager == null) {
            game_manager = Singleton<GameManager>.Instance;
        }

        if (fighter_manager == null) {
            fighter_manager = Singleton<GameManager>.Instance.fighter_manager;
        }

        if (enemy_manager == null) {
            enemy_manager = Singleton<GameManager>.Instance.enemy_manager;
        }

        review_value = PlayerPrefs.GetInt("レビュー", 0);

        float[] tmp = {
            rate[review_value].review, rate[review_value].coin, rate[review_value].power, rate[review_value].speed
        };

        choose_number = PublicMethod.Choose(tmp);

        Debug.Log(choose_number);

        // Random.Range with ints excludes the upper bound, so the clip name is one of "00" to
        // "03".
        string animation_number = Random.Range(0, 4).ToString("d2");
        anima.Play(animation_number);

        // OnFairyTap disables the collider, so a reused fairy must turn it back on here.
        if (!collider2D.enabled)
            collider2D.enabled = true;

        particle.Play();
    }

    void RoteLeft() {
        AnimationRotation(false);
    }

    void RoteRight() {
        AnimationRotation(true);
    }

    /// <summary>
    /// true turns the fairy 180 degrees about Y to face the other way; false restores 0.
    /// </summary>
    private void AnimationRotation(bool rote) {
        cache_transform.localRotation = Quaternion.Euler(0, rote ? 180 : 0, 0);
    }

    void AnimationCompleted() {
        anima.Stop();
        particle.Stop();
        gameObject.SetActive(false);
    }

    public void OnFairyTap() {
        anima.Stop();
        // Disabling the collider stops a second tap from granting another reward.
        collider2D.enabled = false;


        RandomPresent();

        StartCoroutine("IMoveTarget");
    }

    IEnumerator IMoveTarget() {
        // The direction is fixed once, at the start. The fairy moves at 2 units per second until
        // it is above target; if it already starts above target, it hides at once.
        Vector3 dir = (target.position - cache_transform.position).normalized;

        while (target.position.y >= cache_transform.position.y) {
            cache_transform.position += dir * Time.deltaTime * 2;

            yield return null;
        }

        particle.Stop();
        gameObject.SetActive(false);
    }

    void RandomPresent() {
        switch (choose_number) {
            case 0:
                review.SetActive(true);
                break;
            case 1:
                game_manager.FairyCoin();
                break;
            case 2:
                game_manager.PowerUp();
                break;
            case 3:
                game_manager.SpeedUp();
                break;
            default:
                break;
        }
    }
}
