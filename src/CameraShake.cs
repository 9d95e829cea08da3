/*
 * Plays camera animations through a static Animator. The "Shack" trigger fires whenever base
 * health drops during the Game scene, and the "Kill" trigger fires from EnemyKilled. The health
 * handler is attached when the Game scene starts and detached when any other scene starts.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

    private static Animator mShackAnimator;

    void Awake() {
        mShackAnimator = GetComponent<Animator>();
        GameManager.OnScensChanged += OnScensChanged;

    }

    private void OnScensChanged(Scenes scenes) {
        if (scenes == Scenes.Game) {
            GamePlayManager.OnBaseHealthChanged += OnBaseHealthChanged;
        } else {
            GamePlayManager.OnBaseHealthChanged -= OnBaseHealthChanged;
        }
    }

    private void OnBaseHealthChanged(Number currentHealth, Number lastHealth) {
        if (currentHealth < lastHealth) {
            Shake();
        }
    }


    private void Shake() {
        mShackAnimator.SetTrigger("Shack");
    }

    public static void EnemyKilled() {
        mShackAnimator.SetTrigger("Kill");
    }
}
