/*
 * Base for config assets that are filled from string rows. resetData wraps reset in the isCreate
 * flag, and OnEnable rebuilds the lookup dictionary only after a resetData call has finished on
 * this instance.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AbstractConfig : ScriptableObject, IConfig
{
    private bool isCreate = true;

    public abstract void reset(List<List<string>> data);

    protected abstract void generalList();

    protected abstract void initDict();

    public virtual void OnEnable()
    {
        if (isCreate)
            return;
        initDict();
    }

    public void resetData(List<List<string>> data)
    {
        isCreate = true;
        reset(data);
        isCreate = false;
    }
}
