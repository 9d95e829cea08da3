/*
 * Provides localized display names and descriptions for each perk type, read from four static
 * tables that each have five entries keyed by PerksType. Name follows the current language
 * setting, while Description takes the language as an argument. For both methods, any language
 * other than En reads the Fa table. A type missing from a table throws KeyNotFoundException.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class PerkExtention
{
    static Dictionary<PerksType, string> NameFa = new Dictionary<PerksType, string>()
    {
        {PerksType.AtomeBomb,"بمب اتم" },
        {PerksType.FireRateBoost,"افزایش نرخ آتش" },
        {PerksType.FreezeEnemy,"فریز دشمنان" },
        {PerksType.GoldBoost,"افزایش سکه" },
        {PerksType.PowerBoost,"افزایش قدرت تفنگ ها" }
    };

    static Dictionary<PerksType, string> NameEn = new Dictionary<PerksType, string>()
    {
        {PerksType.AtomeBomb,"Atomic Bomb" },
        {PerksType.FireRateBoost,"Fire Boost" },
        {PerksType.FreezeEnemy,"Freeze All" },
        {PerksType.GoldBoost,"Gold Mine" },
        {PerksType.PowerBoost,"Extra Damage" }
    };

    static Dictionary<PerksType, string> DescriptionEn = new Dictionary<PerksType, string>()
    {
        {PerksType.AtomeBomb,"Launches an atomic bomb to destroy enemies" },
        {PerksType.FireRateBoost,"Temporarily increases your rate of fire" },
        {PerksType.FreezeEnemy,"Temporarily freezes all enemies" },
        {PerksType.GoldBoost,"Temporarily earn more gold from enemies" },
        {PerksType.PowerBoost,"Temporarily increases firepower" }
    };

    static Dictionary<PerksType, string> DescriptionFa = new Dictionary<PerksType, string>()
    {
        {PerksType.AtomeBomb,"بمب اتم بر سر دشمنان مي اندازید با ارتقا قدرتش بيشتر مي شود" },
        {PerksType.FireRateBoost,"براي مدتي نرخ آتش تفنگها را افزایش ميدهد با ارتقا قدرتش بيشتر مي شود" },
        {PerksType.FreezeEnemy,"براي مدتي تمامي دشمنان را فريز میکند با ارتقا زمانش بیشتر مي شود" },
        {PerksType.GoldBoost,"براي مدتي  ميزان سکه بدست امده از دشمنان را زياد ميکند با ارتقا قدرتش بيشتر مي شود" },
        {PerksType.PowerBoost,"براي مدتي قدرت اسلحه ها بيشتر مي شود با ارتقا قدرتش بيشتر مي شود" }
    };

    public static string Name(this PerksType self)
    {
        return Setting.Instance.CurrentLanguage == Language.En ? NameEn[self] : NameFa[self];
    }

    public static string Description(this PerksType self,Language language)
    {
        return language == Language.En ? DescriptionEn[self] : DescriptionFa[self];
    }
}
