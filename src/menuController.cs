/*
 * Runs the main menu. Start shows a loading panel and registers OnLoadAds with GBNHZinit. When
 * that callback fires, it hides the panel and uses a saved "inShop" flag to choose between the
 * menu and the shop. Challenge panels list the selected challenges and are tinted by whether
 * current money covers each skip price, and SkipChallenge spends that price and locks all skip
 * buttons.
 */
using FyberPlugin;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class menuController : MonoBehaviour
{
    public GameObject loadingPanel;
    public GameObject menu;
    public GameObject shop;
    public ChallengePanel[] challengesPanels;
    
    void Awake()
    {
        checkForShopOpen();
    }

    void OnDestroy()
    {
        // Unregisters the callback so GBNHZinit stops calling into a destroyed menu.
        GBNHZinit.RemoveOnLoadListener(OnLoadAds);
        Debug.Log("OnDisable");
    }
    private void OnLoadAds(bool ok)
    {
        loadingPanel.SetActive(false);
        checkForShopOpen();
        // Cleared only after checkForShopOpen has read it, so later loads open the menu unless the
        // flag is set again.
        PlayerPrefs.SetInt("inShop",0);

        Debug.Log("OnLoadAds");
    }

    public void checkForShopOpen()
    {
        int inShop = PlayerPrefs.GetInt("inShop", 0);
        // Any nonzero value opens the shop instead.
        if (inShop == 0)
        {
            menu.SetActive(true);
            shop.SetActive(false);
        }
        else
        {
            menu.SetActive(false);
            shop.SetActive(true);

        }
    
    }
    
    // Use this for initialization
    void Start ()
    {
        loadingPanel.SetActive(true);
        menu.SetActive(false);
       
        Debug.Log("OnEnable");
        GBNHZinit.AddOnLoadListener(OnLoadAds);
        
        Time.timeScale = 1;
        LoadChallenges();

    }
    void Update()
    { 

    }

    public void _StartGame()
    {
        Application.LoadLevel(1);

    }

    private void LoadChallenges()
    {
        // Panels are paired with challenges by index, so challengesPanels needs at least as many
        // entries as selectedChallenges.
        for (int i = 0; i < GameController.Instance.selectedChallenges.Count; i++)
        {
            Challenge challenge = GameController.Instance.selectedChallenges[i];
            challengesPanels[i].nameText.text = challenge.name;
            // Example: money 50 and skip price 50 gives green, and price 60 gives red.
            if (shopManager.Instance.Money>=challenge.skipPrice)
            {
                challengesPanels[i].skipImage.color = Color.green;
            }
            else
            {
                challengesPanels[i].skipImage.color = Color.red;
            }
            challengesPanels[i].skipPrice.text = challenge.skipPrice.ToString() ;    
        }
      
    }

    public void SkipChallenge(int challengeNumber)
    {
        Challenge challenge = GameController.Instance.selectedChallenges[challengeNumber];
        
        // Nothing changes unless Buy returns true.
        if (shopManager.Instance.Buy(challenge.skipPrice))
        {
            PlayerPrefs.SetInt("skipChallenge",challengeNumber);
            for (int i = 0; i < challengesPanels.Length; i++)
            {
                // Every skip button is disabled, so one skip per menu visit; the skipped row turns
                // blue and the rest gray.
                challengesPanels[i].skipButton.enabled = false;

                if( i!=challengeNumber)
                    challengesPanels[i].skipImage.color = Color.gray;
                else
                   challengesPanels[i].skipImage.color = Color.blue;
            }
            
        }

    }
  
}
