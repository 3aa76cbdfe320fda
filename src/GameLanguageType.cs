/// <summary>
/// Two language choices: Chinese is 0 and English is 1.
/// </summary>
public enum GameLanguageType
{
    Chinese,
    English
}
