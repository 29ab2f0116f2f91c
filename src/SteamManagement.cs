/*
 * Brings up the Steam client API, shows the signed-in user's name, SteamID and avatar, and keeps a
 * Mirror client connecting with credentials built from that identity. Awake runs the first init,
 * and Update drives everything after it. While init has failed, each frame shows the error panel
 * and retries init. Once Steam is up, Update pumps callbacks and fetches the profile until it
 * succeeds. It also refills the SteamAuthenticator credentials and starts the client at most every
 * five seconds while no client is active.
 */
using Mirror;
using Mirror.Authenticators;
using Steamworks;
using System.Text;                    // for StringBuilder
using System.Security.Cryptography;
using UnityEngine;
using UnityEngine.UI;

public class SteamManagement : MonoBehaviour
{
    public Text usernameText;
    public Text clientIDText;          // displays raw SteamID
    public RawImage steamIcon;
    private bool steamInitialized = false;
    private bool userFetched = false;
    public GameObject errorPanel;
    private System.DateTime lastAttempt;
    /// <summary>
    /// Batch mode returns before init, so steamInitialized stays false and Update does nothing
    /// there; lastAttempt is stamped only after init, delaying the first connect by five seconds.
    /// </summary>
    void Awake()
    {
        // Skip Steam init in dedicated server builds
        if (Application.isBatchMode)
        {
            Debug.Log("Running in batch mode / dedicated server — skipping Steam init.");
            return;
        }
        InitializeSteam();
        lastAttempt = System.DateTime.Now;
    }

    /// <summary>
    /// If Steam asks to relaunch the app through its client, the process quits; otherwise the Init
    /// result gates all Steam work in Update.
    /// </summary>
    void InitializeSteam()
    {
        if (SteamAPI.RestartAppIfNecessary(new AppId_t(480)))
        {
            Debug.LogError("Steam must be running to play this game.");
            Application.Quit();
            return;
        }

        steamInitialized = SteamAPI.Init();

        if (!steamInitialized)
        {
            Debug.LogError("SteamAPI.Init() failed!");
            return;
        }
    }

    void Update()
    {
        if (!steamInitialized)
        {
            // Each frame without Steam, any running client is stopped, userFetched is cleared so
            // the profile is reloaded after recovery, and init is retried.
            if (!Application.isBatchMode)
            {
                userFetched = false;
                errorPanel.SetActive(true);
                if (NetworkClient.active)
                {
                    var nm = GameObject.Find("NetworkManager").GetComponent<NetworkManager>();
                    nm.StopClient();
                }
                    
                InitializeSteam();
                return;
            }
            return;
        }

        SteamAPI.RunCallbacks();
        
        // The user is fetched once; the connection is retried every five seconds until it is made.
        if (!userFetched || !NetworkClient.active)
        {
            if (!userFetched) FetchSteamUserInfo();
            errorPanel.SetActive(false);
            if (!NetworkClient.active)
            {
                var nm = GameObject.Find("NetworkManager").GetComponent<NetworkManager>();
                if(nm == null)
                {
                    Debug.Log("No Network Manager Found");
                    return;
                }
                // Credentials are rebuilt every frame while the client is inactive. The username
                // becomes the SteamID string, and the password is the MD5 of persona name, SteamID
                // and a fixed suffix, with 16 bytes giving 32 hex characters.
                string username = SteamFriends.GetPersonaName();
                CSteamID steamID = SteamUser.GetSteamID();
                SteamAuthenticator steamAuthenticator = nm.gameObject.GetComponent<SteamAuthenticator>();
                steamAuthenticator.username = steamID.ToString();
                string combined = username + steamID.ToString() + "8675309";
                using (var md5 = MD5.Create())
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(combined);
                    byte[] hash = md5.ComputeHash(bytes);

                    StringBuilder sb = new StringBuilder();
                    foreach (byte b in hash)
                        sb.Append(b.ToString("x2")); // lowercase hex
                    steamAuthenticator.password = sb.ToString();
                }
                // Throttle: with an attempt at t=0, the next StartClient happens no earlier than
                // t=5 and only if no connection is in progress.
                if ((System.DateTime.Now - lastAttempt).TotalSeconds >= 5 && !NetworkClient.isConnecting)
                {
                    lastAttempt = System.DateTime.Now;
                    nm.StartClient();
                }
            }
        }
    }

    /// <summary>
    /// Returns without setting userFetched when Steam is down or nobody is logged on, so Update
    /// calls it again the next frame.
    /// </summary>
    void FetchSteamUserInfo()
    {
        if (!steamInitialized)
        {
            Debug.LogWarning("Steam is not initialized.");
            usernameText.text = "Steam Is Not Running";
            return;
        }
        if (!SteamUser.BLoggedOn())
        {
            Debug.Log("No User Logged In");
            usernameText.text = "Steam Is Not Logged In";
            return;
        }

        string username = SteamFriends.GetPersonaName();
        CSteamID steamID = SteamUser.GetSteamID();
        usernameText.text = username;
        clientIDText.text = steamID.ToString();

        var authenticator = GameObject.Find("NetworkManager").GetComponent<SteamAuthenticator>();
        authenticator.steamUsername = username;
        authenticator.steamClientID = steamID.ToString();

        int avatarHandle = SteamFriends.GetLargeFriendAvatar(steamID);
        // A handle of -1 skips the avatar; the buffer holds four bytes per pixel, so 64x64 needs
        // 16384 bytes. userFetched is still set when no avatar loads.
        if (avatarHandle != -1 && SteamUtils.GetImageSize(avatarHandle, out uint width, out uint height))
        {
            byte[] rgba = new byte[width * height * 4];
            if (SteamUtils.GetImageRGBA(avatarHandle, rgba, (int)(width * height * 4)))
            {
                Texture2D tex = new Texture2D((int)width, (int)height, TextureFormat.RGBA32, false);
                tex.LoadRawTextureData(rgba);
                tex.Apply();
                steamIcon.texture = tex;
                authenticator.steamAvatar = tex;
            }
        }
        userFetched = true;


    }

    /// <summary>
    /// Shutdown pairs only with a successful Init.
    /// </summary>
    void OnApplicationQuit()
    {
        if (steamInitialized)
            SteamAPI.Shutdown();
    }
}
