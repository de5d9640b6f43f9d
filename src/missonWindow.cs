/*
 * Mission list window that fills its Contect container from BraleTecMissonData.MissonList each
 * time it opens. It raises GMEventType.UpdateBottomBox when it closes.
 */
using System.Collections.Generic;
using UnityEngine;

public class missonWindow : BaseUI
{
    public Transform Contect;

    protected override void OnShow(object[] param)
    {
        UpdateData();
    }

    protected override void OnHide()
    {
        GameEventConter.Instance.ExecuteEvent(GMEventType.UpdateBottomBox);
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

    public void UpdateData()
    {
        // Rows are reused. With 3 children and 5 missions, rows 0-2 are refilled and two new rows
        // are made from Prefab/ItemPrefab/missonItem. With 5 children and 3 missions, the last two
        // are only hidden.
        int myItemNum = Contect.childCount;
        List<MissonData> dataInfor = BraleTecMissonData.MissonList;
        int dataItemNum = dataInfor.Count;
        for (int i = 0; i < dataItemNum; i++)
        {
            if (i < myItemNum)
            {
                Contect.GetChild(i).GetComponent<missonItem>().SwitchData(dataInfor[i]);
                Contect.GetChild(i).gameObject.SetActive(true);
            }
            else
            {
                GameObject go = Instantiate(Resources.Load("Prefab/ItemPrefab/" + "missonItem"), Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.SetParent(Contect);
                go.transform.localPosition = Vector3.zero;
                go.transform.localScale = Vector3.one;
                go.GetComponent<missonItem>().SwitchData(dataInfor[i]);
            }
        }

        for (int j = dataItemNum; j < myItemNum; j++)
        {
            Contect.GetChild(j).gameObject.SetActive(false);
        }
    }
}
