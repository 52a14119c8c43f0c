/*
 * Fills one phone page with components from a PageItemsObj. Assigning PageItems compares a hash of
 * the page name and item prefabs with the last one applied. On a change, it destroys the old
 * components and instantiates each item's prefab under this transform. Every prefab needs an
 * IPhonePageOwnedComp, whose Params get the item's extra parameters plus any listed shared entries
 * before OnInit runs.
 */
using TMPro;
using UnityEngine;

public class PPageItemManager : MonoBehaviour
{
    /// <summary>
    /// 0 stands for no data, so assigning null while nothing is applied does nothing.
    /// </summary>
    int appliedItemHash = 0;
    PageItemsObj pageItems;
    public PageItemsObj PageItems
    {
        get => pageItems;
        set
        {
            // Generate the current hash of the new PageItems object
            int newHash = value != null ? GetPageItemsHash(value) : 0;

            // Only proceed if it's a different dataset
            if (appliedItemHash != newHash)
            {
                appliedItemHash = newHash;
                pageItems = value;

                // Clear existing UI components
                DestroyOldComps();

                if (pageItems == null) return;

                // Re-instantiate all prefabs
                foreach (var ownerItem in pageItems.itemList)
                {
                    var compGO = Instantiate(ownerItem.prefab, transform);
                    IPhonePageOwnedComp comp = compGO.GetComponent<IPhonePageOwnedComp>();
                    comp.Params = ownerItem.extraComponentParams;
                    if (ownerItem.sharedComponentParams != null && PageItems.availableSharedData != null)
                    {
                        foreach (var compParamKey in ownerItem.sharedComponentParams)
                        {
                            comp.Params[compParamKey] = PageItems.availableSharedData[compParamKey];
                        }
                    }
                    comp.OnInit();
                }
            }
        }
    }
    public void DestroySelf(bool AutoDestroyChildren = true)
    {
        if (AutoDestroyChildren)
        {
            for (int i = transform.childCount - 1; i >= 0; i--)
            {
                Destroy(transform.GetChild(i).gameObject);
            }
        }
        Destroy(gameObject);
    }
    void DestroyOldComps()
    {
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            if (transform.GetChild(i).TryGetComponent<IPhonePageOwnedComp>(out var comp))
            {
                // Only children that carry an IPhonePageOwnedComp lose their ComponentInstance.
                // Destroy takes effect at the end of the frame, so the new components sit beside
                // the old ones until then.
                Destroy(comp.ComponentInstance);
            }
        }
    }
    int GetPageItemsHash(PageItemsObj obj)
    {
        if (obj == null) return 0;

        // The same name and the same prefabs in the same order give the same hash, so a change to
        // parameters alone does not rebuild the page; unchecked lets the multiplication wrap
        // instead of throwing.
        unchecked
        {
            int hash = 17;
            hash = hash * 31 + (obj.name?.GetHashCode() ?? 0);

            if (obj.itemList != null)
            {
                foreach (var ownerItem in obj.itemList)
                {
                    hash = hash * 31 + (ownerItem.prefab?.GetHashCode() ?? 0);
                }
            }

            return hash;
        }
    }
}
