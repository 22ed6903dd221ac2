/*
 * Downloads an image URL into a Texture2D via a coroutine, passes it (or null on error) to OnLoad,
 * then destroys its own GameObject.
 */
using System.Collections;
using UnityEngine;
using System;

public class AMN_WWWTextureLoader : MonoBehaviour
{
    public static AMN_WWWTextureLoader Create()
    {
        var objectWithWWWLoader = new GameObject("WWWTextureLoader");
        var loader = objectWithWWWLoader.AddComponent<AMN_WWWTextureLoader>();
        return loader;
    }

    /// <summary>
    /// Empty default handler lets OnLoad be raised without a null check.
    /// </summary>
    public event Action<Texture2D> OnLoad = (_) => { };

    private string _url;
    public void LoadTexture(string url)
    {
        _url = url;
        StartCoroutine(LoadCoroutin());
    }

    IEnumerator LoadCoroutin()
    {
        var www = new WWW(_url);
        yield return www;
        if (www.error == null)
        {
            OnLoad(www.texture);
        }
        else
        {
            OnLoad(null);
        }
        www.Dispose();
        // Self-destruction means each loader serves one load.
        Destroy(gameObject);
    }
}
