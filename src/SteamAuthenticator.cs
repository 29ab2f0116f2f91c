/*
 * Handles the client side of sign-in and character creation. NetworkManager.StartClient calls
 * OnStartClient, which registers the two response handlers, and then OnClientAuthenticate, which
 * sends the username and password. The handlers store the server's answers in public fields and
 * set a flag alongside each one (forceReload for the character list, characterCreated for the
 * creation status). Other components poll those flags rather than being called back.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Mirror.Authenticators
{
    /// <summary>
    /// Signs in with the Steam id and password that SteamManagement sets, and keeps the server's
    /// answers for the lobby and character creation.
    /// </summary>
    public class SteamAuthenticator : NetworkAuthenticator
    {
        public string username;
        public string password;
        public string steamUsername;
        public string steamClientID;
        public Texture2D steamAvatar;

        // Set when a new character list arrives; LobbyManager clears it once it has rebuilt the list.
        public bool forceReload;
        /// <summary>
        /// Replaced as a whole, never appended to, each time a sign-in answer arrives.
        /// </summary>
        public List<string> loadedCharacters = new List<string>();

        public bool characterCreated;
        public string creationStatus;

        public struct AuthRequestMessage : NetworkMessage
        {
            public string username;
            public string password;
        }

        /// <summary>
        /// Each character as "race#gender#class#promotion#first#last#level".
        /// </summary>
        public struct AuthResponseMessage : NetworkMessage
        {
            public string[] characters;
        }

        public struct RequestEnterWorldMessage : NetworkMessage
        {
            public string character;
        }

        /// <summary>
        /// Of these fields, GameServer reads only Race, Gender, Class, FirstName and LastName.
        /// </summary>
        public struct CharacterCreateRequestMessage : NetworkMessage
        {
            public string Race;
            public string Gender;
            public string Class;
            public string FirstName;
            public string LastName;
            public string runes;
            public string clientID;
            public int strMod;
            public int dexMod;
            public int conMod;
            public int intMod;
            public int spiMod;
            public int availablePoints;
        }

        public struct CharacterCreateResponseMessage : NetworkMessage
        {
            public string status;
        }

        /// <summary>
        /// The handlers must be registered before OnClientAuthenticate sends. NetworkClient.Receive
        /// drops a message that has no handler, and here the answer is delivered during the Send
        /// call itself.
        /// </summary>
        public override void OnStartClient()
        {
            NetworkClient.RegisterHandler<AuthResponseMessage>(OnAuthResponseMessage);
            NetworkClient.RegisterHandler<CharacterCreateResponseMessage>(OnCharacterCreateResponseMessage);
        }

        public override void OnClientAuthenticate()
        {
            NetworkClient.Send(new AuthRequestMessage { username = username, password = password });
        }

        void OnAuthResponseMessage(AuthResponseMessage msg)
        {
            // Copies the array into a new list, so a later answer replaces the previous list
            // instead of adding to it.
            loadedCharacters = new List<string>(msg.characters);
            forceReload = true;
        }

        void OnCharacterCreateResponseMessage(CharacterCreateResponseMessage msg)
        {
            creationStatus = msg.status;
            // The status is written before the flag, so code that sees characterCreated set also
            // finds the matching status.
            characterCreated = true;
        }
    }
}
