/*
 * Scene singleton that maps gameplay events to full-screen effects: base damage, heals, boss
 * arrival and activated perks each start a GUIEffect with its own hold time. Static helpers let
 * other code trigger the near-explosion effect and a character speech effect. Subscriptions are
 * made in Start and are removed in OnDestroy only if Start ran.
 */
using UnityEngine;

public class GUIEffectManager : MonoBehaviour
{
    static GUIEffectManager mInstance;
    public static GUIEffectManager Instance => mInstance;

    public GUIEffect BloodScreenEffect;
    public GUIEffect FreezePerkEffect;
    public GUIEffect AtomicBomb;
    public GUIEffect FireRateBoost;
    public GUIEffect PowerBoost;
    public GUIEffect GoldBoost;
    public GUIEffect Heal;
    public GUIEffect BossIncoming;
    public GUIEffect NearExplotion;
    public GUIEffect CharacterIncoming;
    public GUIEffect BossReach;

    bool mInitialized;
    bool mCharacterInCome;

    private void Awake()
    {
        mInstance = this;
    }

    private void Start()
    {
        GamePlayManager.OnBaseHealthChanged += OnBaseHealthChanged;
        PerkManager.Instance.OnActivated += OnActivated;
        GamePlayManager.OnBaseHealed += OnBaseHealed;
        GamePlayManager.OnBossIncoming += OnBossIncoming;

        mInitialized = true;
    }

    private void OnBossIncoming()
    {
        BossIncoming.StartEffect(1.5f);
    }

    private void OnBaseHealed(Number healAmount, bool IsHealtPack)
    {
        Heal.StartEffect(1);
    }

    public void ShowBossReached()
    {
        BossReach.StartEffect(3);
    }

    public static void ShowCaracter(IncomingType type)
    {
        // The flag is set once a character shows and this class never clears it, so at most one
        // character appears per manager. Each call before that has a one-in-two chance, since
        // Random.Range(0, 2) returns 0 or 1.
        if (Instance.mCharacterInCome)
            return;

        if (Random.Range(0, 2) == 1)
        {
            // StartSpeak needs a CharacterIncoming component on the same object as the effect.
            Instance.CharacterIncoming.gameObject.GetComponent<CharacterIncoming>().StartSpeak(type);
            Instance.CharacterIncoming.StartEffect(2);

            Instance.mCharacterInCome = true;
        }
    }

    public static void NearEnemyExplode()
    {
        Instance.NearExplotion.StartEffect(0.1f);
    }

    private void OnActivated(Perk perk)
    {
        switch (perk.Type)
        {
            case PerksType.FreezeEnemy:
                // Timed perks hold their effect for the perk's duration; the atomic bomb uses a
                // fixed 2 seconds.
                FreezePerkEffect.StartEffect(perk.Duration);
                ShowCaracter(IncomingType.SpeakSoldier);
                break;
            case PerksType.FireRateBoost:
                FireRateBoost.StartEffect(perk.Duration);
                break;
            case PerksType.GoldBoost:
                GoldBoost.StartEffect(perk.Duration);
                break;
            case PerksType.PowerBoost:
                ShowCaracter(IncomingType.SpeakSoldier);
                PowerBoost.StartEffect(perk.Duration);
                break;
            case PerksType.AtomeBomb:
                ShowCaracter(IncomingType.SpeakSoldier);
                AtomicBomb.StartEffect(2);
                break;
            default:
                break;
        }
    }

    private void OnBaseHealthChanged(Number currentHealth, Number lastHealth)
    {
        // Only a drop in health flashes blood; changes that keep or raise health do not.
        if (currentHealth < lastHealth)
        {
            BloodScreenEffect.StartEffect(0.5f);
        }
    }

    private void OnDestroy()
    {
        // Avoids touching PerkManager.Instance when the object is destroyed before Start has
        // subscribed.
        if (mInitialized)
        {
            GamePlayManager.OnBaseHealthChanged -= OnBaseHealthChanged;
            PerkManager.Instance.OnActivated -= OnActivated;
            GamePlayManager.OnBaseHealed -= OnBaseHealed;
            GamePlayManager.OnBossIncoming -= OnBossIncoming;
        }
    }
}
