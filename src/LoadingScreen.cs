/*
 * Keeps one persistent GUITexture centred on screen. show() turns it on, and hide() or Update
 * turns it off once no level is loading.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{

    private static LoadingScreen instance;

    public Texture2D texture;

    void Awake()
    {
        // A later copy destroys its own object and hides the first instance's texture.
        if (instance)
        {
            DestroyObject(gameObject);
            hide();
        }
        else
        {
            instance = this;
            gameObject.AddComponent<GUITexture>().enabled = false;
            GetComponent<GUITexture>().texture = texture;
            transform.position = new Vector3(0.5f, 0.5f, 1);
            DontDestroyOnLoad(this);
        }
    }
    void Update()
    {
        if (!Application.isLoadingLevel)
            hide();
    }
    public static void show()
    {
        if (!InstanceExists())
            return;
        instance.GetComponent<GUITexture>().enabled = true;
    }
    public static void hide()
    {
        if (!InstanceExists())
            return;
        instance.GetComponent<GUITexture>().enabled = false;
    }
    static bool InstanceExists()
    {
        return instance;
    }
}
