/*
 * Runs a shop screen that keeps a coin balance, unlocks and selects player models, and sells five
 * upgrade items with per-level prices, saving all of it in PlayerPrefs. Awake loads the model in
 * use and the bought flags. Start restores item levels and redraws. Update refreshes the shop
 * buttons every tenth rendered frame and pushes item levels into the bars. Every purchase goes
 * through the Money property, whose setter saves the balance and rewrites all money labels. Model
 * browsing walks idModelSelected around the bought list, while BuyItem and UpdateShopGUI index the
 * five cost arrays by each item's current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class shopManager : MonoBehaviour
{

	//---==GameObject==---	
	public GameObject[] models;
	public GameObject price;
	public GameObject wndChal;
	public GameObject wndShop1;
	public GameObject wndShop2;

	//---==INT==---
	[Header ("---==INT==---")]
	int money;
	/// <summary>
	/// Index of the model in use, saved under idModel; idModelSelected is the model currently shown
	/// while browsing.
	/// </summary>
	public int idModel;
	public int idModelSelected;
	public int topScore;
	/// <summary>
	/// Price per model, indexed the same way as models, boughtModels and characterSprite.
	/// </summary>
	public int[] modelsPrice;

	//---==UI==---
	[Header ("---==UI==---")]
	public Text[] moneyTexts;
	public Text topScoreText;
	/// <summary>
	/// Unlock flag per model; Load always forces entry 0 to true.
	/// </summary>
	public bool[] boughtModels;
	public Text btnBuyText;
	public GameObject CheatButton1;
	public GameObject CheatButton2;

	/// <summary>
	/// Cost tables for the five items, each indexed by that item's current level, so each needs
	/// entries for levels 0 up to itemLevelMax minus one.
	/// </summary>
	public float[] itemCost1;
	public float[] itemCost2;
	public float[] itemCost3;
	public float[] itemCost4;
	public float[] itemCost5;

	/// <summary>
	/// Current level per item, read from and written to the keys ItemLevel0 to ItemLevel4.
	/// </summary>
	public int[] itemLevel;
	public int[] itemLevelMax;

	public Text records;

	public Image[] coinImg;
	public Button[] btnItem;
	public Text[] txtItem;
	public Text[] txtItemCost;
	/// <summary>
	/// Effect value per item, derived from its level in UpdateShopGUI and saved under ItemValue
	/// plus the index.
	/// </summary>
	public float[] valueItem;
	public Text title;
	public Bar[] bar;

	public GameObject[] characterSprite;

	//---==SINGLETON==---
	static shopManager instance;
	/// <summary>
	/// Finds the scene's shopManager on first access and caches it.
	/// </summary>
	public static shopManager Instance {
		get {
			if (instance == null) {
				instance = FindObjectOfType<shopManager> ();
			}
			return instance;
		}
	}

	//---==READ/WRITE==---
	public int Money {
		// Reads the balance from PlayerPrefs on every get, defaulting to 0, so the stored value
		// rather than the field is what counts.
		get {
			money = PlayerPrefs.GetInt ("money", 0);
			return money;
		}
		// Saves the balance and refreshes every money label, so any change made through this
		// property stays in step on screen and in storage.
		set { 
			money = value;

			PlayerPrefs.SetInt ("money", money);

			for (int i=0; i<moneyTexts.Length; i++) {
				moneyTexts [i].text = money.ToString ();
			}

		}
	}

	//---==START==---
	void Awake ()
	{
		// Loading here, before Start runs, makes idModel and boughtModels ready when Start shows
		// the model.
		Load ();
	}
	void Start ()
	{
		foreach (GameObject go in models) {
			go.SetActive (false);
		}

		// Only the model in use stays visible, and its price tag is hidden once it is bought.
		models [idModel].SetActive (true);

		if (boughtModels [idModel] == true) {
			price.SetActive (false);
		} else {
			price.SetActive (true);
		}

		// Assigning the stored balance back through the setter refreshes the money labels.
		Money = Money;

		for (int i = 0; i < 5; i++) {
			// A missing key gives level 0, and writing it back makes sure each ItemLevel key
			// exists.
			itemLevel [i] = !PlayerPrefs.HasKey ("ItemLevel" + i) ? 0 : PlayerPrefs.GetInt ("ItemLevel" + i);
			PlayerPrefs.SetInt ("ItemLevel" + i, itemLevel [i]);
		}
		for (int i = 0; i < 5; i++) {
			bar [i].Initialize ();
		}

		// A step of 0 keeps the browsing index but redraws the price tag, the buy button text and
		// the character sprite.
		_ChangeSelected (0);
	}

	//---==UPDATE==---
	void Update ()
	{
		// Rebuilding the shop GUI only every tenth rendered frame limits how often it rewrites its
		// PlayerPrefs values.
		if (Time.renderedFrameCount % 10 == 0) {
			UpdateShopGUI ();
		}
		for (int i = 0; i < 5; i++) {
			bar [i].Fill = itemLevel [i];	
		}
	}

	//---==CHEAT==---
	public void Test1(){
		// Sets the balance to 10000 through the setter, which also saves it.
		Money = 10000;
	}

	public void Test2(){

		// Clears every saved key and then reloads scene 0, so the shop starts again from defaults.
		PlayerPrefs.DeleteAll ();

		Application.LoadLevel (0);

	}

	//---==SHOP==---
	public bool Buy(int price){
		// When the balance is too low, it returns false and leaves the balance untouched. For
		// example, with 120 coins Buy(100) leaves 20 and returns true, while Buy(150) returns
		// false.
		if (Money >= price) {
			Money -= price;
			UpdateShopGUI ();
			return true;
		} else {
			return false;
		}
	}

	public void _EnterInShop(){

		// Selects the picked model again, which also sets its price tag.
		_ChangeSelected (idModel - idModelSelected);
	}

	public void BuyItem(int id){

		// Each case reads the cost for the item's current level. For example, item 0 at level 2
		// costs itemCost1[2], compared as a float and then deducted after rounding to the nearest
		// int.
		switch (id) {

		case 0:
			if (itemCost1 [itemLevel [id]] <= Money) {
				Money -= Mathf.RoundToInt (itemCost1 [itemLevel [id]]);
				CheckBuyItem (0);
			}
			break;

		case 1:
			if (itemCost2 [itemLevel [id]] <= Money) {
				Money -= Mathf.RoundToInt (itemCost2 [itemLevel [id]]);
				CheckBuyItem (1);
			}
			break;

		case 2:
			if (itemCost3 [itemLevel [id]] <= Money) {
				Money -= Mathf.RoundToInt (itemCost3 [itemLevel [id]]);
				CheckBuyItem (2);
			}
			break;

		case 3:
			if (itemCost4 [itemLevel [id]] <= Money) {
				Money -= Mathf.RoundToInt (itemCost4 [itemLevel [id]]);
				CheckBuyItem (3);
			}
			break;

		case 4:
			if (itemCost5 [itemLevel [id]] <= Money) {
				Money -= Mathf.RoundToInt (itemCost5 [itemLevel [id]]);
				CheckBuyItem (4);
			}
			break;
		}
	}

	void CheckBuyItem(int id){
	
			// Raising and saving the level means the next UpdateShopGUI disables the button once
			// the level reaches itemLevelMax.
			itemLevel [id]++;
			PlayerPrefs.SetInt ("ItemLevel" + id, itemLevel [id]);

			// Shows the upgrade placement and logs the item index before the GUI is redrawn.
			GBNHZshow.Instance.Show ("upgrade");

			LANRIDORFlurry.Instance.pSetEventKeyVal ("Upgrade", "Characteristic " + id);

			UpdateShopGUI ();

	}

	public void _ChallengesMenu(){

		// Resets the levelCompleted flag to 0 only when it is 1.
		if (PlayerPrefs.GetInt ("levelCompleted") == 1) {
			PlayerPrefs.SetInt ("levelCompleted", 0);
		}

	}

	public void _ChangeSelected(int side){
	
		// Kept so that the sprite of the model shown before the step can be hidden.
		int previousSelected = idModelSelected;

		idModelSelected += side;

		// Any index below 0 becomes the last model and any index past the end becomes the first.
		// For example, with 4 models a step of -1 from 0 gives 3, and a step of +1 from 3 gives 0.
		if (idModelSelected < 0) {
			idModelSelected = (boughtModels.Length) - 1;
		} else if (idModelSelected > (boughtModels.Length) - 1) {
			idModelSelected = 0;
		}


		if (boughtModels [idModelSelected] == true) {
			price.SetActive (false);
		} else {
			price.SetActive (true);
		}
			
		// Bought models show SELECTED when already in use and SELECT otherwise; unbought models
		// show their price, aligned to the right.
		if (boughtModels [idModelSelected] == true) {
			if (idModelSelected == idModel) {
				btnBuyText.alignment = TextAnchor.MiddleCenter;
				btnBuyText.text = "SELECTED";
			} else {
				btnBuyText.alignment = TextAnchor.MiddleCenter;
				btnBuyText.text = "SELECT";
			}
		} else {
			btnBuyText.alignment = TextAnchor.MiddleRight;
			btnBuyText.text = modelsPrice [idModelSelected].ToString();
		}

		characterSprite [previousSelected].SetActive (false);

		characterSprite [idModelSelected].SetActive (true);

	}

	public void _BuyNewModel(){
	
		// An unbought model is paid for, unlocked, made the one in use and saved. A bought model
		// is only made the one in use and saved.
		if (boughtModels [idModelSelected] == false) {
			if (Money >= modelsPrice [idModelSelected]) {
				Money -= modelsPrice [idModelSelected];
				idModel = idModelSelected;
				boughtModels [idModel] = true;
				foreach (GameObject go in models) {
					go.SetActive (false);
				}
				models [idModel].SetActive (true);
				LANRIDORFlurry.Instance.pSetEventStr ("Model Bought");
				Save ();
				PlayerPrefs.SetInt ("levelCompleted", 0);
				foreach (GameObject t in models) {
					t.SetActive (false);
				}

				models [idModelSelected].SetActive (true);
				// Running Awake and Start again reloads the saved state and redraws the shop for
				// the new model.
				Awake ();
				Start ();
			}
		} else {
			idModel = idModelSelected;
			foreach (GameObject go in models) {
				go.SetActive (false);
			}
			models [idModel].SetActive (true);
			LANRIDORFlurry.Instance.pSetEventKeyVal ("Model Select", idModel.ToString ());
			Save ();
		}
		// Afterwards the levelCompleted flag is cleared, and the button shows SELECTED whenever
		// the browsed model is bought.
		_ChallengesMenu ();
		if (boughtModels [idModelSelected] == true) {
			btnBuyText.alignment = TextAnchor.MiddleCenter;
			btnBuyText.text = "SELECTED";
		}
	}

	//---==LOAD/SAVE==---
	void Save(){
		// Bought flags are stored as 0 or 1 under boughtModel_ plus the index.
		PlayerPrefs.SetInt ("idModel", idModel);
		PlayerPrefs.SetInt ("topScore", topScore);
		for (int i=0; i<boughtModels.Length; i++) {
			PlayerPrefs.SetInt ("boughtModel_" + i.ToString (), boughtModels [i] == false ? 0 : 1);
		}

	}
	void Load(){
		// Missing keys give 0, so with nothing saved the game starts on model 0 with a top score
		// of 0.
		idModel = PlayerPrefs.GetInt ("idModel");
		topScore = PlayerPrefs.GetInt ("topScore");
	
		for (int i = 0; i < boughtModels.Length; i++) {

			boughtModels [i] = PlayerPrefs.GetInt ("boughtModel_" + i.ToString ()) == 0 ? false : true;
			// Model 0 is always unlocked, whatever value is stored.
			if (i == 0) {
				boughtModels [i] = true;
			}
		}	
	}

	void UpdateShopGUI(){
	
		for (int i = 0; i < 5; i++) {
		
			// An item at its max level gets a disabled button. Below that level, the button is
			// enabled only when the balance covers the cost for the current level.
			if (itemLevel [i] >= itemLevelMax [i]) {
				btnItem [i].interactable = false;
			} else {
				switch (i) {
				case 0:
					if (itemCost1 [itemLevel [i]] > Money && itemLevel [i] < itemLevelMax [i]) {
						btnItem [i].interactable = false;
					} else {
						btnItem [i].interactable = true;
					}
					break;

				case 1:
					if (itemCost2 [itemLevel [i]] > Money && itemLevel [i] < itemLevelMax [i]) {
						btnItem [i].interactable = false;
					} else {
						btnItem [i].interactable = true;
					}
					break;

				case 2:
					if (itemCost3 [itemLevel [i]] > Money && itemLevel [i] < itemLevelMax [i]) {
						btnItem [i].interactable = false;
					} else {
						btnItem [i].interactable = true;
					}
					break;

				case 3:
					if (itemCost4 [itemLevel [i]] > Money && itemLevel [i] < itemLevelMax [i]) {
						btnItem [i].interactable = false;
					} else {
						btnItem [i].interactable = true;
					}
					break;

				case 4:
					if (itemCost5 [itemLevel [i]] > Money) {
						btnItem [i].interactable = false;
					} else {
						btnItem [i].interactable = true;
					}
					break;
				}
			}

			// At max level the button, the cost text and the coin icon are hidden entirely.
			if (itemLevelMax [i] == itemLevel [i]) {
				btnItem [i].gameObject.SetActive (false);
				txtItemCost [i].gameObject.SetActive (false);
				coinImg [i].gameObject.SetActive (false);
			} else {
				btnItem [i].gameObject.SetActive (true);
				txtItemCost [i].gameObject.SetActive (true);
				coinImg [i].gameObject.SetActive (true);
			}
		}

		for (int i = 0; i < 5; i++) {
			
			switch (i) {
			case 0:
				// Each effect changes linearly with level. For example, item 3 at level 4 gives 30
				// - 4 * 1.5 = 24, and item 4 at level 4 gives 15 - 4 * 0.75 = 12.
				valueItem [i] = itemLevel [i] * (0.1f);
				break;
			case 1:
				valueItem [i] = itemLevel [i] * (0.5f);
				break;
			case 2:
				valueItem [i] = itemLevel [i] * (0.2f);
				break;
			case 3:
				valueItem [i] = 30f - (itemLevel [i] * 1.5f);
				break;
			case 4:
				valueItem [i] = 15f - (itemLevel [i] * 0.75f);
				break;
			}

			PlayerPrefs.SetFloat ("ItemValue" + i, valueItem [i]);
		}

		for (int i = 0; i < 5; i++) {
		
			// Labels show the level plus one, so level 0 reads lvl 1, followed by the value and a
			// unit for items 2 to 4.
			txtItem [i].text = "lvl " + (itemLevel [i] + 1) + " - " + valueItem [i];
			switch (i) {
			case 0:
				txtItem [i].text += ""; 
				break;
			case 1:
				txtItem [i].text += "";
				break;
			case 2:
				txtItem [i].text += " m/s";	
				break;
			case 3:
				txtItem [i].text += " s";	
				break;
			case 4:
				txtItem [i].text += " s";	
				break;
			}
		}

		for (int i = 0; i < 5; i++) {
		
			switch (i) {

			case 0:
				// Cost text is updated only below max level, which keeps the index inside each
				// cost table.
				if (itemLevel [i] < itemLevelMax [i]) {
					txtItemCost [i].text = "" + itemCost1 [itemLevel [i]];
				}
				break;

			case 1:
				if (itemLevel [i] < itemLevelMax [i]) {
					txtItemCost [i].text = "" + itemCost2 [itemLevel [i]];
				}
				break;

			case 2:
				if (itemLevel [i] < itemLevelMax [i]) {
					txtItemCost [i].text = "" + itemCost3 [itemLevel [i]];
				}
				break;

			case 3:
				if (itemLevel [i] < itemLevelMax [i]) {
					txtItemCost [i].text = "" + itemCost4 [itemLevel [i]];
				}
				break;

			case 4:
				if (itemLevel [i] < itemLevelMax [i]) {
					txtItemCost [i].text = "" + itemCost5 [itemLevel [i]];
				}
				break;
			}
		}
		// The record lines read MaxChicks, MaxDistance and MaxTime from PlayerPrefs, each
		// defaulting to 0.
		records.text = "Max pumas : " + PlayerPrefs.GetInt ("MaxChicks", 0) +
					   "\nMax distance : " + PlayerPrefs.GetInt ("MaxDistance", 0) + " m" +
					   "\nMax Time : " + PlayerPrefs.GetInt ("MaxTime", 0) + " s";
	}
}
