/*
 * Runs the hero store panel. CallStart rebuilds the hero list from Modules.listCharacters by
 * reusing the list's first child and cloning it once for each further character. It then borders
 * the current hero and previews it. Each item's ButtonHero sends UpdateSelected back to this
 * object, which swaps the preview model and puts the cost button into one of three modes kept in
 * typeButtonCost. ButBuy and Unlock act on that mode and on idSelectNow and costSelectNow, so
 * UpdateSelected must run before either of them.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxHeroStore : MonoBehaviour
{
    /// <summary>
    /// Its child 0 is the item template: it is kept and reused, and every later child is rebuilt by
    /// CallStart.
    /// </summary>
    public GameObject listHeros;
    public GameObject containShow;
    public GameObject buttonCost;
    public GameObject Msg;
    /// <summary>
    /// Applied to child 1 of each list item: borderSelected for the committed hero, borderNormal
    /// for every other item.
    /// </summary>
    public Color borderNormal;
    public Color borderSelected;

    /// <summary>
    /// Only one preview exists at a time, because UpdateSelected destroys the old instance before
    /// it creates the next.
    /// </summary>
    private GameObject modelShowing;
    private int typeButtonCost; //0 select, 1 unlock, 2 buy
    /// <summary>
    /// Both are set by UpdateSelected and read later by ButBuy and Unlock.
    /// </summary>
    private int idSelectNow;
    private int costSelectNow;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void CallStart()
    {
        // Starts at 1 so the template at index 0 survives. Destroy is deferred to the end of the
        // frame, so the old items stay in the hierarchy while the new ones are added.
        for (int i = 1; i < listHeros.transform.childCount; i++)
        {
            Destroy(listHeros.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < Modules.listCharacters.Count; i++)
        {
            int charId = Modules.listCharacters[i].GetComponent<Characters>().id;
            GameObject itemHero = listHeros.transform.GetChild(0).gameObject;
            // Item 0 serves the first character. For example, 4 characters give 3 clones and 4
            // items in all.
            if (i > 0) //first already has
            {
                itemHero = Instantiate(listHeros.transform.GetChild(0).gameObject, listHeros.transform);
            }
            itemHero.GetComponent<ButtonHero>().idHero = charId;
            // Gives the button the target for its SendMessage call to UpdateSelected.
            itemHero.GetComponent<ButtonHero>().objSend = this.gameObject;
            itemHero.transform.GetChild(0).GetComponent<Image>().sprite = Modules.listCharacters[i].GetComponent<Characters>().icon;
            //is selected?
            itemHero.transform.GetChild(2).gameObject.SetActive(false);
        }
        UpdateBorderSelect();
        // The preview opens on the hero that is already committed.
        UpdateSelected(Modules.idHeroSelect);
    }

    public void UpdateBorderSelect()
    {
        for (int i = 0; i < listHeros.transform.childCount; i++)
        {
            ButtonHero bH = listHeros.transform.GetChild(i).GetComponent<ButtonHero>();
            // Compares against Modules.idHeroSelect, the committed choice, not idSelectNow, so
            // browsing alone never moves the border.
            if (bH.idHero == Modules.idHeroSelect)
            {
                //selected
                bH.transform.GetChild(1).GetComponent<Image>().color = borderSelected;
            }
            else
            {
                //normal
                bH.transform.GetChild(1).GetComponent<Image>().color = borderNormal;
            }
        }
    }

    public void UpdateSelected(int idSelected)
    {
        idSelectNow = idSelected;
        if (modelShowing != null)
        {
            Destroy(modelShowing);
        }
        for (int i = 0; i < Modules.listCharacters.Count; i++)
        {
          
            if (Modules.listCharacters[i].GetComponent<Characters>().id == idSelectNow)
            {
                costSelectNow = Modules.listCharacters[i].GetComponent<Characters>().cost;
                modelShowing = Instantiate(Modules.listCharacters[i].GetComponent<Characters>().model, containShow.transform);
                // The committed hero gets mode 0, which shows only child 0 with the select label.
                if (idSelectNow == Modules.idHeroSelect)
                {
                    typeButtonCost = 0;
                    buttonCost.transform.GetChild(0).gameObject.SetActive(true);
                    buttonCost.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "选择";
                    buttonCost.transform.GetChild(1).gameObject.SetActive(false);
                    buttonCost.transform.GetChild(2).gameObject.SetActive(false);
                }
                else
                {
                    print(idSelected);
                    // An id already in listHeroUnlock that is not selected gets mode 1. ButBuy
                    // turns that mode into a selection without any coin check.
                    if (Modules.listHeroUnlock.Contains(idSelectNow))
                    {
                        typeButtonCost = 1;
                        buttonCost.transform.GetChild(0).gameObject.SetActive(true);
                        buttonCost.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "解锁";
                        buttonCost.transform.GetChild(1).gameObject.SetActive(false);
                        buttonCost.transform.GetChild(2).gameObject.SetActive(false);
                    }
                    else
                    {
                        // Mode 2 shows only child 1, with the character's cost as its text.
                        typeButtonCost = 2;
                        buttonCost.transform.GetChild(1).gameObject.SetActive(true);
                        buttonCost.transform.GetChild(1).GetChild(0).GetComponent<Text>().text = "" +
                        Modules.listCharacters[i].GetComponent<Characters>().cost;
                        buttonCost.transform.GetChild(0).gameObject.SetActive(false);
                        buttonCost.transform.GetChild(2).gameObject.SetActive(false);
                    }
                }
                // Stops at the first matching id. If no entry matches, the old model is still
                // destroyed, and the mode and cost keep their earlier values.
                break;
            }

        }
    }

    public void ButClose()
    {
        transform.GetComponent<Animator>().Play("BoxHide");
    }

    public void Unlock() //free unlock
    {
        Modules.listHeroUnlock.Add(idSelectNow);
        typeButtonCost = 0;
        buttonCost.transform.GetChild(0).gameObject.SetActive(true);
        buttonCost.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "选择";
        buttonCost.transform.GetChild(1).gameObject.SetActive(false);
        buttonCost.transform.GetChild(2).gameObject.SetActive(false);

        //select
        Modules.idHeroSelect = idSelectNow;
        // Saves only after idHeroSelect has been changed; UpdateBorderSelect then repaints from
        // that new value.
        Modules.SaveCharacter();
        UpdateBorderSelect();
        Modules.gameManager.PlayAudioUnlock();
        Modules.gameManager.PlayUnlockParticle();
    }

    public void ButBuy()
    {
        // Mode 1 selects the previewed hero with no coin check.
        if (typeButtonCost == 1) //unlock
        {
            typeButtonCost = 0;
            buttonCost.transform.GetChild(0).gameObject.SetActive(true);
            buttonCost.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "选择";
            buttonCost.transform.GetChild(1).gameObject.SetActive(false);

            //select
            Modules.idHeroSelect = idSelectNow;
            Modules.SaveCharacter();
            UpdateBorderSelect();
        }
        else if(typeButtonCost == 2) //buy
        {
            // For example, with 800 coins and a cost of 1000, this opens the coin store and
            // changes nothing else.
            if (Modules.playerCoin < costSelectNow)
            {
                //not have enough coin
                Modules.gameManager.ButCoinStore();
            }
            else
            {
                // Passes costSelectNow to UpdatePlayerCoin before the id is added to the unlock
                // list and selected.
                Modules.UpdatePlayerCoin(costSelectNow, true, false);
                Modules.listHeroUnlock.Add(idSelectNow);
                typeButtonCost = 0;
                buttonCost.transform.GetChild(0).gameObject.SetActive(true);
                buttonCost.transform.GetChild(0).GetChild(0).GetComponent<Text>().text = "选择";
                buttonCost.transform.GetChild(1).gameObject.SetActive(false);

                //select
                Modules.idHeroSelect = idSelectNow;
                Modules.SaveCharacter();
                UpdateBorderSelect();
                Modules.gameManager.PlayAudioUnlock();
                Modules.gameManager.PlayUnlockParticle();
            }
        }
    }
}
