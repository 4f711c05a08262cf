/*
 * Drives the account panel through typed commands: the sign-up and sign-in form checks, the email
 * an account name becomes, sign-out, saves kept in the cloud database with the newer of cloud and
 * local copies chosen by lastSave, and gift codes limited per account and by user count. Each test
 * starts the game, opens the panel with "tap Login", and waits 0.1 seconds after each database
 * action before reading the result.
 */
using System.Threading.Tasks;
using Firebase.Database;
using UnityEngine;
using Xunit;

public class AccountTests : GameTest
{
    static DatabaseReference Root { get { return FirebaseDatabase.DefaultInstance.RootReference; } }

    static void SignUp(string name)
    {
        // A name and a seven-character password pass every form check; the 0.1-second wait gives
        // the sign-up time to complete before the next command.
        Do("type UserNameInput " + name, "type PasswordInput secret1", "tap SignUp", "wait 0.1");
    }

    static string Toast(params string[] commands)
    {
        Do(commands);
        Do("wait 0.1");
        return TextOf("AccountToast");
    }

    [Fact]
    public void SignUpShowsTheNameAndSignOutTheForm()
    {
        Program.Start();
        Do("tap Login");
        Assert.True(Shown("AuthPanel"));
        // Validity is checked before length: "------" has six characters but gets "Please Valid
        // Password", while "abc" gets this length message.
        const string shortPassword = "Pasword Length Must be Greater Than 6 Characters";
        Assert.Equal("Please Enter User Name", Toast("tap SignIn"));
        Assert.Equal("Please Valid User Name", Toast("type UserNameInput ---", "tap SignUp"));
        Assert.Equal("Please Enter User Name", Toast("type UserNameInput", "tap SignUp"));
        // SignIn with the name "---" expects the missing password to be reported, not the invalid
        // name, so SignIn and SignUp check the form differently.
        Assert.Equal("Please Enter Password", Toast("type UserNameInput ---", "tap SignIn"));
        Assert.Equal("Please Valid Password", Toast("type UserNameInput Bob", "type PasswordInput ------", "tap SignUp"));
        Assert.Equal(shortPassword, Toast("type PasswordInput abc", "tap SignIn"));
        Assert.Equal("Please Enter Password", Toast("type PasswordInput", "tap SignUp"));
        Assert.Equal(shortPassword, Toast("type PasswordInput abc", "tap SignUp"));
        Do("type PasswordInput secret1", "tap SignUp", "wait 0.1");
        Assert.Equal("bob@players.example", FirebaseManager.user.Email);
        Assert.Equal("bob", TextOf("UserName"));
        Assert.False(Shown("LoginPanel"));
        Do("tap SignOut", "wait 0.1");
        Assert.True(Shown("LoginPanel"));
        Assert.False(Shown("SignoutPanel"));
        Assert.Contains("Sign in Failed", Toast("type PasswordInput wrong12", "tap SignIn"));
        Assert.Contains("already in use", Toast("type PasswordInput secret1", "tap SignUp"));
        // Sign-in also accepts the full email in the name field.
        Do("type UserNameInput bob@players.example", "tap SignIn", "wait 0.1");
        Assert.Equal("bob", TextOf("UserName"));
    }

    [Fact]
    public async Task SavesGoToTheCloudAndSignInLoadsTheNewerData()
    {
        Program.Start();
        Do("tap Login");
        SignUp("ann");
        // log captures the standard error stream, so this checks that sign-up logged no null
        // reference exception.
        Assert.DoesNotContain("NullReferenceException", log.ToString());
        // The cloud record sits under usersData, keyed by the email with '.' turned into '*'.
        DatabaseReference cloud = Root.Child("usersData").Child("ann@players*example");
        GameData saved = JsonUtility.FromJson<GameData>((await cloud.GetValueAsync()).GetValue(true).ToString());
        Assert.Equal("ann@players.example", saved.email);

        // lastSave 1000 makes the cloud copy newer than the local save, so the next sign-in is
        // expected to take its 777 coins.
        saved.coins = 777;
        saved.lastSave = 1000;
        await cloud.SetValueAsync(JsonUtility.ToJson(saved));
        Do("tap SignOut", "tap SignIn", "wait 0.1");
        Assert.Equal(777, GameManager.coins);

        // A local file with lastSave 2000 is now expected to win over the cloud copy, giving 555
        // coins.
        saved.coins = 555;
        saved.lastSave = 2000;
        System.IO.File.WriteAllText(dataFile, JsonUtility.ToJson(saved));
        Do("tap SignOut", "tap SignIn", "wait 0.1");
        Assert.Equal(555, GameManager.coins);
    }

    [Fact]
    public void GiftCodeGivesItsCoinsOncePerAccount()
    {
        Program.Start();
        Do("tap Login");
        SignUp("ann");
        // The gift node is keyed by its code at the database root; maxUsers 1 allows a single
        // account to claim it.
        Root.Child("GIFT50").SetValueAsync(JsonUtility.ToJson(new Gift { code = "GIFT50", coins = 50, maxUsers = 1 }));
        Do("type GiftCode GIFT50", "tap SubmitGift", "wait 0.1");
        // 100 starting coins plus the gift's 50.
        Assert.Equal(150, GameManager.coins);
        Assert.Equal("Gift Already Received", Toast("tap SubmitGift"));
        Assert.Equal(150, GameManager.coins);
        Assert.Equal("Gift Not Available", Toast("type GiftCode NOPE", "tap SubmitGift"));
        Do("tap SignOut");
        SignUp("cat");
        // A second account is refused by the user cap, not by the per-account check.
        Assert.Equal("Max Users Reached", Toast("type GiftCode GIFT50", "tap SubmitGift"));
    }
}
