/*
 * Through a static call, sets the "State" integer on this object's Animator from a CharacterState;
 * it works once Awake has run.
 */
using UnityEngine;

public class CharacterManager :MonoBehaviour {

    private static Animator mAnimator;

    public static void ChangeState(CharacterState state) {
        mAnimator.SetInteger("State", (int)state);
    }

    void Awake() {
        mAnimator = GetComponent<Animator>();
    }
}
