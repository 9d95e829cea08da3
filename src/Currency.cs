/*
 * Models an amount of one currency: coins held as a Number, or gems held as an int, with the type
 * fixed when the instance is built. CoinSack and GemSack pick the matching constructor, and every
 * gem value passes through the private GemAmount property, which stores it via SecureInt. Add and
 * Take change the instance itself and return it for chaining, so Clone first when a value must
 * stay untouched.
 */
using System;

public class Currency
{
    private CurrencyType mType;
    private Number mCoinAmount;
    private int mGemAmount;

    private Currency()
    {
        mType = CurrencyType.None;
    }

    /// <summary>
    /// Only the Coin type is accepted here; gems go through the int constructor, which throws when
    /// given Coin.
    /// </summary>
    public Currency(CurrencyType type, Number amount)
    {
        if (type != CurrencyType.Coin)
        {
            throw new InvalidOperationException("[Currency] Coin constructor is called for type: " + type);
        }

        mType = CurrencyType.Coin;
        mCoinAmount = amount;
    }

    public Currency(CurrencyType type, int amount)
    {
        if (type == CurrencyType.Coin)
        {
            throw new InvalidOperationException("[Currency] Not-coin constructor is called for coin");
        }

        mType = type;
        GemAmount = amount;
    }

    public CurrencyType Type
    {
        get { return mType; }
    }

    /// <summary>
    /// Every gem read and write goes through here, so mGemAmount only ever holds the SecureInt form
    /// and must not be read directly.
    /// </summary>
    int GemAmount
    {
        set { mGemAmount = SecureInt.Encrypt(value); }
        get { return SecureInt.Decrypt(mGemAmount); }
    }

    public Number Coins
    {
        set
        {
            CheckType(CurrencyType.Coin);
            mCoinAmount = value;
        }
        get
        {
            CheckType(CurrencyType.Coin);
            return mCoinAmount;
        }
    }

    public int Gems
    {
        set
        {
            CheckType(CurrencyType.Gem);
            GemAmount = value;
        }
        get
        {
            CheckType(CurrencyType.Gem);
            return GemAmount;
        }
    }

    /// <summary>
    /// Throws when coin access is asked of a currency whose type is not Coin.
    /// </summary>
    void CheckType(CurrencyType type)
    {
        if (type == CurrencyType.Coin && type != mType)
        {
            throw new InvalidOperationException("[Currency] Type to access is not the same as type in the currency: " + type + "->" + mType);
        }
    }

    public static Currency CoinSack(Number coins)
    {
        return new Currency(CurrencyType.Coin, coins);
    }

    public static Currency GemSack(int gem)
    {
        return new Currency(CurrencyType.Gem, gem);
    }

    public bool IsValid
    {
        get
        {
            // Only a positive amount of a real type is valid, e.g. GemSack(0).IsValid is false.
            if (mType == CurrencyType.None)
                return false;

            if (mType == CurrencyType.Coin)
                return mCoinAmount > 0;

            return GemAmount > 0;
        }
    }

    /// <summary>
    /// Checks if this currency is more than current
    /// </summary>
    public bool Covers(Currency other)
    {
        // Different types never cover each other, so a gem purse never covers a coin price,
        // whatever the amounts.
        if (mType != other.mType)
            return false;

        if (mType == CurrencyType.Coin)
            return mCoinAmount >= other.mCoinAmount;

        return GemAmount >= other.GemAmount;
    }

    public bool Covers(Number otherAmount)
    {
        if (mType == CurrencyType.Coin)
            return mCoinAmount >= otherAmount;

        throw new InvalidOperationException("[Number] Attempt to check a non-coin amount with a number");
    }

    public bool Covers(int otherAmount)
    {
        // A plain int compares against either kind, e.g. GemSack(5).Covers(3) is true.
        if (mType == CurrencyType.Coin)
            return mCoinAmount >= otherAmount;

        return GemAmount >= otherAmount;
    }

    public Currency Add(Number value)
    {
        if (mType != CurrencyType.Coin)
            throw new InvalidOperationException("[Currency] Currency is not of coin type: " + mType);

        mCoinAmount += value;
        return this;
    }

    /// <summary>
    /// Adds to coins or gems depending on this currency's own type; a gem value is decrypted,
    /// summed and re-encrypted.
    /// </summary>
    public Currency Add(int value)
    {
        if (mType == CurrencyType.Coin)
            mCoinAmount += value;
        else
            GemAmount += value;
        return this;
    }

    public Currency Add(Currency value)
    {
        if (mType != value.mType)
        {
            throw new InvalidOperationException("[Currency] Amount to add is not of self type: " + value.mType + "->" + mType);
        }
        if (mType == CurrencyType.Coin)
            mCoinAmount += value.mCoinAmount;
        else
            GemAmount += value.GemAmount;
        return this;
    }

    /// <summary>
    /// Subtracts in place, e.g. GemSack(10).Take(GemSack(4)) leaves 6 and returns the same
    /// instance.
    /// </summary>
    public Currency Take(Currency other)
    {
        if (mType != other.mType)
            throw new InvalidOperationException("[Currency] Can not take a another type of currency from this one: " + mType + "->" + other.mType);

        if(mType == CurrencyType.Coin)
            mCoinAmount -= other.mCoinAmount;
        else
            GemAmount -= other.GemAmount;

        return this;
    }

    public static Currency None
    {
        // Each read builds a new instance with type None, so no two callers get the same object.
        get { return new Currency(); }
    }

    public Currency Clone()
    {
        // A None currency clones through the int constructor and stays None with no gems.
        if (mType == CurrencyType.Coin)
            return new Currency(mType, mCoinAmount);

        return new Currency(mType, GemAmount);
    }

    string Join(string lhs, string rhs)
    {
        return lhs.Length > 0 ? lhs + ", " + rhs : rhs;
    }

    public override string ToString()
    {
        switch (mType)
        {
            case CurrencyType.Coin:
                return mCoinAmount + " Coin";
            case CurrencyType.Gem:
                return GemAmount + " Gem";
            default:
                // Only Coin and Gem can be formatted; None and any other type throw.
                throw new NotImplementedException("[Currency] Conversion to string is not supported for " + mType);
        }
    }
}
