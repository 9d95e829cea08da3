/*
 * Represents a double as a float mantissa and a power-of-ten order kept at a multiple of 3. The
 * constructor normalizes any input into that form, and implicit conversions let Number and double
 * be used interchangeably. ToString formats by order, using suffixes from NumberPostFix. Serialize
 * and Deserialize store a value as a comma-separated mantissa and order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]

public class Number
{
    public float SerializedRealPart;
    public int SerializedOrderPart;

    //Baraye kahsh hesaniat Jame, Zarb, Enha.
    private static Double[] PowersOfTenNegative;    //{...,1E-3,1E-2,1E-1}
    private static Double[] PowersOfTenPositive;    //{1E0.1E1...}
    private static Dictionary<int, NumberPostFix> mSuffixes; //Baraye Namayesh Dikhah.

    static Number()
    {

        mSuffixes = new Dictionary<int, NumberPostFix>();
        // Keyed by each NumberPostFix member's integer value, so a member whose value equals an
        // order supplies that order's suffix.
        foreach (int i in Enum.GetValues(typeof(NumberPostFix)))
            mSuffixes[i] = (NumberPostFix)i;

        //Inka faghat Ye Bar Ejra Meshe.
        PowersOfTenNegative = new double[308];
        PowersOfTenPositive = new double[308];
        for (int i = 0; i < 308; i++)
        {
            PowersOfTenPositive[i] = Math.Pow(10, i);
            PowersOfTenNegative[i] = Math.Pow(10, -i);
        }
    }


    //Optjon2: Vorodi
    public Number(double real, int power)
    {
        int powerOfTen = 0;
        bool isNegative = false;

        if (real < 0)
        {
            real = -real;
            isNegative = true;
        }
        if (real == 0)
            power = 0;
        else if (real > 1)
        {
            // Finds the smallest power of ten at or above real and scales into (0.1, 1]; 12345
            // gives powerOfTen 5 and real 0.12345.
            while (powerOfTen < PowersOfTenPositive.Length - 1 && real > PowersOfTenPositive[powerOfTen])
                powerOfTen++; ;
            real *= PowersOfTenNegative[powerOfTen];
        }
        else if (real < 1)
        {
            // Values below 1 end in [1, 10) instead: 0.05 stops at powerOfTen -2 and becomes 5.
            while (-powerOfTen < PowersOfTenNegative.Length - 1 && real < PowersOfTenNegative[-powerOfTen])
                powerOfTen--;
            real *= PowersOfTenPositive[-powerOfTen];
        }

        // C# division truncates toward zero, so modthree carries the sign of the sum. For 12345, 5
        // mod 3 is 2, giving real 12.345 and order 3. For 0.05 it is -2, giving 0.05 and order 0.
        int modthree = powerOfTen + power - (3 * ((powerOfTen + power) / 3));
        real *= modthree > 0 ? PowersOfTenPositive[modthree] : PowersOfTenNegative[-modthree];
        power = powerOfTen + power - modthree;

        // A mantissa still under 1 moves down one group: 0.05 becomes 50 with order -3, and zero
        // is stored as 0 with order -3.
        if (real < 1)
        {
            real *= 1000;
            power -= 3;
        }

        if (isNegative)
            real = -real;

        SerializedRealPart = (float)real;
        SerializedOrderPart = power;
    }

    //Fek Konam Nesbiat Be Static Bodan.Jame Optjon 3 Mohadel Ehtiat Dasht.
    private static double ExtractDouble(float real, int order)
    {
        if (order == 0)
            return real;
        // Orders beyond the tables are clamped: very small orders give 0, and very large ones are
        // capped at the largest table entry.
        if (order <= -PowersOfTenNegative.Length)
            return 0.0;
        if (order >= PowersOfTenPositive.Length)
            return real * PowersOfTenPositive[PowersOfTenPositive.Length - 1];

        if (order > 0)
            return real * PowersOfTenPositive[order];

        //Else
        return real * PowersOfTenNegative[-order];
    }

    //Optjon3: Khoroji
    //Baraye In ke Dovomi ro be Yek ADadi Ma ba Operator ha Kar Konim.
    public static implicit operator double(Number num)
    {
        return Number.ExtractDouble(num.SerializedRealPart, num.SerializedOrderPart);
    }

    //Optjon4: Constructor
    //Be Vasileye In Method, Har Dadei Ke Be Type Number Nesbat Dade Mishe, 
    //be Constructor No, 0 Pass Darim.
    public static implicit operator Number(double value)
    {
        return new Number(value, 0);
    }

    //Ta Do Derghe Baad Az Momayez Ro, Reikhte Shavad.
    private static string GetThreeDigitRealString(double value)
    {
        string strValue = value.ToString();
        int digitsAfterPoint = 2;
        int indexPoint = strValue.IndexOf('.');

        if (indexPoint == -1)
            return strValue;

        // Truncates rather than rounds to two decimals, then drops trailing zeros and a bare
        // point: 12.345 gives 12.34 and 2.503 gives 2.5.
        int lastindex = Math.Min(strValue.Length - 1, indexPoint + digitsAfterPoint);

        while (lastindex > indexPoint && strValue[lastindex] == '0')
            lastindex--;

        if (strValue[lastindex] == '.')
            lastindex--;

        return strValue.Substring(0, lastindex + 1);
    }

    //Ensharib Detete Rishe Adad Yek Dar Mian. =>1.20 e5
    public string RealPartString
    {
        // Below order 3 the mantissa is first cut to an int, so order 0 shows whole numbers only:
        // 12.7 displays as 12.
        get { return GetThreeDigitRealString(SerializedOrderPart < 3 ? (int)SerializedRealPart : SerializedRealPart); }
    }

    public override string ToString()
    {
        // Orders under -3 print 0, while order -3 prints the real value, so 50 at order -3 shows
        // 0.05.
        if (SerializedOrderPart < -3)
            return "0";

        if (SerializedOrderPart == -3) //khish mikon bad az 3 joda bzar nemishe
            return GetThreeDigitRealString(ExtractDouble(SerializedRealPart, SerializedOrderPart));

        if (SerializedOrderPart == 0)
            return this.RealPartString;

        if (mSuffixes.ContainsKey(SerializedOrderPart))
            return string.Format("{0} {1}", this.RealPartString, mSuffixes[SerializedOrderPart]);

        // Orders with no matching suffix fall back to six-decimal scientific form.
        return string.Format("{0:0.000000} e{1}", SerializedRealPart, SerializedOrderPart);
    }

    public static string ToString(double value)
    {
        return ((Number)value).ToString();
    }

    public static string Serialize(double value)
    {
        Number num = value;
        return num.SerializedRealPart.ToString() + "," + num.SerializedOrderPart.ToString();
    }

    public static double Deserialize(string token)
    {
        try
        {
            string[] parts = token.Split(',');
            double realPart = double.Parse(parts[0]);
            int power = int.Parse(parts[1]);
            return power >= 0 ? realPart * Math.Pow(10, power) : realPart * Math.Pow(10, power);
        }
        catch (Exception ex)
        {
            Log.e(ex);
            // Any malformed token, such as one without a comma, is logged and read as 0.
            return 0;
        }
    }
}
