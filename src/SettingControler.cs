using System.Collections.Generic;
using System.Linq;


using UnityEngine;
using Facebook.Unity;
using UnityEngine.UI;

public class SettingControler : MonoBehaviour
{
    List<string> readPermission = new List<string>() { "public_profile", "user_friends", "user_games_activity" };
    List<string> publishPermission = new List<string> { "publish_actions" };

    public GameObject btnFacebook;
    public GameObject fbFunctions;
    public GameObject commingSoon;

    public GameObject btnRestore;
    public GameObject btnSuppot;
    void OnEnable()
    {
        SoundManager.instance.SoundButtonClick();
        LeanTween.scale(gameObject, Vector3.one, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeOutBack);
        if (PlayerPrefs.HasKey("RestoreHeart") || PlayerPrefs.HasKey("RestoreSP"))
        {
            if (btnRestore)
            {
                btnRestore.SetActive(false);
            }
            if(btnSuppot){
                btnSuppot.transform.localPosition = new Vector3(-8f,-31f,0f);
            }
        }

        if (FB.IsLoggedIn)
        {
            btnFacebook.GetComponent<Image>().sprite = Resources.Load<Sprite>("MapScreen/fb-button-logout");
        }
        else
        {
            btnFacebook.GetComponent<Image>().sprite = Resources.Load<Sprite>("MapScreen/fb-button");
        }
    }

    void Update()
    {
        if (PlayerPrefs.HasKey("RestoreHeart") || PlayerPrefs.HasKey("RestoreSP"))
        {
            if (btnRestore)
            {
                btnRestore.SetActive(false);
            }
            if (btnSuppot)
            {
                btnSuppot.transform.localPosition = new Vector3(-8f, -31f, 0f);
            }
        }
    }

    public void ClosedPopup()
    {
        LeanTween.scale(gameObject, Vector3.zero, 0.2f).setUseEstimatedTime(true).setEase(LeanTweenType.easeInBack).setOnComplete(() =>
        {
            gameObject.SetActive(false);
        });
        SoundManager.instance.SoundButtonClosed();
    }

    public void LogoutFB()
    {
        if (FB.IsLoggedIn)
        {
            FB.LogOut();
            PlayerPrefs.DeleteKey("isLoginFB");

            btnFacebook.GetComponent<Image>().sprite = Resources.Load<Sprite>("MapScreen/fb-button");
        }
        else
        {
            FB.LogInWithReadPermissions(readPermission, LoginCallback);
        }

    }

    private void LoginCallback(ILoginResult result)
    {
        if (FB.IsLoggedIn)
        {
            PlayerPrefs.SetInt("isLoginFB", 1);
            btnFacebook.GetComponent<Image>().sprite = Resources.Load<Sprite>("MapScreen/fb-button-logout");
        }
        else
        {
            print("login fail");
        }
    }
    void updateGraphicsButtonFacebook(){
		Debug.Log("run until here????" + PlayerPrefs.HasKey("isLoginFB"));
        if(PlayerPrefs.HasKey("isLoginFB")){
            btnFacebook.SetActive(true);
            btnFacebook.GetComponent<Image>().sprite = Resources.Load<Sprite>("MapScreen/fb-button-logout");
        }else{
            btnFacebook.SetActive(false);
			Debug.LogError("Not Login FB yet");
        }
    }

    public void PostScore()
    {
        if (!FB.IsLoggedIn || !AccessToken.CurrentAccessToken.Permissions.Contains(publishPermission[0]))
        {
            GetPublishPermission();
        }
        else
        {
            PostOnlyIfPermitted();
        }
    }

    public void GetPublishPermission()
    {
        FB.LogInWithPublishPermissions(publishPermission, (loginResult) =>
        {
            if (FB.IsLoggedIn && AccessToken.CurrentAccessToken.Permissions.Contains(publishPermission[0]))
            {
                if (string.IsNullOrEmpty(loginResult.Error) && !loginResult.Cancelled)
                {
                    PostOnlyIfPermitted();
                }
            }
        });
    }
    void PostOnlyIfPermitted()
    {
        var query = new Dictionary<string, string>();
        query["score"] = "7";
        FB.API("/me/scores", HttpMethod.POST, delegate (IGraphResult r)
        {
        }, query);
    }
    public void showComingSoon()
    {
        SoundManager.instance.SoundButtonClick();
        if (commingSoon)
        {
            commingSoon.SetActive(true);
        }
    }

    public void hideComingSoon()
    {
        SoundManager.instance.SoundButtonClosed();
        if (commingSoon)
        {
            commingSoon.SetActive(false);
        }
    }
    public void SendEmail()
    {
        string email = "support@studio.example";
        string subject = MyEscapeURL("Feedback  Hamburger Fever.");
        string platform = "Android";
#if UNITY_IOS
        platform = "iOS";
#endif

        string body = MyEscapeURL("please tell us what we can improve in the game? \n \n \n \n \n \n \n \n \n \n".Replace("\n", "\n") + "Sent from " + platform + " : " + SystemInfo.deviceType + "-" + SystemInfo.deviceName + "-" + SystemInfo.deviceModel);
		Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    private string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }
}
