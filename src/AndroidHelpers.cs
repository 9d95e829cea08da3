/*
 * Lazily creates and caches the JNI handles for the Unity player activity and a Java file-service
 * class, and exposes file paths and a file move through them. Each property makes its Java call
 * only on first access and reuses the cached result after that; nothing ever resets the caches.
 * The two path properties and MoveToExternalStorage all pass the current activity to the file
 * service, so they depend on UnityActivity resolving first.
 */
using UnityEngine;

public static class AndroidHelpers
{
    #region Properties
    
    private static AndroidJavaObject mUnityActivity = null;
    public static AndroidJavaObject UnityActivity
    {
        get
        {
            // The current activity is read once from the UnityPlayer class's static field; later
            // calls reuse that same handle.
            if(mUnityActivity == null)
            {
                var playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                mUnityActivity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
            }
            
            return mUnityActivity;
        }
    }

    private static AndroidJavaClass mFileService;
    public static AndroidJavaClass FileService
    {
        get
        {
            if(mFileService == null)
            {
                mFileService = new AndroidJavaClass("com.brirevan.gameservices.FilesService");
            }

            return mFileService;
        }
    }

    private static string mInternalStoragePath;
    public static string InternalStoragePath 
    {
        get 
        {
            // The cache is tested against null, so a null string returned from Java is not cached
            // and the Java call is made again on the next access.
            if(mInternalStoragePath == null)
            {
                mInternalStoragePath = FileService.CallStatic<string>("getInternalStorageDirectory", UnityActivity);
            }
            return mInternalStoragePath;
        }
    }
    
    private static string mGlobalPicturesPath;
    public static string GlobalPicturesPath 
    {
        get 
        {
            if(mGlobalPicturesPath == null)
            {
                // The application's product name is passed to the Java side together with the
                // activity.
                mGlobalPicturesPath = FileService.CallStatic<string>("getPicturesFolder", UnityActivity, Application.productName);
            }

            return mGlobalPicturesPath;
        }
    }

    #endregion Properties

    /// <summary>
    /// The file must reside within the Android's Assets folder.
    /// </summary>
    /// <param name="inputFileName">The Assets file name.</param>
    /// <param name="outputFileName">The new external storage file name.</param>
    public static bool MoveToExternalStorage(string inputFileName, string outputFileName)
    {
        // Returns the boolean result of the Java moveToExternalStorage call; no work is done on
        // the C# side.
        return FileService.CallStatic<bool>("moveToExternalStorage", UnityActivity, inputFileName, outputFileName);
    }
}
