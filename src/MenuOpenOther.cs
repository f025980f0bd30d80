/*
 * Switches menu screens on click. It activates ToOpen, or, when GetCoinsBack is set and a return
 * name is stored under MenuOpenGetCoins.PrefsKey, reactivates the MenuHwBack object with that name
 * and clears the stored name. It then deactivates ToClose, or this object's root when ToClose is
 * unset.
 */
using UnityEngine;

[AddComponentMenu("qualaza/MenuOpenOther")]
public class MenuOpenOther : MonoBehaviour
{
    public GameObject ToOpen;
    public GameObject ToClose;
    public bool GetCoinsBack = false;
    
    MenuHwBack[] m_subMenus;
    
    void Start()
    {
        if(ToOpen == null)
        {
            Debug.LogError(gameObject.name + ": ToOpen is null");
        }
    }

    public void OnClick()
    {
        if(!enabled)
            return;
            
        string backObject = PlayerPrefs.GetString(MenuOpenGetCoins.PrefsKey, string.Empty);
                        
        if(GetCoinsBack && !string.IsNullOrEmpty(backObject))
        {
            // Resources.FindObjectsOfTypeAll also returns inactive objects, which the deactivated
            // return screen needs; the result is cached on first use.
            if(m_subMenus == null)
            {
                m_subMenus = (MenuHwBack[])Resources.FindObjectsOfTypeAll(typeof(MenuHwBack));
            }
            
            foreach(MenuHwBack sub in m_subMenus)
            {
                // The first MenuHwBack whose object bears the stored name is opened; if none
                // matches, nothing opens but the name is still cleared.
                if(sub.gameObject.name == backObject)
                {
                    sub.gameObject.active = true;
                    sub.gameObject.SetActiveRecursively(true);
                    break;
                }
            }
            
            PlayerPrefs.SetString(MenuOpenGetCoins.PrefsKey, string.Empty);
        }
        else
        {
            ToOpen.active = true;
            ToOpen.SetActiveRecursively(true);
        }

        if (ToClose != null)
            ToClose.SetActiveRecursively(false);
        else
            transform.root.gameObject.SetActiveRecursively(false);
    }

    void Update()
    {
    }        
}
