/*
 * On click, a hero list item sends its idHero to UpdateSelected on objSend through SendMessage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonHero : MonoBehaviour
{
    [HideInInspector]
    public int idHero;
    [HideInInspector]
    public GameObject objSend;

    public void ButHeroClick()
    {
        objSend.SendMessage("UpdateSelected", idHero);
    }
    
}
