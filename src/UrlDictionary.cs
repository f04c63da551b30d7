using UnityEngine;

/// <summary>
/// Dictionary used to render a Url with a Plataform prefix
/// </summary>
// ReSharper disable once CheckNamespace
public class UrlDictionary : MonoBehaviour
{
    public static string GetUrl(Url url)
    {
        switch (url)
        {
            case Url.Facebook:
                // instance is set in Awake; calling this before any UrlDictionary has woken throws
                // NullReferenceException.
                return instance.facebookUrl;
            case Url.Twitter:
                return instance.twitterUrl;
            default:
                // Any other value gives an empty string.
                return string.Empty;
        }

    }

    private static UrlDictionary instance;

    /// <summary>
    /// URLs of Social Medias
    /// </summary>
    public enum Url 
    {
        Facebook,
        Twitter
    }

    /// <summary>
    /// Faceboook url
    /// </summary>
    public string facebookUrl;

    /// <summary>
    /// Twitter url
    /// </summary>
    public string twitterUrl;

    private void Awake() 
    {
        instance = this;
    }
}
