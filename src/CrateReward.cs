/*
 * Turns a crate's reward type into its effect. Reward sets the type and returns the same instance
 * so calls can chain, then Claim applies the effect at the crate's world position.
 */
using UnityEngine;

public class CrateReward
{
    private RewardType mRewardType;
    public CrateReward Reward(RewardType type)
    {
        this.mRewardType = type;
        return this;
    }

    public void Claim(Vector3 position)
    {
        switch (mRewardType)
        {
        case RewardType.Coin:
            // Grants a fortieth of the current stage's StageGold as in-run coins, e.g. 4000 gives
            // 100. The coins fly from the crate's screen point under the gun camera.
            GamePlayManager.Instance.AddCoin(GameManager.Instance.CurrentStage.StageGold / 40, GunManager.Instance.GunCamera.WorldToScreenPoint(position));
            break;
        case RewardType.Gem:
            Player.AddGem(Currency.GemSack(1), GunManager.Instance.GunCamera.WorldToScreenPoint(position));
            break;
        case RewardType.HealthPack:
            GamePlayManager.BaseRepair(50, true);
            break;
        // Each perk reward adds one charge to the matching perk; reward types with no case here
        // grant nothing.
        case RewardType.AtomicBomb:
            PerkManager.GetPerk(PerksType.AtomeBomb).Charge(1, false);
            break;
        case RewardType.CoinMultiplier:
            PerkManager.GetPerk(PerksType.GoldBoost).Charge(1, false);
            break;
        case RewardType.FreezeEnemy:
            PerkManager.GetPerk(PerksType.FreezeEnemy).Charge(1, false);
            break;
        case RewardType.FirerateBoost:
            PerkManager.GetPerk(PerksType.FireRateBoost).Charge(1, false);
            break;
        case RewardType.DamageBoost:
            PerkManager.GetPerk(PerksType.PowerBoost).Charge(1, false);
            break;
        }

    }
}
