/*
 * Maps each GunType to a display name in English or in the FA table and picks between them by the
 * current language setting. Any language other than En reads from the FA table. A GunType missing
 * from the chosen table makes the dictionary lookup throw KeyNotFoundException.
 */
using System.Collections.Generic;

public static class GunDataExtention
{
    private static Dictionary<GunType, string> NameEn = new Dictionary<GunType, string>
    {
        { GunType.MG, "Machine Gun" },
        { GunType.AcidGun, "Acid Blaster" },
        { GunType.FreezeGun, "Freeze Ray" },
        { GunType.WaveGun, "Wave Cannon" },
        { GunType.TeslaTower, "Tesla Tower" },
        { GunType.BashBoltTower, "Bash Bolt" },
        { GunType.HandOfCyborg, "Cyborg Claw" },
        { GunType.HomingMissleLeft, "Homing Missle Left" },
        { GunType.HomingMissleRight, "Homing Missile Right" },
        { GunType.Sniper, "Sniper Rifle" },
        { GunType.None, "NONE" },
        { GunType.MiniGunner, "Mini Shooter" },
        { GunType.EMPGun, "EMP Generator" }
    };

    private static Dictionary<GunType, string> NameFA = new Dictionary<GunType, string>
    {
        { GunType.MG, "مسلسل" },
        { GunType.AcidGun, "تفنگ اسيدي" },
        { GunType.FreezeGun, "اسلحه یخی" },
        { GunType.WaveGun, "تفنگ موجی" },
        { GunType.TeslaTower, "برج تسلا" },
        { GunType.BashBoltTower, "صاعقه گیج کننده" },
        { GunType.HandOfCyborg, "دست سایبرگ" },
        { GunType.HomingMissleLeft, "موشک سمت چپ" },
        { GunType.HomingMissleRight, "موشک سمت راست" },
        { GunType.Sniper, "تک تیر انداز" },
        { GunType.None, "هیچ" },
        { GunType.MiniGunner, "مسلسل اتوماتیک" },
        { GunType.EMPGun, "تفنگ از کار انداز" }
    };

    public static string Name(this GunType self)
    {
        // Reads the language setting on every call, so a name returned earlier does not change
        // when the language changes.
        return Setting.Instance.CurrentLanguage == Language.En ? NameEn[self] : NameFA[self];
    }
}
