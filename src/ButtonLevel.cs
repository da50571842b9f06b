/*
 * On click, a level list item sends its level to PlayGame on objSend through SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLevel : MonoBehaviour
{
    [HideInInspector]
    public int level;
    [HideInInspector]
    public GameObject objSend;

    public void ButLevelClick()
    {
        objSend.SendMessage("PlayGame", level);
    }
    
}
