/*
 * Shows one cash-out option: Start writes cashOutAmount with a yuan suffix once, each frame the
 * lock overlay follows whether the Toggle is non-interactable, and Change only logs the object
 * name.
 */
using UnityEngine;
using UnityEngine.UI;

public class CashOutToggleItem : MonoBehaviour
{

    //职能 ==== 展示 ===
    public float cashOutAmount;//提现数量 

    public Toggle Item;
    public Text lbCash;

    public GameObject lockTips;

    // Start is called before the first frame update
    void Start()
    {
        lbCash.text = cashOutAmount + "元";
    }

    // Update is called once per frame
    void Update()
    {
        lockTips.SetActive(!Item.interactable); 
    }

    //切换 
    public void Change() {
        Debug.Log("changeName_" + name);
    }
}
