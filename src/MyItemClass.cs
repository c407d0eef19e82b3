using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

/// <summary>
/// Unlocks once its lockItems are completed: all of them, or any one of them when Any is set.
/// </summary>
public class ILockable : DBItem, ICompletable
{
    [SerializeField]
    bool _isCompleted;

    /// <summary>
    /// Item must be completed to unlock this item
    /// </summary>
    [SerializeField]
    ILockable[] lockItems;

    [SerializeField]
    bool Any;

    /// <summary>
    /// Returns a Value indecating whether or not this item is locked. This property will be true most of the time.
    /// </summary>
    /// <value><c>true</c> if this instance is locked; otherwise, <c>false</c>.</value>
    public bool isLocked
    {
        get { return !isUnlocked; }
    }

    /// <summary>
    /// Returns a Value indecating whether or not this item is unlocked.This property will be false most of the time.
    /// </summary>
    /// <value><c>true</c> if this instance is unlocked; otherwise, <c>false</c>.</value>
    public bool isUnlocked
    {
        get
        {
            // An empty list means the item is always unlocked.
            if (lockItems.Length==0){
                return true;
            }
            if (!Any){
                return lockItems.All(l=>l.IsCompleted());
            }
            return lockItems.Any(l=>l.IsCompleted());
        }
    }


    #region ICompletable Implementation

    public static event Action<ILockable> OnCompleteEvent;

    public virtual void OnComplete()
    {

    }

    public virtual void OnStateRestoredFromSave(){
        
    }
    /// <summary>
    /// Clears the flag only. No event or hook runs.
    /// </summary>
    public void ResetCopmletionState()
    {
        _isCompleted = false;
    }

    /// <summary>
    /// Marks the item completed through OnStateRestoredFromSave only. Loading a save therefore does
    /// not replay OnCompleteEvent or OnComplete.
    /// </summary>
    public void RestoreStateFromProfile()
    {
        _isCompleted = true;
        OnStateRestoredFromSave();
    }

    /// <summary>
    /// The flag is set before the event and the hook run, so listeners already see IsCompleted as
    /// true.
    /// </summary>
    public void Complete()
    {
        _isCompleted = true;
        if (OnCompleteEvent!=null)
            OnCompleteEvent(this);
        OnComplete();
    }

    public bool IsCompleted()
    {
        return _isCompleted;
    }
    #endregion

}

public class MyItemClass<T> where T : ScriptableObject
{
    public MyItemClass()
    {

    }
}
