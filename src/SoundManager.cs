/*
 * Plays one-shot sound effects through a single AudioSource on the scene singleton. Each static
 * Play method picks one serialized clip, and perk activations from PerkManager play the perk's own
 * SFX. The AudioSource and the perk subscription are set up in Start, so static calls before then
 * have no source to play on.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip CoinDrop;
    public AudioClip CoinCollect;
    public AudioClip ButtonClick;
    public AudioClip Upgrade;
    public AudioClip OpeningLootBox;
    public AudioClip GetCard;
    public AudioClip Reward;
    public AudioClip OpenWindow;
    public AudioClip CloseWindow;
    public AudioClip ChnagePage;
    public AudioClip SetinDeck;
    public AudioClip RemoveFromDeck;
    public AudioClip StarGame;
    public AudioClip Defeat;
    public AudioClip SmashCrate;
    public AudioClip StarBattle;
    public AudioClip BossIncoming;
    public AudioClip Heal;
    public AudioClip Win;
    public AudioClip Alert;
    public AudioClip HitEnemy;
    public AudioClip CountingSound;

    /// <summary>
    /// Fetched once in Start and shared by every clip played.
    /// </summary>
    private AudioSource mAudioSource;

    private static SoundManager mInstance;

    public static SoundManager Instance => mInstance;

    private void Awake() {
        mInstance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Requires an AudioSource on the same object; otherwise GetComponent returns null.
        mAudioSource = GetComponent<AudioSource>();
        // Depends on PerkManager's Awake having set its Instance; Unity runs Awake before Start
        // for objects present at scene load.
        PerkManager.Instance.OnActivated += OnActivated;
    }

    private void OnActivated(Perk perk) {
        PlaySound(perk.SFX);
    }

    /// <summary>
    /// Each helper goes through Instance, so all of them need the singleton and its Start to have
    /// run.
    /// </summary>
    public static void PlayCounting() => PlaySound(Instance.CountingSound);
    public static void PlayHitEnemy() => PlaySound(Instance.HitEnemy);
    public static void PlayWin() => PlaySound(Instance.Win);
    public static void PlayAlert() => PlaySound(Instance.Alert);
    public static void PlayStartBattle() => PlaySound(Instance.StarBattle);
    public static void PlayHeal() => PlaySound(Instance.Heal);
    public static void PlayDefaet() => PlaySound(Instance.Defeat);
    public static void PlaySmashCrate() => PlaySound(Instance.SmashCrate);
    public static void PlayCoinCollect() => PlaySound(Instance.CoinCollect);
    public static void PlayStartGame() => PlaySound(Instance.StarGame);
    public static void PlayDropCoin() => PlaySound(Instance.CoinDrop);
    public static void PlayButtonClick() => PlaySound(Instance.ButtonClick);
    public static void PlayUpgrad() => PlaySound(Instance.Upgrade);
    public static void PlayOpenLootBox() => PlaySound(Instance.OpeningLootBox);
    public static void PlayGetCard() => PlaySound(Instance.GetCard);
    public static void PlayReward() => PlaySound(Instance.Reward);
    public static void PlayOpenWindow() => PlaySound(Instance.OpenWindow);
    public static void PlayCloseWindow() => PlaySound(Instance.CloseWindow);
    public static void PlayChangePage() => PlaySound(Instance.ChnagePage);
    public static void PlayRemoveCard() => PlaySound(Instance.RemoveFromDeck);
    public static void PlaySetInDeck() => PlaySound(Instance.SetinDeck);
    public static void PlayBossIncoming() => PlaySound(Instance.BossIncoming);
    /// <summary>
    /// PlayOneShot layers clips on the one source, so rapid calls overlap rather than replace each
    /// other.
    /// </summary>
    private static void PlaySound(AudioClip clip) => Instance.mAudioSource.PlayOneShot(clip);

    
}
