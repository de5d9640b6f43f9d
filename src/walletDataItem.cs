using UnityEngine;
using UnityEngine.UI;

public class walletDataItem : MonoBehaviour
{
    public GameObject ItemBG;
    public Text lbType;
    public Text lbCash;
    public Text lbDataTime;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void setWalletData(walletData itemData)
    {

        ItemBG.SetActive((itemData.id % 2 == 1) ? true : false);
        lbType.text = itemData.type;
        lbDataTime.text = itemData.DataTime;
        if (itemData.cashNum < 0)
        {
            lbCash.text = "" + itemData.cashNum;
        }
        else
        {
            lbCash.text = "+" + itemData.cashNum;
        }

    }

}
