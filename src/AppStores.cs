/// <summary>
/// Lists seven app stores as named enum constants, marked serializable.
/// </summary>
[System.Serializable]
public enum AppStores { google, amazon, ios, slideme, opera, samsung, mobango }
