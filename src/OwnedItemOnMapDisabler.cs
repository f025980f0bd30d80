using UnityEngine;

/// <summary>
/// At Start, if any item of Category is already owned, deactivates Target, or this object itself
/// when Target is unset.
/// </summary>
class OwnedItemOnMapDisabler : MonoBehaviour {
    public ItemManager.Categories Category;
    public GameObject Target;

    void Start()
    {
        if (ItemManager.IsAnyItemOwned(Category))
        {
            if (Target != null)
            {
                Target.SetActiveRecursively(false);
            }
            else
            {
                gameObject.SetActiveRecursively(false);
            }
        }
    }
}
