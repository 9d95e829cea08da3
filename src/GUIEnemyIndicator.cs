/*
 * Screen-space marker for one enemy. While enabled, it follows the enemy's indicator transform
 * every frame. Off screen, it clamps to the nearest edge and rotates to point that way.
 * EnableIndicator binds an enemy and subscribes to its damage event. DisableIndicator stops the
 * damage texts, unsubscribes and hides the marker, and Update calls it once the enemy dies. Damage
 * texts are pooled children that are reused once they go inactive.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class GUIEnemyIndicator : MonoBehaviour
{
    List<GUIDamageText> mDamageText = new List<GUIDamageText>();
    public GameObject Pointer;
    public Slider HealthSlider;

    public GUIDamageText DamageTextPrefab;
    Camera mCamera;
    Enemy mEnemy;

    bool mOutOfScreen;
    bool mGetDamage;
    public void DisableIndicator()
    {
        foreach (var damageText in mDamageText)
        {
            damageText.StopShowing();
        }

        Pointer.SetActive(false);
        mEnemy.OnDamaged -= OnDamaged;
        gameObject.SetActive(false);
    }

    public void EnableIndicator(Enemy enemy)
    {
        // Reset on every enable because pooled indicators are handed to different enemies.
        mGetDamage = false;
        gameObject.SetActive(true);
        // The camera is looked up on the first enable only and then kept across reuse from the
        // pool.
        if (mCamera == null)
        {
            mCamera = GunManager.Instance.GunCamera;
        }
        mEnemy = enemy;
        HealthSlider.value = 1;
        mEnemy.OnDamaged += OnDamaged;
    }

    void Update()
    {
        if (!mEnemy.IsAlive())
        {
            DisableIndicator();
            return;
        }
        FollowTarget(mEnemy.IndictorTransform);
        // Before any damage only the pointer shows. After damage, the slider shows on screen and
        // the pointer off screen. The two conditions are complements, so exactly one of them is
        // active.
        Pointer.SetActive(mOutOfScreen || !mGetDamage);
        HealthSlider.gameObject.SetActive(!mOutOfScreen && mGetDamage);
    }

    void OnDamaged(Number damage)
    {
        mGetDamage = true;
        if (!mOutOfScreen)
        {
            ShowText(damage);
        }
        // Divides as doubles, e.g. 30/120 gives 0.25 rather than integer zero.
        HealthSlider.value = (float)(mEnemy.CurrentHealth / mEnemy.MaxHealth);
    }

    void ShowText(Number damage)
    {
        GUIDamageText damageText = null;
        // Scans the whole list, so the last inactive text found is the one reused.
        foreach (var text in mDamageText)
        {
            if (!text.gameObject.activeSelf)
            {
                damageText = text;
            }
        }

        if (damageText == null)
        {
            // New texts are made as children here and kept for reuse.
            damageText = Instantiate(DamageTextPrefab, transform);
            mDamageText.Add(damageText);
        }

        damageText.StartShow("-" + damage);
    }

    public void FollowTarget(Transform target)
    {
        Vector3 screenPoint = mCamera.WorldToScreenPoint(target.position);
        float width = Screen.width;
        float height = Screen.height;
        float x = screenPoint.x;
        float y = screenPoint.y;
        //Is Out of Screen ?
         mOutOfScreen = false;

        // Edges are tested in sequence, so at a corner the last matching test sets the rotation.
        // For example, x below 0 and y below 0 ends with rotation 0 from the bottom test, and the
        // point is clamped to (0, 0).
        if (x <= 0)
        {
            transform.localRotation = Quaternion.AngleAxis(-90, Vector3.forward);
            x = 0;
            mOutOfScreen = true;
        }
        if (x >= width)
        {
            transform.localRotation = Quaternion.AngleAxis(90, Vector3.forward);
            x = width;
            mOutOfScreen = true;
        }

        if (y >= height)
        {
            transform.localRotation = Quaternion.AngleAxis(-180, Vector3.forward);
            y = height;
            mOutOfScreen = true;
        }
        if (y <= 0)
        {
            transform.localRotation = Quaternion.AngleAxis(0, Vector3.forward);
            y = 0;
            mOutOfScreen = true;
        }

                if (!mOutOfScreen)
        {
            transform.localRotation = Quaternion.AngleAxis(0, Vector3.forward);
        }
            transform.position = new Vector3(x, y, 0);
    }
}
