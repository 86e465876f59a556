/*
 * Fetches event-pack content when the device has network access. One coroutine downloads the image
 * at url and shows it on a UI Image when isCanvas is set, or otherwise on this object's
 * SpriteRenderer. A second coroutine, started alongside it, downloads the JSON at jsonUrl and
 * reads a ShowPack flag. The two requests run independently and either may finish first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using SimpleJSON;
using UnityEngine.UI;

public class EventBundleDownloader : MonoBehaviour {

    public bool isCanvas;

    private bool isShowPack;

    public Image offerImage;

    public GameObject BundlePackGO;

    public string url = "https://cdn.example/unity.assets.bundle/kitchenStationChef/EventBundle/button.png";

    public string jsonUrl = "https://cdn.example/unity.assets.bundle/kitchenStationChef/EventBundle/EventBundles.json";

    string packSpr = "/photo.png";
    string buttonSpr = "/button.png";
    string offerSpr = "/offer.png";

    string world = "World";
    string kitchen = "Kitchen";

    int worldNo = 1;
    int kitchenNo = 2;

    void Start(){

        if (Application.internetReachability != NetworkReachability.NotReachable)
        {

            StartCoroutine(DownloadImageFromeServer(packSpr, 770, 610));

            StartCoroutine(DownloadTextFromServer());

        }

    }

    IEnumerator DownloadImageFromeServer(string name, int width, int height){

        Texture2D texture = new Texture2D(width, height, TextureFormat.DXT1, false);

        // The using block disposes the request once the sprite has been applied.
        using (WWW www = new WWW(url)){

            yield return www;

            www.LoadImageIntoTexture(texture);

            // Width and height are read after loading, so the sprite covers the downloaded image's
            // own size rather than the 770×610 it was created with.
            Sprite image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(.5f, .5f));

            if(isCanvas){

                offerImage.sprite = image;

                // The image is centred in its parent and resized to the sprite's pixel size.
                offerImage.transform.localPosition = Vector3.zero;

                offerImage.SetNativeSize();
            }
            else{

                GetComponent<SpriteRenderer>().sprite = image;
            }

        }


    }

    IEnumerator DownloadTextFromServer(){

        WWW wwww = new WWW(jsonUrl);

        yield return wwww;

        string post = wwww.text;

        Debug.Log("Post: " + post);

        JSONNode jsonNode = JSON.Parse(post);

        // The key path is "World1", then "Kitchen2", then "ShowPack". bool.Parse accepts only true
        // or false text, ignoring case, and throws on anything else, which ends the coroutine.
        isShowPack = bool.Parse(jsonNode[world + worldNo][kitchen + kitchenNo.ToString()]["ShowPack"].Value);

        if(isShowPack){

        }

        Debug.Log(isShowPack);
    }
}
