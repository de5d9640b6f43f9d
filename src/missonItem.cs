/*
 * One row in the mission list. SwitchData copies a MissonData into the labels and chooses which of
 * the lock, claim and completed buttons shows. PassMisson lets a satisfied row close the mission
 * window and open GetCost to pay out the mission's num.
 */
using UnityEngine;
using UnityEngine.UI;

public class missonItem : MonoBehaviour
{

    public Image ItemBG;
    public Text cashNum;
    public Text lbMissonTitle;
    public Text lbMisssonNum;
    public GameObject btnComplete;
    public GameObject btnPass;
    public GameObject btnGo;
    public GameObject btnLock;

    bool isComplete;
    bool isSatisfy;
    private string missonName;
    private int addScore;

    // Start is called before the first frame update
    void Start()
    {
        btnGo.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SwitchData(MissonData data)
    {
        isComplete = (data.pass == 1) ? true : false;
        isSatisfy = (data.nowTime >= data.maxTime) ? true : false;
        // Even ids show the background, giving alternating row shading.
        ItemBG.gameObject.SetActive((data.id % 2 == 0) ? true : false);
        missonName = data.name;
        addScore = data.num;
        cashNum.text = "" + addScore;
        lbMissonTitle.text = data.name;
        lbMisssonNum.text = "(" + data.nowTime + "/" + data.maxTime + ")";

        //显示位移空格
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // Adds four spaces per title character plus one before the count; a 3-character title
        // gives 13 spaces, shifting the count clear of the title text.
        sb.Append(' ', missonName.Length * 4 + 1);
        if (isSatisfy)
        {
            // Progress is capped for display: nowTime 7 with maxTime 5 shows (5/5).
            lbMisssonNum.text = sb + "(" + data.maxTime + "/" + data.maxTime + ")";
        }
        else
        {
            lbMisssonNum.text = sb + "(" + data.nowTime + "/" + data.maxTime + ")";
        }


        btnComplete.SetActive(isComplete);
        btnLock.SetActive(!isComplete && !isSatisfy);
        btnPass.SetActive(!isComplete && isSatisfy);
    }

    public void PassMisson()
    {
        if (!isSatisfy)
        {
            return;
        }

        UIMgr.ins.HideUI(GameUIType.Misson);

        btnComplete.SetActive(true);
        btnGo.SetActive(false);
        btnPass.SetActive(false);



        UIMgr.ins.ShowUI(GameUIType.GetCost, new object[] { addScore, CostType.misson, missonName });

    }

    public void GotoComplete()
    {
        UIMgr.ins.HideUI(GameUIType.Misson);
    }

}
