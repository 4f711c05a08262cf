using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Drives the weapon shop. Update redraws the buttons every frame from GameManager.unlockedWeapon
/// and currentWeapon, and the click handlers change those statics and save.
/// </summary>
public class WeaponsManager : MonoBehaviour
{
    public GameObject weaponShop;
    public GameManager gameManager;
    public GameObject pistol, gun, heavy, riffle, sniper;
    /// <summary>
    /// Weapon slots are indexed 0 pistol, 1 gun, 2 heavy, 3 riffle, 4 sniper, in both
    /// unlockedWeapon and currentWeapon.
    /// </summary>
    public Weapon pistolWeapon, gunWeapon, heavyWeapon, riffleWeapon, sniperWeapon;
    public Button pistolButton, gunButton, heavyButton, riffleButton, sniperButton;
    public Sprite buttonEnabled, buttonDisabled;
    FirebaseManager firebaseManager;

    // Use this for initialization
    void Start ()
    {
        gameManager = FindObjectOfType<GameManager>();
        firebaseManager = FindObjectOfType<FirebaseManager>();
        //Create a Weapon object for each weapon, setting the attack, range (attSpeed), cost and if its unlocked or not
        pistolWeapon = new Weapon(10, 120, 0, true);
        gunWeapon = new Weapon(15, 200, 200, GameManager.unlockedWeapon[1]);
        heavyWeapon = new Weapon(20, 400, 1000, GameManager.unlockedWeapon[2]);
        riffleWeapon = new Weapon(15, 600, 3000, GameManager.unlockedWeapon[3]);
        sniperWeapon = new Weapon(200, 80, 5000, GameManager.unlockedWeapon[4]);
    }

    // Update is called once per frame
    void Update ()
    {
        // Start re-runs whenever either reference is null. It does not assign weaponShop, and each
        // run builds the Weapon objects again from the saved flags.
        if (weaponShop == null || gameManager == null)
            Start();
		

        //pistol section

        if (GameManager.currentWeapon == 0)
        {
            //Change text to shpw that the weapon is equiped
            pistolButton.GetComponentInChildren<Text>(true).text = "Equipped";
            pistol.SetActive(true);
        }
        else
        {
            //Revert button text back to equip as its not being held currently
            pistolButton.GetComponentInChildren<Text>(true).text = "Equip";
            pistol.SetActive(false);
        }
		
		
        //gun section

        if (GameManager.unlockedWeapon[1])
        {
            if (GameManager.currentWeapon == 1)
            {
                gunButton.GetComponentInChildren<Text>(true).text = "Equipped";
                gun.SetActive(true);
            }
            else
            {
                gunButton.GetComponentInChildren<Text>(true).text = "Equip";
                gun.SetActive(false);
            }
        }
        else
        {
            // Button says buy and if its enabled depends if you have the correct amount of coins to buy the item
            gunButton.GetComponentInChildren<Text>(true).text = "Buy";
			
            if (GameManager.coins < gunWeapon.price)
            {
                // Disabling the Button component stops clicks as well as changing the look.
                gunButton.enabled = false;
                gunButton.GetComponent<Image>().sprite = buttonDisabled;
                gunButton.GetComponentInChildren<Text>(true).color = Color.gray;
            }
            else
            {
                gunButton.enabled = true;
                gunButton.GetComponent<Image>().sprite = buttonEnabled;
                gunButton.GetComponentInChildren<Text>(true).color = Color.white;
            }
        }


        //heavy section

        if (GameManager.unlockedWeapon[2])
        {
            if (GameManager.currentWeapon == 2)
            {
                heavyButton.GetComponentInChildren<Text>(true).text = "Equipped";
                heavy.SetActive(true);
            }
            else
            {
                heavyButton.GetComponentInChildren<Text>(true).text = "Equip";
                heavy.SetActive(false);
            }
        }
        else
        {
            // Button says buy and if its enabled depends if you have the correct amount of coins to buy the item
            heavyButton.GetComponentInChildren<Text>(true).text = "Buy";
			
            if (GameManager.coins < heavyWeapon.price)
            {
                heavyButton.enabled = false;
                heavyButton.GetComponent<Image>().sprite = buttonDisabled;
                heavyButton.GetComponentInChildren<Text>(true).color = Color.gray;
            }
            else
            {
                heavyButton.enabled = true;
                heavyButton.GetComponent<Image>().sprite = buttonEnabled;
                heavyButton.GetComponentInChildren<Text>(true).color = Color.white;
            }
        }

        //riffle section

        if (GameManager.unlockedWeapon[3])
        {
            if (GameManager.currentWeapon == 3)
            {
                // Only for the rifle is the Button disabled while equipped.
                riffleButton.enabled = false;
                riffleButton.GetComponentInChildren<Text>(true).text = "Equipped";
                riffle.SetActive(true);
            }
            else
            {
                riffleButton.enabled = true;
                riffleButton.GetComponentInChildren<Text>(true).text = "Equip";
                riffle.SetActive(false);
            }
        }
        else
        {
            // Button says buy and if its enabled depends if you have the correct amount of coins to buy the item
            riffleButton.GetComponentInChildren<Text>(true).text = "Buy";
			
            // In the rifle's Buy state only the sprite and text colour change; the Button's
            // enabled flag is left as it was.
            if (GameManager.coins < riffleWeapon.price)
            {
                riffleButton.GetComponent<Image>().sprite = buttonDisabled;
                riffleButton.GetComponentInChildren<Text>(true).color = Color.gray;
            }
            else
            {
                riffleButton.GetComponent<Image>().sprite = buttonEnabled;
                riffleButton.GetComponentInChildren<Text>(true).color = Color.white;
            }
        }

        //sniper section

        if (GameManager.unlockedWeapon[4])
        {
            if (GameManager.currentWeapon == 4)
            {
                sniperButton.GetComponentInChildren<Text>(true).text = "Equipped";
                sniper.SetActive(true);
            }
            else
            {
                sniperButton.GetComponentInChildren<Text>(true).text = "Equip";
                sniper.SetActive(false);
            }
        }
        else
        {
            // Button says buy and if its enabled depends if you have the correct amount of coins to buy the item
            sniperButton.GetComponentInChildren<Text>(true).text = "Buy";

            if (GameManager.coins < sniperWeapon.price)
            {
                sniperButton.enabled = false;
                sniperButton.GetComponent<Image>().sprite = buttonDisabled;
                sniperButton.GetComponentInChildren<Text>(true).color = Color.gray;
            }
            else
            {
                sniperButton.enabled = true;
                sniperButton.GetComponent<Image>().sprite = buttonEnabled;
                sniperButton.GetComponentInChildren<Text>(true).color = Color.white;
            }
        }


    }

    /// <summary>
    /// Each click equips the weapon when owned, otherwise it tries the matching buy.
    /// </summary>
    public void pistolButtonClicked()
    {
        // Checks if the player has unlocked the pistol or not, if not does nothing
        if (GameManager.unlockedWeapon[0])
        {
            //Set current weapon to 0;
            equipePistol();
        }
    }

    public void gunButtonClicked()
    {
        // Checks if the player has unlocked the gun or not, if so can equip. Otherwise buy the item

        if (GameManager.unlockedWeapon[1])
        {
            //Set current weapon to 1;
            equipeGun();
        }
        else
        {
            buyGun();
        }
    }

    public void heavyButtonClicked()
    {
        // Checks if the player has unlocked the shotgun, if so, can equip. Otherwise buy weapon

        if (GameManager.unlockedWeapon[2])
        {
            //Set current weapon to 2;
            equipeHeavy();
        }
        else
        {
            buyHeavy();
        }
    }

    public void riffleButtonClicked()
    {
        // Checks if the player has unlocked the rifle, if so, can equip. Otherwise buy weapon

        if (GameManager.unlockedWeapon[3])
        {
            //Set current weapon to 3;
            equipeRiffle();
        }
        else
        {
            buyRiffle();
        }
    }

    public void sniperButtonClicked()
    {
        // Checks if the player has unlocked the sniper, if so, can equip. Otherwise buy weapon

        if (GameManager.unlockedWeapon[4])
        {
            //Set current weapon to 4;
            equipeSniper();
        }
        else
        {
            buySniper();
        }
    }

    void buyGun()
    {
        // Check if the player can afford to buy the weapon or not, then unlock it if not already unlocked
        if (GameManager.coins >= gunWeapon.price && gunWeapon.unlocked == false)
        {
            GameManager.coins -= gunWeapon.price;
            gunWeapon.unlock();
            GameManager.unlockedWeapon[1] = true;
            // Saved right away so the spent coins and the unlock persist together.
            SavingManager.saveData(gameManager, firebaseManager, false);
        }
    }

    void buyHeavy()
    {
        // Check if the player can afford to buy the weapon or not, then unlock it if not already unlocked
        if (GameManager.coins >= heavyWeapon.price && heavyWeapon.unlocked == false)
        {
            GameManager.coins -= heavyWeapon.price;
            heavyWeapon.unlock();
            GameManager.unlockedWeapon[2] = true;
            SavingManager.saveData(gameManager, firebaseManager, false);
        }
    }

    void buyRiffle()
    {
        // Check if the player can afford to buy the weapon or not, then unlock it if not already unlocked
        if (GameManager.coins >= riffleWeapon.price && riffleWeapon.unlocked == false)
        {
            GameManager.coins -= riffleWeapon.price;
            riffleWeapon.unlock();
            GameManager.unlockedWeapon[3] = true;
            SavingManager.saveData(gameManager, firebaseManager, false);

        }
    }

    void buySniper()
    {
        // Check if the player can afford to buy the weapon or not, then unlock it if not already unlocked
        if (GameManager.coins >= sniperWeapon.price && sniperWeapon.unlocked == false)
        {
            GameManager.coins -= sniperWeapon.price;
            sniperWeapon.unlock();
            GameManager.unlockedWeapon[4] = true;
            SavingManager.saveData(gameManager, firebaseManager, false);

        }
    }

    //All this does is switch the weapon thats current been held 
    void equipePistol()
    {
        pistol.SetActive(true);
        // These fields are already GameObjects, so .gameObject returns the same object.
        gun.gameObject.SetActive(false);
        heavy.gameObject.SetActive(false);
        riffle.gameObject.SetActive(false);
        sniper.gameObject.SetActive(false);
        // Saved on every equip so the chosen weapon persists.
        GameManager.currentWeapon = 0;
        SavingManager.saveData(gameManager, firebaseManager, false);
    }

    void equipeGun()
    {
        pistol.gameObject.SetActive(false);
        gun.gameObject.SetActive(true);
        heavy.gameObject.SetActive(false);
        riffle.gameObject.SetActive(false);
        sniper.gameObject.SetActive(false);
        GameManager.currentWeapon = 1;
        SavingManager.saveData(gameManager, firebaseManager, false);
    }

    void equipeHeavy()
    {
        pistol.gameObject.SetActive(false);
        gun.gameObject.SetActive(false);
        heavy.gameObject.SetActive(true);
        riffle.gameObject.SetActive(false);
        sniper.gameObject.SetActive(false);
        GameManager.currentWeapon = 2;
        SavingManager.saveData(gameManager, firebaseManager, false);
    }
    void equipeRiffle()
    {
        pistol.gameObject.SetActive(false);
        gun.gameObject.SetActive(false);
        heavy.gameObject.SetActive(false);
        riffle.gameObject.SetActive(true);
        sniper.gameObject.SetActive(false);
        GameManager.currentWeapon = 3;
        SavingManager.saveData(gameManager, firebaseManager, false);
    }

    void equipeSniper()
    {
        pistol.gameObject.SetActive(false);
        gun.gameObject.SetActive(false);
        heavy.gameObject.SetActive(false);
        riffle.gameObject.SetActive(false);
        sniper.gameObject.SetActive(true);
        GameManager.currentWeapon = 4;
        SavingManager.saveData(gameManager, firebaseManager, false);
    }

    //Open and close shop menu

    public void openShop()
    {
        // Unlike the coin shop, this does no null re-lookup, so gameManager must already be set.
        // Opening freezes the game through timeScale 0.
        if (gameManager.firstRun == false)
        {
            Time.timeScale = 0;
            gameManager.controlUI.SetActive(false);
            weaponShop.SetActive(true);
        }
    }
	
    public void closeShop()
    {
        // Always resumes at timeScale 1.
        Time.timeScale = 1;
        gameManager.controlUI.SetActive(true);
        weaponShop.SetActive(false);
    }
}
