/*
 * Fills the Contect list when shown, reusing existing child items and instantiating the
 * WalletDataItem prefab for any extra rows, then deactivating the leftovers.
 */
using UnityEngine;
using UnityEngine.UI;

public class DividentsWindow : BaseUI {

    public Text lbVideoTimes;
    public Text lbDividentsNum;
    public Image progressBar;
    public Text progressBarNum;
    public Transform Contect;


    protected override void OnShow(params object[] param)
    {
        switchData();

    }

    protected override void OnHide()
    {

    }

    protected override void OnInit()
    {

    }

    protected override void OnAwake()
    {

    }

    protected override void OnDestroy()
    {

    }

    void switchData() {
        int curChildCount = Contect.childCount;
        // With this count at zero the first loop does not run and the second hides every existing
        // child.
        int needShowChildCount = 0;

        for (int i = 0; i < needShowChildCount; i++)
        {
            if (i < curChildCount)
            {
                // Existing children are refreshed before they are reactivated.
                Contect.GetChild(i).GetComponent<CashOutItem>().SwitchData();
                Contect.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                GameObject obj = Instantiate(Resources.Load("Prefabs/WalletDataItem")
                    , Vector3.zero, Quaternion.identity) as GameObject;
                // Local position and scale are reset after parenting so the new item sits at the
                // container origin at unit scale.
                obj.transform.SetParent(Contect);
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.GetComponent<CashOutItem>().SwitchData();
            }
        }
        for (int i = needShowChildCount; i < curChildCount; i++)
        {
            Contect.GetChild(i).gameObject.SetActive(false);
        }
    }

    public void WatchVideo()
    {
    }

    public void CashOut()
    {
    }

    public void openNameList()
    {
    }
}
