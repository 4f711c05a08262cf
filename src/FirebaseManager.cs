/*
 * Connects the game to Firebase sign-in and the realtime database, and moves saved game data
 * between the cloud, local storage and GameManager. init waits for the Firebase dependency check,
 * stores the auth object and database root, subscribes to sign-in changes and asks SavingManager
 * to load data. Each sign-in change leads to loadData, which chooses between the cloud copy and
 * the offline copy. Firebase continuations can run off Unity's main thread, so work on scene
 * objects goes through UnityThread.executeInUpdate, or a message is parked in toastText for Update
 * to show. Update also falls back to offline data after a five-second wait and keeps the login
 * panels in step with the signed-in user on scene 0.
 */
using Firebase;
using Firebase.Database;
using Firebase.Auth;
using Firebase.Unity.Editor;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine.Audio;
using System;

public class FirebaseManager : MonoBehaviour
{
    public Button loginButton;
    public GameObject loginPanel, signoutPanel, authPanel;

    public Text txtUserName, txtPassword;
    public Text usernameText;

    GameManager gameManager;
    static FirebaseManager _instance;

    protected Firebase.Auth.FirebaseAuth auth;
    /// <summary>
    /// Static so GameData can stamp each snapshot with the signed-in email. It is null when nobody
    /// is signed in.
    /// </summary>
    public static Firebase.Auth.FirebaseUser user;

    //Firebase database reference
    DatabaseReference reference;

    //loading data timer
    float startTime;
    /// <summary>
    /// Validation and async callbacks fill this. Update on scene 0 shows it as a toast, and
    /// showToast clears it, so each message plays once.
    /// </summary>
    private string toastText = "";
    public Text txt;

    void Awake()
    {
        // Set up before init so the Firebase callbacks can hand work to
        // UnityThread.executeInUpdate.
        UnityThread.initUnityThread();
        init();
    }

    void Start()
    {
        // Marks the start of the five-second window Update waits before falling back to offline
        // data.
        startTime = GameManager.time;
        gameManager = FindObjectOfType<GameManager>();
        init();
    }

    public void init()
    {
        // The continuation runs once the dependency check finishes, possibly off the main thread,
        // and task.Result holds the status.
        Firebase.FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            var dependencyStatus = task.Result;

            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {

                auth = Firebase.Auth.FirebaseAuth.DefaultInstance;
                if (auth != null)
                {
                    user = auth.CurrentUser;
                }
                // Set this before calling into the realtime database.
                Firebase.Unity.Editor.FirebaseEditorExtensions.SetEditorDatabaseUrl(Firebase.FirebaseApp.DefaultInstance, "https://YOUR-PROJECT-ID.firebaseio.com/");
                // Get the root reference location of the database.
                reference = FirebaseDatabase.DefaultInstance.RootReference;
                

                // init runs from both Awake and Start, so an earlier subscription is dropped first.
                auth.StateChanged -= AuthStateChanged;
                auth.StateChanged += AuthStateChanged;
                // Runs the handler once directly, with no event args. It only acts if
                // auth.CurrentUser differs from the stored user.
                AuthStateChanged(this, null);

                //getting the saved scores from database
                SavingManager.loadData(gameManager, this);
            }
            else
            {
                // On this path auth and reference stay unset, so Update hides the login controls
                // and both loadData and saveData skip the database.
                Debug.LogError(System.String.Format(
                  "Could not resolve all Firebase dependencies: {0}", dependencyStatus));
                // Firebase Unity SDK is not safe to use here.
            }
        });
    }


    void Update()
    {


        //** checking loading data timer to loadel local data if can't load it from database

        if ((GameManager.time - startTime > 5) && !SavingManager.dataLoaded && gameManager != null)
        {
            // Once more than five seconds of GameManager.time pass while SavingManager.dataLoaded
            // is still false, offline data is applied. This repeats every frame until that flag
            // turns true. Example: startTime 2 and time 7.1 gives 5.1 > 5, so the fallback runs.
            GameData data = SavingManager.loadOfflineData(gameManager);
            //setting data
            gameManager.setLoadedData(data);
        }



        // get user name
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            // Scene 0 only. With auth ready, the login button shows and the panel pair follows
            // auth.CurrentUser. Without auth, all three controls are hidden.
            if (auth != null)
            {
                loginButton.gameObject.SetActive(true);
                user = auth.CurrentUser;
                if (user != null)
                {
                    usernameText.text = user.Email.Substring(0, user.Email.IndexOf("@"));
                    loginPanel.SetActive(false);
                    signoutPanel.SetActive(true);

                }
                else
                {
                    loginPanel.SetActive(true);
                    signoutPanel.SetActive(false);
                }
            }
            else
            {
                loginButton.gameObject.SetActive(false);
                loginPanel.SetActive(false);
                signoutPanel.SetActive(false);
            }

            //playing the toast messages if they are required
            if (toastText.Length > 0)
            {
                // The toast holds for 2 seconds, with half-second fades before and after.
                showToast(toastText, 2);
            }

        }



    }

    public void loginButtonClicked()
    {
        // Toggles the sign-in form.
        authPanel.SetActive(!authPanel.activeSelf);
    }
    public void login()
    {
        // Checks run in order and stop at the first failure, leaving the message in toastText for
        // Update to show.
        if (txtUserName.text.Length <= 0)
        {
            toastText = "Please Enter User Name";
            return;
        }
        if (txtPassword.text.Length <= 0)
        {
            toastText = "Please Enter Password";
            return;
        }
        // Lengths 1 to 5 are rejected, so six characters is the shortest password accepted.
        if (txtPassword.text.Length <= 5)
        {
            toastText = "Pasword Length Must be Greater Than 6 Characters";
            return;
        }
        string email;
        if (txtUserName.text.Contains("@"))
        {
            email = txtUserName.text.ToLower();
        }
        else
        {
            email = txtUserName.text.ToLower() + "@players.example";
        }
        // The password is lowercased here and in signUp, so the same typed text matches whatever
        // its letter case.
        string password = txtPassword.text.ToLower();

        // Whether sign-in is canceled, fails or succeeds, SavingManager.loadData runs afterwards
        // with whatever user is then set.
        auth.SignInWithEmailAndPasswordAsync(email, password).ContinueWith(task => {
            if (task.IsCanceled)
            {
                Debug.LogError("SignInWithEmailAndPasswordAsync was canceled.");

                SavingManager.loadData(gameManager, this);
                return;
            }
            if (task.IsFaulted)
            {
                toastText = "Sign in Failed , Please Check Username and Password";
                SavingManager.loadData(gameManager, this);
                return;
            }

            // Stores the user directly, alongside any update made by the StateChanged handler.
            user = task.Result;
            SavingManager.loadData(gameManager, this);
        });
    }
    public void signOut()
    {
        if (auth != null)
        {
            // Clearing the static user at once stops GameData snapshots and saveData from using
            // the old account.
            auth.SignOut();
            user = null;
        }
    }
    public void signUp()
    {
        if (txtUserName.text.Length <= 0)
        {
            toastText = "Please Enter User Name";
            return;
        }
        // Passes when at least one letter or digit appears anywhere, e.g. "__a" passes and "___"
        // fails.
        if (!Regex.IsMatch(txtUserName.text, "[A-Za-z0-9]"))
        {
            toastText = "Please Valid User Name";
            return;
        }
        if (txtPassword.text.Length <= 0)
        {
            toastText = "Please Enter Password";
            return;
        }
        if (!Regex.IsMatch(txtPassword.text, "[A-Za-z0-9]"))
        {
            toastText = "Please Valid Password";
            return;
        }
        // Same length rule as login: six characters is the minimum.
        if (txtPassword.text.Length <= 5)
        {
            toastText = "Pasword Length Must be Greater Than 6 Characters";
            return;
        }
        string email;
        if (txtUserName.text.Contains("@"))
        {
            email = txtUserName.text.ToLower();
        }
        else
        {
            email = txtUserName.text.ToLower() + "@players.example";
        }
        string password = txtPassword.text.ToLower();


        // All three outcomes end with SavingManager.saveData(..., true), so current progress is
        // saved whether or not the account was created.
        auth.CreateUserWithEmailAndPasswordAsync(email, password).ContinueWith(task => {
            if (task.IsCanceled)
            {
                Debug.LogError("CreateUserWithEmailAndPasswordAsync was canceled.");

                SavingManager.saveData(gameManager, this, true);
                return;
            }
            if (task.IsFaulted)
            {
                // The exception text itself is shown to the player as the toast.
                toastText = task.Exception.Message;
                SavingManager.saveData(gameManager, this, true);
                return;
            }

            user = task.Result;
            SavingManager.saveData(gameManager, this, true);
        });
    }
    /// <summary>
    /// Writes only when the snapshot's email matches the signed-in user and the database is ready.
    /// A snapshot taken while signed out or under another account is not written.
    /// </summary>
    public void saveData(GameData data)
    {
        if(user != null)
        if (data.email.Equals(user.Email))
        if (reference != null)
        {
                string json = JsonUtility.ToJson(data);
                reference.Child("usersData").Child(data.email.Replace(".","*")).SetValueAsync(json);
        }
    }

    public void loadData()
    {
        //checking the loaded data ... if found it's not equal null then the data is already loaded from local storage
        if (gameManager != null)
        {
            //checking if the player is loged in and reference to the database is not null
            if (user != null && reference != null && user.Email.Length > 0)
            {
                // Uses the same key encoding as saveData. The results are handed to
                // UnityThread.executeInUpdate because they touch Unity objects.
                reference.Child("usersData").Child(user.Email.Replace(".", "*")).GetValueAsync().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        UnityThread.executeInUpdate(() =>
                        {

                        // On a failed read, offline data wins if present. Otherwise a snapshot of
                        // the state in play is reapplied.
                        GameData data = new GameData(gameManager);

                        GameData offlineData = SavingManager.loadOfflineData(gameManager);

                        if (gameManager != null)
                        {
                            //setting the loaded data to the appropriate variables
                            if (offlineData != null)
                            {
                                gameManager.setLoadedData(offlineData);
                            }
                            else
                            {
                                gameManager.setLoadedData(data);
                            }
                        }
                    });
                    }
                    else if (task.IsCompleted)
                    {
                    UnityThread.executeInUpdate(() =>
                    {

                        // An account with no cloud data yet has no value here; the data in play stands in for it.
                        object value = task.Result.GetValue(true);
                        GameData data = value == null ? new GameData(gameManager) : JsonUtility.FromJson<GameData>(value.ToString());

                        GameData offlineData = SavingManager.loadOfflineData(gameManager);

                        if (gameManager != null)
                        {
                            //setting the loaded data to the appropriate variables
                            //first calling the offlineData ... if not found or the data last save is less than the saved one in firebase .. call the firebase database
                            if (offlineData != null)
                            {

                                // Offline data wins only when strictly newer, so a tie goes to the
                                // cloud copy. Example: offline lastSave 120 against cloud 100
                                // picks offline; 100 against 100 picks the cloud.
                                if (offlineData.lastSave > data.lastSave)
                                {
                                    gameManager.setLoadedData(offlineData);
                                }
                                else
                                {
                                    gameManager.setLoadedData(data);
                                }
                            }
                            else
                            {
                                gameManager.setLoadedData(data);
                            }

                        }
                    });
                    }
                });
            }
            else
            {
                //behavior of app if User is not loged in the website
                if (gameManager != null)
                {
                    // When signed out or without a database, offline data is applied directly,
                    // whatever loadOfflineData returns.
                    GameData offlineData = SavingManager.loadOfflineData(gameManager);

                    gameManager.setLoadedData(offlineData);
                }
            }




        }
    }

    /// <summary>
    /// Runs on each auth state change. The stored user is compared by reference with
    /// auth.CurrentUser; only on a difference is it updated and loadData called, so a sign-in,
    /// sign-out or account switch reloads data.
    /// </summary>
    void AuthStateChanged(object sender, System.EventArgs eventArgs)
    {
        if (auth.CurrentUser != user)
        {
            // True only when a different, non-null user appeared. A change to null counts as a
            // sign-out and logs the old user's id.
            bool signedIn = user != auth.CurrentUser && auth.CurrentUser != null;
            if (!signedIn && user != null)
            {
                Debug.Log("Signed out " + user.UserId);
            }
            user = auth.CurrentUser;
            if (signedIn)
            {
                Debug.Log("Signed in " + user.UserId);
            }

            //loading the saved data of the signed in user from database
            loadData();
        }
    }

    void OnDestroy()
    {
        if (auth != null)
        {
            // Unsubscribing stops the auth object from calling back into a destroyed component.
            auth.StateChanged -= AuthStateChanged;
        }
        auth = null;
    }



    /// <summary>
    /// Gift codes are read from a node named by the code directly under the database root. It needs
    /// a signed-in user, a non-empty code and a ready database; otherwise nothing happens.
    /// </summary>
    public void submitGift(string code)
    {
        if (user == null || code.Length == 0 || reference == null)
        {
            return;
        }

        reference.Child(code).GetValueAsync().ContinueWith(task =>
        {
            if (task.IsFaulted)
            {
                UnityThread.executeInUpdate(() =>
                {

                    showToast("Gift Not Available", 3);
                });
            }
            else if (task.IsCompleted)
            {
                UnityThread.executeInUpdate(() =>
                {

                    DataSnapshot snapshot = task.Result;

                    if (snapshot.GetValue(true) != null)
                    {

                        //getting the dataSnapshot as a string and decoding it to a gift Object
                        // the gift object holds the currentCode and the gift available
                        Gift gift = JsonUtility.FromJson<Gift>(snapshot.GetValue(true).ToString());

                        if (gift != null)
                        {
                            // getGift's result picks the branch. A positive count is coins to
                            // grant, -1 and -2 map to the messages below, and anything else shows
                            // a generic error.
                            int coins = gift.getGift(user.Email);

                            //encoding the new gift object to a json format
                            string giftCodeJson = JsonUtility.ToJson(gift);
                            if (coins > 0)
                            {
                                // The gift, re-encoded after getGift, is written back first. Coins
                                // are added only once that write completes without fault.
                                reference.Child(code).SetValueAsync(giftCodeJson).ContinueWith(task1 =>
                                {
                                    if (task1.IsFaulted)
                                    {
                                        UnityThread.executeInUpdate(() => showToast("Can't get data please check internet connection", 3));
                                    }
                                    else if (task1.IsCompleted)
                                    {
                                        gameManager.AddCoins(coins);

                                    }
                                });
                                return;
                            }
                            if (coins == -1)
                            {
                                showToast("Gift Already Received", 3);
                                return;
                            }
                            if (coins == -2)
                            {
                                showToast("Max Users Reached", 3);
                                return;
                            }
                            showToast("Unknown Error", 3);
                            return;

                        }

                    }
                    else
                    {
                        showToast("Gift Not Available", 3);
                    }
                });
            }
        });


    }


    private void showToast(string text, int duration)
    {
        toastText = "";
        StartCoroutine(showToastCOR(text, duration));
    }


    //displaying toast massages (ex: not eneugh coins has appeared on the screen)
    private IEnumerator showToastCOR(string text, int duration)
    {
        // The colour is saved because fadeInAndOut overwrites it with white at varying alpha. It
        // is restored after the fade-out.
        Color orginalColor = txt.color;

        txt.text = text;
        txt.enabled = true;

        //Fade in
        yield return fadeInAndOut(txt, true, 0.5f);

        //Wait for the duration
        float counter = 0;
        // Time.deltaTime accumulates per frame, so the hold lasts about duration seconds at any
        // frame rate.
        while (counter < duration)
        {
            counter += Time.deltaTime;
            yield return null;
        }

        //Fade out
        yield return fadeInAndOut(txt, false, 0.5f);

        txt.enabled = false;
        txt.color = orginalColor;
    }

    private IEnumerator fadeInAndOut(Text targetText, bool fadeIn, float duration)
    {
        //Set Values depending on if fadeIn or fadeOut
        float a, b;
        if (fadeIn)
        {
            a = 0f;
            b = 1f;
        }
        else
        {
            a = 1f;
            b = 0f;
        }

        // White is the base colour, so toast text shows white while fading.
        Color currentColor = Color.white;
        float counter = 0f;

        while (counter < duration)
        {
            counter += Time.deltaTime;
            // Alpha follows counter/duration, e.g. a 0.5 s fade-in gives alpha 0.5 at 0.25 s.
            // Mathf.Lerp clamps t, so the last frame lands exactly on b even when counter
            // overshoots.
            float alpha = Mathf.Lerp(a, b, counter / duration);

            targetText.color = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
            yield return null;
        }
    }




}
