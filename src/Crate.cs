using UnityEngine;

/// <summary>
/// Pooled supply crate. It falls from its drop point to the ground and gives its reward when a
/// bullet hits it (the object is tagged "Crate" and has a trigger collider).
/// </summary>
public class Crate : MonoBehaviour
{
    /// <summary>
    /// Units per second, the speed a parachuted enemy comes down at.
    /// </summary>
    public float FallSpeed = 4;

    private const float GroundHeight = 0;

    private CrateReward mReward;
    private bool mCollected;

    /// <summary>
    /// The position is CrateManager's drop point, 40 units above the field.
    /// </summary>
    public void Generate(Vector3 position, CrateReward reward)
    {
        mReward = reward;
        mCollected = false;
        transform.position = position;
        gameObject.SetActive(true);
    }

    void Update()
    {
        var position = transform.position;
        if (position.y > GroundHeight)
        {
            position.y = Mathf.Max(position.y - FallSpeed * Time.deltaTime, GroundHeight);
            transform.position = position;
        }
    }

    /// <summary>
    /// Pays out once; a second hit in the same frame finds the crate already collected.
    /// </summary>
    public void On_Collect()
    {
        if (mCollected)
            return;

        mCollected = true;
        mReward.Claim(transform.position);
        SoundManager.PlaySmashCrate();
        gameObject.SetActive(false);
        CrateManager.JobsDone(this);
    }
}
