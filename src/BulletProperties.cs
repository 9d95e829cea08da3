/*
 * Serializable set of bullet tuning values, including an attack effect and how long it lasts.
 */
using UnityEngine;

[System.Serializable()]
public class BulletProperties
{
    public float FireRate;
    public float DamageMultiplier;
    public float Speed;
    public float Range;
    public float Accuracy;
    public AttackEffect Effect;
    public float EffectDuration;
}
