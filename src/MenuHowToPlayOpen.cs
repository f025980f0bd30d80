/*
 * On click, places and activates the Helpy panel, sets its closer to return to the buttons, and
 * suspends MenuHwBack's Escape handling.
 */
using UnityEngine;

public class MenuHowToPlayOpen : MonoBehaviour
{
    public GameObject Helpy;
    MenuHowtoplayClose m_helpyClose;
    void OnClick()
    {
        Helpy.transform.localPosition = new Vector3(0.0f, 0.0f, -210.0f);
        if (m_helpyClose == null)
        {
            // Looked up once and cached for later clicks.
            m_helpyClose = Helpy.GetComponent<MenuHowtoplayClose>();
        }
        m_helpyClose.BackToButtons = true;
        Helpy.active = true;
        MenuHwBack.On = false;
    }
}
