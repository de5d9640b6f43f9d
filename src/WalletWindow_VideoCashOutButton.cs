/*
 * A wallet button for one cash-out tier that shows the tier's amount, remaining uses, lock and
 * selected states, and passes taps to a callback with that tier's data. Init must run first
 * because it stores the callback and caches child objects; until then UpdateBtn does nothing.
 * Setting IsOn redraws the button through UpdateBtn. UpdateBtn reads the tier's array of count,
 * goods id, money and video, then rebuilds the data it will send.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WalletWindow_VideoCashOutButton : MonoBehaviour {

	public GameObject isLockBG;
	int btnID;
	Button myButton;


	CallBack<int, VideoCashOutData> _btncb;

	public float Cash = 999;
	int time=-1;
	GameObject isChooseBG;
	
	Transform cashBox;
	Text lbCash;
	Text CashOutTimeTips;
	VideoCashOutData thisData=new VideoCashOutData();

	bool isInit;
	bool isOn=false;
	public bool IsOn
	{
		get
		{
			return isOn;
		}
		set
		{
			isOn = value;
            ViewUpdateBtn();

		}
	}
	// Use this for initialization
	void Start () {


	}

	// Update is called once per frame
	void Update () {

	}

	public void Init(int id, CallBack<int, VideoCashOutData> cb)
	{
		
		_btncb = cb;
		// Index 0 becomes tier id 1, which is used for the lookup and in the callback.
		btnID = id + 1;
		myButton = transform.GetComponent<Button>();
		isLockBG = transform.Find("isLock").gameObject;
		isChooseBG = transform.Find("isChoose").gameObject;
		cashBox = transform.Find("textBox");
		lbCash = transform.Find("LbCash").GetComponent<Text>();
		CashOutTimeTips = transform.Find("TipBG/CashOutTimeTips").GetComponent<Text>();
		
		isInit = true;
	}


	public void OnChangeValue()
	{
		// The tap is refused only when the remaining count is positive and the previous tier is
		// not passed; time starts at -1, so this check does not block before the first refresh.
		if (!BraleTecCashDictiorData.isPass_PrevLevel(btnID)&&time>0)
		{
			CanvasNewsMgr.ins.showNews("先提现上一个档位");
			return;
		}

		if (_btncb != null)
		{
			_btncb(btnID,thisData);
		}
	}
	void ViewUpdateBtn()
	{
		{
			if (isOn)
			{
				UpdateBtn();
			}
			else
			{
				UpdateBtn();
			}

		}
	}

    public object[] UpdateLocalData()
    {
       return BraleTecCashDictiorData.GetCashOutLevel(btnID);
    }
	public void UpdateBtn()
	{
		if (!isInit)
			return;

		isChooseBG.SetActive(isOn);

        object[] _data = UpdateLocalData();

        time = int.Parse( _data[0].ToString());
		// A negative count is shown as unlimited, and the data is built from the public Cash
		// field, so 1.5 becomes money 150.
		if (time < 0)
		{
			CashOutTimeTips.text = "不限次数";


			thisData = new VideoCashOutData();
			thisData.goods_id = -1;
            thisData.money	= (int)Math.Round(Cash * 100);
			thisData.video = -1;
			isLockBG.SetActive(false);
		}
		else
		{
            CashOutTimeTips.text = "剩余" + time + "次";
			// A count of zero shows the lock, greys the label and disables the button.
			bool isLockcash = time == 0;
			isLockBG.SetActive(isLockcash);
			lbCash.color = isLockcash? new Color(0.3882353f, 0.3882353f, 0.3882353f):
				isOn ? new Color(0.7921569f, 0.30980393f, 0.019607844f) : new Color(0.96862745f, 0.36078432f, 0.09019608f);
			myButton.interactable = time > 0;
			thisData.goods_id = int.Parse(_data[1].ToString());
			thisData.money = int.Parse(_data[2].ToString());
			thisData.video = int.Parse(_data[3].ToString());
            // Money is stored in hundredths and shown in yuan to two places, so 250 becomes 2.5.
            Cash = (float)Math.Round(thisData.money / 100f, 2);
        }

		lbCash.text = Cash + "元";


	}
}
