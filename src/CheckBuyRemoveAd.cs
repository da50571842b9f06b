/*
 * Hides this GameObject on the first frame the "RemoveAd" preference is nonzero.
 */
using UnityEngine;

public class CheckBuyRemoveAd : MonoBehaviour
{
    void Update()
    {
        if (PlayerPrefs.GetInt("RemoveAd", 0) != 0)
        {
            gameObject.SetActive(false);
        }
    }
}
