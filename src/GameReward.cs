/*
 * Tallies one game's reward: coins add to a Number total, while stars are stored only
 * SecureInt-encrypted and decrypted on every read.
 */
using UnityEngine;

public class GameReward
{
    Number mCoin = 0;
    int mStars = SecureInt.Zero;

    public Number Coin => mCoin;
    public int Stars { get=> SecureInt.Decrypt(mStars); set => mStars = SecureInt.Encrypt(value); }

    public void AddCoin(Number amount,Vector3 posision)
    {
        UIItemDropedManager.Instance.DropItem(posision, amount, RewardType.Coin);
    }

    public void AddCoin(Number amount)
    {
        mCoin += amount;
    }

    public void SetStars(int amount)
    {
        Stars = amount;
    }

    /// <summary>
    /// Adds the current total to itself, so 150 coins become 300.
    /// </summary>
    public void DoubleCoin()
    {
        AddCoin(mCoin);
    }
}
