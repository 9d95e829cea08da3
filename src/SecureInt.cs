/*
 * Encrypt and Decrypt both compute minus x minus 398, so each undoes the other and itself: 1
 * encodes to -399, and -399 decodes to 1.
 */
using UnityEngine;

/// <summary>
/// Securing integer numbers by simple mathametical calculation
/// </summary>

public class SecureInt
{
    public static int Zero
    {
        get { return Encrypt(0); }
    }
    public static int One
    {
        get { return Encrypt(1); }
    }

    public static int Encrypt(int original)
    {
        return ~(original + 397);
    }

    public static int Decrypt(int encryptedValue)
    {
        return ~encryptedValue - 397;
    }
}
