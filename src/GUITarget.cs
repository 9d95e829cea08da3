/*
 * Crosshair that, each frame, sphere-casts from the gun camera through its own screen position.
 * Tagged hits recolour it and set an animator flag. An enemy, rocket or crate hit makes the gun
 * manager aim at it, and the second marker is placed at the returned aim point; otherwise the aim
 * is reset. In the perk or main-menu state the crosshair hides and the aim resets. The camera is
 * picked up in OnEnable once the gun manager exists.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class GUITarget : MonoBehaviour
{
    public Image SecondTarget;
    public Image TargetImage;
    public Image TargetDot;
    public Color NormalColor;
    public Color OnTargetColor;
    public Color OnCrate;
   Ray ray;
    RaycastHit hit;
    Camera mRayCamera;
    Animator mAnimator;
    CanvasGroup mCanvasGroup;

    public void ChangeColor(string onTraget)
    {
        bool onEnemy = false;
        // Enemies and rockets share one colour and crates another, and both set the animator's On
        // Enemy flag. Any other tag restores the normal colour and clears the flag.
        switch (onTraget)
        {
            case "EnemyRocket":
            case "Enemy":
                TargetImage.color = OnTargetColor;
                SecondTarget.color = OnTargetColor;
                TargetDot.color = OnTargetColor;
                onEnemy = true;
                break;
            case "Crate":
                TargetImage.color = OnCrate;
                SecondTarget.color = OnCrate;
                TargetDot.color = OnCrate;
                onEnemy = true;
                break;

            default :
                TargetImage.color = NormalColor;
                SecondTarget.color = NormalColor;
                TargetDot.color = NormalColor;
                onEnemy = false;
                break;
        }

        mAnimator.SetBool("On Enemy", onEnemy);
    }

    void Update()
    {
        // Nothing runs until OnEnable has found a camera. If GunManager had no instance at that
        // point, the crosshair stays idle until the object is enabled again.
        if (mRayCamera == null)
        {
            return;
        }

        if (GamePlayManager.Instance.CurrentGameState == GameState.ShowPerks ||
            GamePlayManager.Instance.CurrentGameState == GameState.MainManu)
        {
            mCanvasGroup.alpha = 0;
            // While hidden, the aim is reset every frame, so the marker sits at the reset point
            // when play resumes.
            SecondTarget.transform.position = mRayCamera.WorldToScreenPoint(GunManager.Instance.ResetTarget().position);
            return;
        }
        mCanvasGroup.alpha = 1;

            // The crosshair's transform position is read as a screen point, the same space the
            // second marker is placed in.
            ray = mRayCamera.ScreenPointToRay(transform.position);

        // Radius 2 makes near misses still count as over a target.
        // Only tagged hits count as targets.
        var enemys = Physics.SphereCastAll(ray, 2).Where(x => x.transform.tag != "Untagged").ToList();
        if (enemys.Count > 0)
        {
            // Only the first tagged hit that is an enemy, rocket or crate sets the aim; other tags
            // just recolour and the loop goes on, and with none of those the aim resets.
            foreach (var enemy in enemys)
            {
                ChangeColor(enemy.transform.tag);
                // Enemies are aimed at their EnemyCenter, while rockets and crates are aimed at
                // their transform position.
                switch (enemy.transform.tag)
                {
                    case "Enemy":
                        SecondTarget.transform.position = mRayCamera.WorldToScreenPoint(GunManager.Instance.SetTarget(enemy.transform.GetComponent<Enemy>().EnemyCenter).position);
                        return;
                    case "EnemyRocket":
                    case "Crate":
                        SecondTarget.transform.position = mRayCamera.WorldToScreenPoint(GunManager.Instance.SetTarget(enemy.transform.position).position);
                        return;
                        
                }
            }
            SecondTarget.transform.position = mRayCamera.WorldToScreenPoint(GunManager.Instance.ResetTarget().position);
        }
        else
        {
            SecondTarget.transform.position = mRayCamera.WorldToScreenPoint(GunManager.Instance.ResetTarget().position);
            ChangeColor("Untagged");

        }
    }

    private void OnEnable()
    {
        mCanvasGroup = GetComponent<CanvasGroup>();
        mAnimator = GetComponent<Animator>();
        if (GunManager.Instance != null && mRayCamera == null)
        {
            mRayCamera = GunManager.Instance.GunCamera;
        }
    }
}
