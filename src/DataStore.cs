/*
 * Persists every registered data client as one JSON tree: the app version under Version, and a
 * dictionary under Root keyed by each client's GameObject name. Save asks each client for its data
 * and writes a timestamped DataSnapshot. Load parses a snapshot, hands each client its subtree or
 * makes it load defaults, then can run Startup on all of them. PopulateSnapshots lists the
 * snapshot files on disk, and ValidateData checks the last loaded tree. Load must run before Save,
 * because Save falls back to the last loaded tree when a client fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

public class DataStore : MonoBehaviour
{
    #region Constants

    private const string VERSION = "Version";
    private const string ROOT = "Root";
    /// <summary>
    /// Snapshot files with a version below this are deleted when snapshots are listed.
    /// </summary>
    private const string PURGE_VERSION = "1.0.0";
           
    #endregion
    #region Inspector

    [Tooltip("All further data clients should be registered here")]
    public DataClientInfo[] Nodes;

    #endregion
    
    private List<DataSnapshot> mSnapshots = new List<DataSnapshot>();
    private bool mSnapshotsPopulated;
    /// <summary>
    /// The tree from the last Load, replaced by each Save.
    /// </summary>
    private System.Collections.Generic.Dictionary<string, object> mLastLoadedData;

    public IDataClient[] Clients
    {
        get
        {
            // Order follows Nodes, which is also the order Startup runs in.
            return Nodes.Select(node => node.Client).ToArray();
        }
    }

    public bool SnapshotsPopulated { get { return mSnapshotsPopulated; } }

    public event SnapshotPopulatedCallback OnSnapshotsPopulated {
        // Subscribing after population runs the handler at once instead of storing it.
        add { if (mSnapshotsPopulated) value(); else mOnSnapshotsPopulated += value; }
        remove { mOnSnapshotsPopulated -= value; }
    }

    public DataSnapshot[] GetSnapshots(bool sortOnDate)
    {
        var result = mSnapshots.ToArray();
        if (sortOnDate)
        {
            // Sorts newest first: an older x is placed after y.
            Array.Sort(result, (x, y) =>
                {
                    if (x.TimeStamp < y.TimeStamp)
                        return 1;
                    if (x.TimeStamp > y.TimeStamp)
                        return -1;
                    return 0;
                });
        }

        return result;
    }

    public void PopulateSnapshots()
    {
        // Cleared first, so handlers added while listing wait for this run to finish.
        mSnapshotsPopulated = false;

        if (!Directory.Exists(SavePath))
            Directory.CreateDirectory(SavePath);

        var purgeVersion = new Version(PURGE_VERSION);

        mSnapshots.Clear();
        foreach (var file in Directory.GetFiles(SavePath, "*.data"))
        {
            // A file whose name fails to parse is skipped, neither listed nor deleted.
            try
            {
                // A name such as 1.2.0,yyyyMMddHHmmss splits into the version and a 14-digit
                // timestamp, read as year, month, day, hour, minute and second.
                var fragments = Path.GetFileNameWithoutExtension(file).Split(',');
                var snapshotVersion = new Version(fragments[0]);
                
                var yy = Int32.Parse(fragments[1].Substring(0, 4));
                var MM = Int32.Parse(fragments[1].Substring(4, 2));
                var dd = Int32.Parse(fragments[1].Substring(6, 2));
                var hh = Int32.Parse(fragments[1].Substring(8, 2));
                var mm = Int32.Parse(fragments[1].Substring(10, 2));
                var ss = Int32.Parse(fragments[1].Substring(12, 2));

                var timestamp = new DateTime(yy, MM, dd, hh, mm, ss);

                var snapshot = new DataSnapshot(snapshotVersion, timestamp);
                
                if (snapshotVersion < purgeVersion)
                {
                    File.Delete(snapshot.LocalAddress);
                }
                else
                {
                    mSnapshots.Add(snapshot);
                }
            }
            catch {
                // Failed to parse file name
            }
        }

        mSnapshotsPopulated = true;
        if (mOnSnapshotsPopulated != null)
            mOnSnapshotsPopulated();
        // Handlers run once; later subscribers wait for the next population or, if it is already
        // done, run immediately.
        mOnSnapshotsPopulated = null;
    }

    public void MigrateSnapshots()
    {
        // Runs only on Android devices.
        if (Application.platform != RuntimePlatform.Android || Application.isEditor)
            return;

        var versionFile = AndroidHelpers.GlobalPicturesPath.Replace("Pictures", "Download");
        // The marker sits in the parent of the folder got by swapping Pictures for Download in the
        // pictures path; its presence means migration already happened.
        versionFile = Path.Combine(Path.GetDirectoryName(versionFile), ".mc");
        try
        {
            if (File.Exists(versionFile))
                return;
        }
        catch (Exception e)
        {
            // A failure to check the marker is logged and migration goes ahead.
            Log.e("[DataStore] Exception while checking migrate: " + e);
        }

        try
        {
            if (!Directory.Exists(SavePath))
                Directory.CreateDirectory(SavePath);

            var oldLocation = Path.Combine(Application.persistentDataPath, "DataStore");

            // A device that never had the old folder has nothing to move.
            var oldFiles = Directory.Exists(oldLocation) ? Directory.GetFiles(oldLocation, "*.data") : new string[0];
            foreach (var file in oldFiles)
            {
                var destination = Path.Combine(SavePath, Path.GetFileName(file));
                // A file already at the destination is replaced by the old file of the same name.
                if (File.Exists(destination))
                    File.Delete(destination);
                File.Move(file, destination);
            }

            // The marker is written only after every file has moved, so a failure part way leaves
            // it out and the move is retried on the next call.
            File.Create(versionFile).Close();
        }
        catch (Exception e)
        {
            Log.e("[DataStore] Exception while migrating: " + e);
        }
    }


    private List<IDataClient> mFailedValidators = new List<IDataClient>();
    public IDataClient[] FailedValidators
    {
        get { return mFailedValidators.ToArray(); }
    }

    /// <summary>
    /// Call only after Load and before first Save. Validates ALL loaded node.
    /// </summary>
    public bool ValidateData()
    {
        // Uses the data tree from the last Load. After a Save, that tree is the freshly saved one.
        // Each call reports only its own failures.
        mFailedValidators.Clear();
        // Requires a prior Load or Save; the Version entry is read back as a string.
        Version loadedVersion = new Version((string)mLastLoadedData[VERSION]);
        var clientsData = mLastLoadedData[ROOT] as Dictionary<string, object>;
        foreach (var client in Nodes)
        {
            // Nodes that are not validators are skipped; a validator with no entry in the tree
            // counts as failed.
            if (!client.IsValidatorToo)
                continue;
            if (!clientsData.ContainsKey(client.Name))
            {
                mFailedValidators.Add(client.Client);
                continue;
            }
            if (!client.Validator.Validate(loadedVersion, clientsData[client.Name] as Dictionary<string, object>))
            {
                mFailedValidators.Add(client.Client);
            }
        }
        return mFailedValidators.Count == 0;
    }

    public void Load(DataSnapshot snapshot, bool startupAfterLoad)
    {
        try
        {
            // A null snapshot throws here too and so lands in the fallback.
            mLastLoadedData = JSONConvert.ToDictionary(snapshot.Contents);
        }
        catch(Exception e)
        {
            if (snapshot != null)
                Log.ef("[DataStore] Load failed from {0} with exception {1}", snapshot.LocalAddress, e);
            // Falls back to an empty tree at version 0.0, so every client gets defaults below.
            mLastLoadedData = InitializeDataNode(new System.Version(0, 0));
        }
        var loadedVersion = new Version((string)mLastLoadedData[VERSION]);

        var clientsData = mLastLoadedData[ROOT] as Dictionary<String, object>;

        // This is done in case someone calls load more than once (well, it's kinda intended actually)
        // This makes sure all default values are loaded
        var loadedClients = new HashSet<string>();
            
        foreach (var entry in clientsData)
        {
            try
            {
                var clientData = entry.Value as Dictionary<string, object>;
                if (clientData == null)
                    throw new Exception("Empty data for key " + entry.Key);

                // Entries are matched to nodes by GameObject name; an entry without a node is
                // logged and skipped.
                var client = Nodes.FirstOrDefault(node => node.Name == entry.Key);
                if (client == null)
                {
                    Log.ef("[DataStore] A data client with name {0} does not exist in cache", entry.Key);
                    continue;
                }

                // A client that throws while loading is logged and left out of loadedClients, so
                // it gets LoadDefaults below.
                client.Client.LoadData(loadedVersion, clientData);
                loadedClients.Add(entry.Key);
            }
            catch (Exception e)
            {
                Log.ef("[DataStore] Exception while loading data client {0}\n{1}", entry.Key, e);
            }
        }

        foreach (var client in Nodes)
        {
            if (loadedClients.Contains(client.Name))
                continue;

            // An empty Root, as after a failed parse, loads defaults without logging each client.
            if(clientsData.Count > 0)
                Log.df("[DataStore] No data for client {0}. Loading its default values instead", client.Name);
            client.Client.LoadDefaults();
        }

        // Startup runs only after every client holds data or defaults; for example,
        // DailyGiftManager.Startup reads the loaded claim day. One client's exception does not
        // stop the rest.
        if (startupAfterLoad)
        {
            foreach (var client in Clients)
            {
                try
                {
                    client.Startup();
                }
                catch (Exception e)
                {
                    Log.ef("[DataStore] Client {0} had exception while startin up: {1}", client, e);
                }
            }
        }
    }

    public delegate void SaveCallback(DataSnapshot snapshot);

    public static string SavePath
    {
        get
        {
            // On an Android device saves live under internal storage; elsewhere under
            // persistentDataPath.
            if (Application.platform == RuntimePlatform.Android && !Application.isEditor)
                return Path.Combine(AndroidHelpers.InternalStoragePath, "DataStore");
            return Path.Combine(Application.persistentDataPath, "DataStore");
        }
    }

    public event SaveCallback OnSaved;

    public void Save()
    {
        // After ShutDown, saving does nothing.
        if (mShutDown)
            return;

        // The tree is stamped with the running app version, which the snapshot name also takes.
        var dataTree = InitializeDataNode(new System.Version(Application.version));

        var clientsData = dataTree[ROOT] as Dictionary<string, object>;

        foreach (var entry in Nodes)
        {
            try
            {
                var clientData = new Dictionary<string, object>();
                entry.Client.SaveData(ref clientData);

                clientsData[entry.Name] = clientData;
            }
            catch (Exception exception)
            {
                // A client that throws keeps its subtree from the last loaded tree, if any; this
                // needs Load to have run.
                var previousData = mLastLoadedData[ROOT] as Dictionary<string, object>;
                if (previousData.ContainsKey(entry.Name))
                {
                    clientsData[entry.Name] = previousData[entry.Name];
                    Log.ef("[DataStore] Exception while saving data for client {0}. Reverting to last loaded data.\n{1}", entry.Name, exception);
                }
                else
                {
                    Log.ef("[DataStore] Exception while saving data for client {0}. There is no previous data to revert to.\n{1}", entry.Name, exception);
                }
            }
        }

        // Replaced before writing, so even if the file write fails, the next Save and ValidateData
        // see this tree.
        mLastLoadedData = dataTree;

        // Write data to file after serializing
        DataSnapshot snapshot;
        try
        {
            var now = DateTime.Now;

            snapshot = new DataSnapshot(new Version(Application.version), now, JSONConvert.ToJson(mLastLoadedData, true));
            // If writing fails, the error is logged and OnSaved is not raised.
            snapshot.SaveLocal();
        }
        catch (Exception ex)
        {
            Log.e("[DataStore] Exception while writing contents to file: " + ex);
            return;
        }

        if (OnSaved != null)
            OnSaved(snapshot);
    }

    private Dictionary<string, object> InitializeDataNode( Version version )
    {
        // Load, Save and ValidateData all rely on this shape: Version as a string and Root as a
        // dictionary.
        return new Dictionary<string, object>
            {
                {VERSION, version.ToString()},
                {ROOT, new Dictionary<String, object>()}
            };
    }

    private bool mShutDown;
    public void ShutDown()
    {
        mShutDown = true;

        // Purge deletes every snapshot on disk, and the flag set just before keeps later Saves
        // from writing new ones.
        Purge();
    }

    public static void Purge(bool log = true)
    {
        // Removes the whole folder with its contents and recreates it empty.
        Directory.Delete(SavePath, true);
        Directory.CreateDirectory(SavePath);
        if (log)
            Log.d("[DataStore] offline player data purged");
    }

    public delegate void SnapshotPopulatedCallback();
    private event SnapshotPopulatedCallback mOnSnapshotsPopulated; 
}
