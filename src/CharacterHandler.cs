/// <summary>
/// Holds the character records that the lobby lists and creation adds to.
/// </summary>
public class CharacterHandler
{
    [System.Serializable]
    public class CharacterData
    {
        public string Race;
        public string Gender;
        public string Class;
        public string Promotion;
        public string FirstName;
        public string LastName;
        public int level;
    }
}
