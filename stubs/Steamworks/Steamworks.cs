// Stand-in for the Steam client library: a Steam client whose signed-in user is named by the
// environment, STEAM_USER (persona name) and STEAM_ID (64-bit id). Without both, it behaves as
// when Steam isn't running. The avatar is a blank placeholder image.
using System;

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;
        public AppId_t(uint value) { m_AppId = value; }
    }

    public struct CSteamID
    {
        public ulong m_SteamID;
        public CSteamID(ulong id) { m_SteamID = id; }
        public override string ToString() => m_SteamID.ToString();
    }

    public static class SteamAPI
    {
        internal static bool running;

        public static bool RestartAppIfNecessary(AppId_t unOwnAppID) => false;

        public static bool Init()
        {
            running = !string.IsNullOrEmpty(Environment.GetEnvironmentVariable("STEAM_USER"))
                && ulong.TryParse(Environment.GetEnvironmentVariable("STEAM_ID"), out _);
            return running;
        }

        public static void RunCallbacks() { }

        public static void Shutdown() => running = false;
    }

    public static class SteamUser
    {
        public static bool BLoggedOn() => SteamAPI.running;
        public static CSteamID GetSteamID() => new CSteamID(ulong.Parse(Environment.GetEnvironmentVariable("STEAM_ID")));
    }

    public static class SteamFriends
    {
        public static string GetPersonaName() => Environment.GetEnvironmentVariable("STEAM_USER");

        /// <summary>
        /// The image handle of the user's avatar.
        /// </summary>
        public static int GetLargeFriendAvatar(CSteamID steamIDFriend) => SteamAPI.running ? 1 : -1;
    }

    public static class SteamUtils
    {
        const uint AvatarSize = 64;

        public static bool GetImageSize(int iImage, out uint pnWidth, out uint pnHeight)
        {
            pnWidth = pnHeight = iImage == 1 ? AvatarSize : 0;
            return iImage == 1;
        }

        public static bool GetImageRGBA(int iImage, byte[] pubDest, int nDestBufferSize)
        {
            if (iImage != 1 || nDestBufferSize < AvatarSize * AvatarSize * 4) return false;
            Array.Fill(pubDest, (byte)255, 0, (int)(AvatarSize * AvatarSize * 4));
            return true;
        }
    }
}
