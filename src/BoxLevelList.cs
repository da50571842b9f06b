/*
 * Pages through unlocked levels, levelPerPage at a time, by rebuilding listLevel from its first
 * child. Each item's ButtonLevel sends PlayGame back here with its level number. CallStart opens
 * on the last page, where the newest level sits, and the page buttons wrap around at both ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxLevelList : MonoBehaviour
{
    public int levelPerPage = 9;
    public GameObject listLevel;
    public Text textPage;

    private int indexPage = 1;
    private int totalPage = 1;

    public void CallStart()
    {
        // For example, 20 levels at 9 per page: 20/9 = 2.22, which rounds up to 3 pages.
        totalPage = Mathf.CeilToInt((float)Modules.levelUnlocked / levelPerPage);
        indexPage = totalPage;
        textPage.text = indexPage.ToString();
        UpdateLevelInPage();
    }

    private void UpdateLevelInPage()
    {
        int levelInPage = levelPerPage;
        if(indexPage == totalPage)
        {
            // The last page holds the remainder: 20 % 9 = 2 items. A remainder of 0, as with 18,
            // means a full page.
            levelInPage = Modules.levelUnlocked % levelPerPage;
        }
        if (levelInPage == 0)
        {
            levelInPage = levelPerPage;
        }
        for (int i = 1; i < listLevel.transform.childCount; i++)
        {
            Destroy(listLevel.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < levelInPage; i++)
        {
            GameObject itemLevel = listLevel.transform.GetChild(0).gameObject;

            if (i > 0) //first already has
            {
                itemLevel = Instantiate(listLevel.transform.GetChild(0).gameObject, listLevel.transform);
            }
            // For example, page 3 with i = 1 gives 2*9 + 2 = 20.
            int lv = (indexPage-1) * levelPerPage + (i + 1);
            itemLevel.GetComponent<ButtonLevel>().level = lv;
            itemLevel.GetComponent<ButtonLevel>().objSend = this.gameObject;
            itemLevel.transform.GetChild(1).GetComponent<Text>().text = lv.ToString();
        }
    }

    public void ButNextPage()
    {
        indexPage++;
        if(indexPage > totalPage)
        {
            indexPage = 1;
        }
        textPage.text = indexPage.ToString();
        UpdateLevelInPage();
    }

    public void ButBackPage()
    {
        indexPage--;
        if(indexPage < 1)
        {
            indexPage = totalPage;
        }
        textPage.text = indexPage.ToString();
        UpdateLevelInPage();
    }

    public void ButClose()
    {
        transform.GetComponent<Animator>().Play("BoxHide");
    }

    public void PlayGame(int level)
    {
        ButClose();
        Modules.levelSelected = level;
        Modules.gameManager.ButResetClick();
        Modules.gameManager.SetPlayScene();
        Modules.indexScene = 1;
    }
}
