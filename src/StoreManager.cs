using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;


public class StoreManager : MonoBehaviour
{
   public Image displayImage;    //The image is in the inspector.
    public Text PriceText;//By default 0.
    public Text CurrentGPText;//We take it from the PlayerPrefs.
    public Text lockText;// by default "Locked"
    public Text defaultText; //By default empty
    public Button nextImg;
    public Button prevImg;
    
    int length; //Number of images i have.
    int i; //iterator
    int GamePoints;
    int defaultSkin;
    private int frame;
    AndroidSkins androidskins;
    AndroidSkins.AndroidSkin CurrentSkin;
    InterstitialAd interstitial;
    
   

    private void Awake()
    {
        //Take the GP from the game.
        GamePoints = PlayerPrefs.GetInt("GamePoints", 0);
        androidskins = new AndroidSkins();
        androidskins.load();

        
    }

    void Start()
    {
        InitializeInterstitial();
        RequestInterstitial();

        length = androidskins.getSkinLength();
        i = androidskins.SkinDefault;
        defaultSkin = i;

        
        CurrentGPText.text = GamePoints.ToString();
       
        CurrentSkin = androidskins.getAndroidSkin(i);
        //Setting all the stuff.
        SetCurrent(CurrentSkin, i);
        
    }

    //Animation corrutine, its animation of will, running-
    IEnumerator Animate(Sprite[] sprites)
    {
        // frame is shared across skins and is not reset, so a skin with fewer images than the last
        // index would go out of range here.
        displayImage.sprite = sprites[frame];
        if (frame < sprites.Length - 1)
            frame++;
        else
            frame = 0;
        yield return new WaitForSeconds(0.1f);
        // Restarts by name so StopCoroutine("Animate") in SetCurrent can find and stop it.
        StartCoroutine("Animate", sprites);
    }

    //We move the image forward or backward through the images.
    public void BtnNext()
    {
        // Wraps to the first skin after the last; with length 3, index 2 goes to 0.
        if (i + 1 < length)
        {
            i++;
        }
        else
        {
            i = 0;
        }

        CurrentSkin = androidskins.getAndroidSkin(i);
        SetCurrent(CurrentSkin, i);
    }

    public void BtnPrev()
    {
        if (i > 0)
        {
            i--;
        }
        else
        {
            // Wraps to the last skin from the first; with length 3, index 0 goes to 2.
            i = length-1;
        }

        CurrentSkin = androidskins.getAndroidSkin(i);
        SetCurrent(CurrentSkin, i);
    }
    
    //We set all the content being 
    // price 0 and default one if its the default.-
    void SetCurrent(AndroidSkins.AndroidSkin skin, int position)
    {
        // Stops the previous skin's loop so two Animate coroutines never race on displayImage.
        StopCoroutine("Animate");
        

        StartCoroutine("Animate", skin.images);
       
        if (skin.locked == true)
        {
            this.lockText.text = "Locked";
            lockText.color = Color.red;
            PriceText.text = skin.price + " GP";
        }
        else
        {
            this.lockText.text = "Unlocked";
            this.lockText.color = Color.green;
            PriceText.text = "0 GP";
        }

        if (position == this.defaultSkin)
        {
            this.defaultText.text = "Default";
        }
        else
        {
            this.defaultText.text = string.Empty;
        }
    }

    //If the skin is bought we take the realted ammount of points
    // and set the skin to unlock. ---

    public void Buy()
    {
        // A price of 0 marks a skin already owned, so a second purchase charges nothing.
        if (CurrentSkin.price > 0)
        {
            if (GamePoints >= CurrentSkin.price)
            {
                // With 500 GP and a price of 300, 200 GP remain and the skin becomes free and
                // unlocked.
                GamePoints -= CurrentSkin.price;
                CurrentSkin.price = 0;
                CurrentSkin.locked = false;
                // Refreshes the labels before saving so the shown state matches what is stored.
                SetCurrent(CurrentSkin, i);
                saveChanges();
            }
            else
            {
                Debug.Log("NO tienes pasta pringao");
            }
        }
        else
        {
            Debug.Log("Ya tens la skin payaso");
        }

        CurrentGPText.text = GamePoints.ToString();
    }

    //we set it to defalult 
    public void SetDefault()
    {
        // Only unlocked skins can become the default.
        if (!CurrentSkin.locked)
        {
            defaultSkin = i;
            SetCurrent(CurrentSkin, i);
            this.saveChanges();
        }
        else
        {
            Debug.Log("Skin bloquejà. Crompala sunbnormal");
        }
    }

    //Sabe the bought skins and gp
    public void saveChanges()
    {
        // Writes the edited skin back at its index and stores the points; the skin list itself is
        // persisted only by save() in ButtonBack.
        androidskins.setAndroidSkin(CurrentSkin, i);
        PlayerPrefs.SetInt("GamePoints", GamePoints);
        androidskins.SkinDefault = defaultSkin;
    }

    


    //METODOS ADS.

    public void ButtonBack()
    {
        // Saves before the ad so progress is kept even if the player leaves during it.
        androidskins.save();

        // The ad is shown only when one has finished loading; otherwise leaving proceeds without
        // it.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        
    }

    //   -ADS STUFF---

    //The ID of the ad is hardcoded, the real one in Admob.
    public void InitializeInterstitial()
    {
        string adUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

        interstitial = new InterstitialAd(adUnitId);

        
        // Hooked before the first load so every closed ad triggers a fresh request.
        interstitial.OnAdClosed += HandleOnAdClosed;
    }

    public InterstitialAd RequestInterstitial()
    {

        AdRequest request = new AdRequest.Builder()
                .AddTestDevice("YOUR_TEST_DEVICE_ID") //here should be a deviceID.
                .Build();
        // Load the interstitial ad with the request.
        interstitial.LoadAd(request);

        return interstitial;
    }


    public void HandleOnAdClosed(object sender, System.EventArgs args)
    {
        // Each interstitial object is destroyed once closed and a new one is made and requested for
        // the next visit.
        interstitial.Destroy();
        InitializeInterstitial();
        RequestInterstitial();
    }

    // The store's interstitial and its close handler go with the store.
    void OnDestroy()
    {
        interstitial.OnAdClosed -= HandleOnAdClosed;
        interstitial.Destroy();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
