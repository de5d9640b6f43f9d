/*
 * Wallet history window that rebuilds its Contect list from braleTecWalletData.myWalleData() on
 * every show, one walletDataItem per record.
 */
using System.Collections.Generic;
using UnityEngine;

public class walletDataWindow : BaseUI
{

    public Transform Contect;
    public void UpdateData()
    {
        // Rows are pooled: existing children are refilled and shown, and extra rows come from
        // Prefab/ItemPrefab/walletDataItem. For example, 2 rows and 4 records adds 2.
        int myItemNum = Contect.childCount;
        List<walletData> dataInfor = braleTecWalletData.myWalleData();
        int dataItemNum = dataInfor.Count;
        for (int i = 0; i < dataItemNum; i++)
        {
            if (i < myItemNum)
            {
                Contect.GetChild(i).GetComponent<walletDataItem>().setWalletData(dataInfor[i]);
                Contect.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                GameObject go = Instantiate(Resources.Load("Prefab/ItemPrefab/" + "walletDataItem"), Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.SetParent(Contect);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.GetComponent<walletDataItem>().setWalletData(dataInfor[i]);
            }
        }

        // Children beyond the record count are hidden, not destroyed, so a longer list later
        // reuses them.
        for (int j = dataItemNum; j < myItemNum; j++)
        {
            Contect.GetChild(j).gameObject.SetActive(false);
        }

    }

    protected override void OnShow(object[] param)
    {
        UpdateData();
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

}
