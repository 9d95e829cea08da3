/*
 * Links an inspector GameObject to its data client component, which DataStore saves and loads
 * under the GameObject's name.
 */
using System;
using UnityEngine;

[Serializable]
public class DataClientInfo
{
    public GameObject GameObject;

    public IDataClient Client
    {
        get
        {
            // Fetched once and cached; the same component also serves as the validator when it
            // implements IDataValidator.
            if (mClient == null)
            {
                mClient = GameObject.GetComponent<IDataClient>();
                this.mValidator = mClient as IDataValidator;
            }
            return mClient;
        }
    }
    public IDataValidator Validator
    {
        get
        {
            // Reading Client fills the cache, so mValidator is set before it is returned.
            if (Client == null)
                return null;
            return this.mValidator;
        }
    }
    public bool IsValidatorToo {get{ return Validator != null; }}
    public string Name {get{return GameObject.name; }}
    private IDataClient mClient;
    private IDataValidator mValidator;

}
