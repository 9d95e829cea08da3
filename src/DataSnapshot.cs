/*
 * Represents one save file, named from its app version and timestamp, under DataStore.SavePath.
 * Contents are given when saving or read lazily from disk on first access. In the editor the file
 * is plain text; elsewhere it is bytes passed through Crypt with a key generated from the
 * timestamp, so the file name alone is enough to read it back.
 */
using System;
using System.IO;

public class DataSnapshot
{
    public DataSnapshot (Version version, DateTime timestamp, string contents  = null)
    {
        mVersion = version;
        mTimeStamp = timestamp;
        mContents = contents;
    }

    private String mContents;

    private DateTime mTimeStamp;

    private Version mVersion;

    public String SnapshotName
    {
        // DataStore.PopulateSnapshots splits this name at the comma and reads the timestamp digits
        // back, so both must keep the same format.
        get { return mVersion + "," + mTimeStamp.ToString("yyyyMMddHHmmss"); }
    }

    public String LocalAddress
    {
        get { return Path.Combine(DataStore.SavePath, SnapshotName) + ".data"; }
    }

    public string Contents
    {
        get
        {
            if (mContents == null)
                LoadLocal();

            return mContents;
        }
    }

    public DateTime TimeStamp { get { return mTimeStamp; } }

    public Version Version { get { return mVersion; } }

    public void Purge()
    {
        // Any failure to delete is swallowed, leaving the file in place.
        try
        {
            File.Delete(LocalAddress);
        }
        catch { }
    }

    private string SecretKey
    {
        get { return Crypt.GenerateKey(mTimeStamp.ToString("yyyyMMddHHmmss"), '0'); }
    }

    private void LoadLocal()
    {
        if (UnityEngine.Application.isEditor)
        {
            mContents = File.ReadAllText(LocalAddress);
        }
        else
        {
            mContents = Crypt.Decrypt(File.ReadAllBytes(LocalAddress), SecretKey);
        }
    }

    public void SaveLocal()
    {
        if( UnityEngine.Application.isEditor )
        {
            File.WriteAllText( LocalAddress, mContents );
        }
        else
        {
            File.WriteAllBytes( LocalAddress, Crypt.Encrypt( mContents, SecretKey ) );
        }
    }

    public override string ToString()
    {
        return string.Format("Snapshot version {0} at {1} -> {2}", mVersion, mTimeStamp, SnapshotName);
    }
}
